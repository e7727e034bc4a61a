/*
 * Popup that explains a permission; its Next button asks the native plugin to request the
 * permission and then hides the popup. The outcome arrives later through RecvPermissionCheck,
 * after which IsPermissionEnd reads true.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_AndroidPermission : UIPopup
	{
		#region Member Variables

		bool _isConfirmPermission = false;
		bool _isEnd;

		#endregion

		#region Implementation Properties

		public bool IsPermissionEnd
		{
			get{ return _isEnd;}
		}

		#endregion

		protected override void Awake()
		{
			base.Awake();

			Extension.AddEvent( this.Find<Button>( "Panel_Popup/Button_Next" ), OnClick_BtnConfirm );	
			_isConfirmPermission = false;
			_isEnd = false;	
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
		}

		public void RecvPermissionCheck( bool isSuccess )
		{
			_isEnd = true;
			_isConfirmPermission = isSuccess;		
		}

		private void OnClick_BtnConfirm()
		{
			( ( AndroidPlugin )MonoSingleton<NativeManager>.inst.plugin ).RequestPermission();

			this.gameObject.Hide();
		}

	}
}
