/*
 * Popup that shows the size of a pending patch download and records the player's confirmation. The
 * confirm button only sets the flag that IsConfirmUpdatePatch returns; it does not close the popup
 * or start anything.
 */
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;
using System;
using Packet.Base;

namespace DORTATIA
{
	public class UIPopup_UpdatePatch : UIPopup
	{
		#region Member Variables
		private Text _txtPatchSize;
		private bool _isConfirmUpdatePatch;

		#endregion

		#region Implementation Properties
		public bool IsConfirmUpdatePatch
		{
			get { return _isConfirmUpdatePatch; }
		}
		#endregion

		protected override void Awake()
		{
			base.Awake();

			_txtPatchSize = this.Find<Text>( "Panel_Popup/Group_DownloadData/Text_DataValue" );
			Extension.AddEvent( this.Find<Button>( "Panel_Popup/Button_Confirm" ), OnClick_BtnStartUpdatePatch );

			_isConfirmUpdatePatch = false;
		}

		public override void Init( params object[] args_ )
		{
			base.Init( args_ );
	
			long patchSize = ( long )args_[ 0 ];

			// Bytes become megabytes, raised to at least 1 and truncated: 512 KB shows 1, and
			// 5,800,000 bytes (about 5.53 MB) shows 5.
			double mbSize = Convert.ToDouble( patchSize ) / 1024.0 / 1024.0;
			mbSize = mbSize < 1 ? 1 : mbSize;
			_txtPatchSize.text = ( ( long )mbSize ).ToString();
			
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
		}		

		#region Button Event
		private void OnClick_BtnStartUpdatePatch()
		{
			_isConfirmUpdatePatch = true;
		}
		#endregion
	}
}
