/*
 * Popup where a new account picks a nickname. The confirm button checks the entered name locally
 * (non-empty, 2 to 8 characters, not flagged by the nickname bad-word filter) and then asks the
 * player to confirm in a two-button popup. Accepting sends a nickname-create packet with the
 * account number and auth key. The reply either shows a success message that leads to the
 * character creation scene, or shows the server's result code as an error.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using Packet;
using Packet.Base;
using System;

namespace DORTATIA
{
	public class UIPopup_NickNameCreate : UIPopup
	{

		#region Member Variables

		private InputField _inputNickName;

		#endregion
		
		protected override void Awake()
		{
			base.Awake();

			#region Group_StartPopup
			_inputNickName = this.Find<InputField>( "Group_NickName/InputField_AcountName" );
			_inputNickName.onEndEdit.AddListener( OnInputNickNameEndEdit );
			// The field stops typing past 8 characters; the confirm handler also checks the upper
			// bound against text set in other ways, such as after emoji replacement.
			_inputNickName.characterLimit = 8;

			Extension.AddEvent( this.Find<Button>( "Group_NickName/Button_Enter" ), OnClick_BtnNickNameConfirm );
			#endregion

			// This runs in Awake, so the start panel change happens once when the popup is
			// created, not on each Show.
			MonoSingleton<UIManager>.inst.CanvasStart.PanelStartMain.DisableGameBI();
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
		}

		#region Action Events

		public void OnClick_BtnNickNameConfirm()
		{			
			if( Extension.IsNullOrEmptyString( _inputNickName.text ) )
			{		
				MonoSingleton<UIManager>.inst.ShowPopup_OneButton( "닉네임을 입력 해주세요." );
				return;
			}

			// Length counts UTF-16 code units, so a character outside the basic plane counts as
			// two.
			if(_inputNickName.text.Length < 2)
			{
				MonoSingleton<UIManager>.inst.ShowPopup_OneButton<PKTNickNameCreateResult.eResultCode>( new PKTNickNameCreateResult(), PKTNickNameCreateResult.eResultCode.NICK_NAME_LENGTH_IS_TOO_SHORT );
				return;
			}

			if(_inputNickName.text.Length > 8)
			{
				MonoSingleton<UIManager>.inst.ShowPopup_OneButton<PKTNickNameCreateResult.eResultCode>( new PKTNickNameCreateResult(), PKTNickNameCreateResult.eResultCode.NICK_NAME_LENGTH_IS_OVER );
				return;
			}

			if( MonoSingleton<TableManager>.inst.BAD_WORDS_INFO_NICKNAME.GetFilterCheck( _inputNickName.text ) )
			{
				MonoSingleton<UIManager>.inst.ShowPopup_OneButton( MonoSingleton<TableManager>.inst.GetTxtMessage( 20814 ) );
				return;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append( "\"<color=#00ff00ff>" );
			sb.Append( _inputNickName.text );
			sb.Append( "</color>\" " );
			sb.Append( MonoSingleton<TableManager>.inst.GetTxtMessage( 25204 ) );
			sb.Append( "\n\n" );
			sb.Append( MonoSingleton<TableManager>.inst.GetTxtMessage( 25205 ) );
			// SendPkt_NickNameCreate is passed as a callback, so nothing is sent until the player
			// acts in this confirmation popup.
			MonoSingleton<UIManager>.inst.CurCanvas.ShowTwoButtonPopup( sb.ToString(), null, MonoSingleton<TableManager>.inst.GetTxtMessage( 12095 ), null, MonoSingleton<TableManager>.inst.GetTxtMessage( 20764 ), SendPkt_NickNameCreate );
		}

		private void OnInputNickNameEndEdit( string value )
		{
			// Matches of Util.emojiRegex are replaced when editing ends, and the cleaned text is
			// written back so validation and the packet both use it.
			value = Util.emojiRegex.Replace( value, Util.replaceEmoji );
			_inputNickName.text = value;
		}

		#endregion

		#region SendPacket / RecvPacket
		private void SendPkt_NickNameCreate()
		{
			PKTNickNameCreate pkt = new PKTNickNameCreate();

			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			pkt.NickName = _inputNickName.text;

			MonoSingleton<NetworkManager>.inst.SendPacket( pkt, RecvPkt_NickNameCreate );
		}
		private void RecvPkt_NickNameCreate( IPacket pkt_ )
		{
			// The cast expects the network layer to hand this callback a PKTNickNameCreateResult.
			PKTNickNameCreateResult pkt = (PKTNickNameCreateResult)pkt_;

			switch( pkt.ResultCode )
			{
				case PKTNickNameCreateResult.eResultCode.SUCCEED:
					{
						MonoSingleton<IGAWorksManager>.inst.FirstTimeExperience( IGAWorksManager.FIRSTTIME_NICKNAME );

						StringBuilder sb = new StringBuilder();
						sb.Append( "\"<color=#00ff00ff>" );
						sb.Append( _inputNickName.text );
						sb.Append( "</color>\" " );
						sb.Append( MonoSingleton<TableManager>.inst.GetTxtMessage( 25210 ) );
						sb.Append( "\n\n" );
						sb.Append( MonoSingleton<TableManager>.inst.GetTxtMessage( 25211 ) );
						MonoSingleton<UIManager>.inst.ShowPopup_OneButton( sb.ToString(), null, null, () =>
						{
							// The scene change is passed as the success popup's callback instead
							// of running immediately.
							MonoSingleton<SceneManager>.inst.LoadScene( eSceneType.CharacterCreate );
						} );


					} break;
				default:
					{
						// Every code other than SUCCEED, including server-side length errors, is
						// shown through the canvas's result-code popup.
						MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup<PKTNickNameCreateResult.eResultCode>( pkt, pkt.ResultCode );
					} break;
			}
		}

		#endregion
	}
}
