/*
 * Drives one castle button on the guild race map by showing the holding guild's name and emblem,
 * or a table text when no guild holds the castle, and turning a click into a chain of server
 * requests. Set_UI_Trans must run first to bind the button, icon and text; Set_Castllan_Data then
 * stores the castle record and repaints through Refresh. A click sends one of two ranking
 * requests, chosen by whether today is the castle's weekday. Each successful ranking reply
 * requests the player's guild race data, and that reply stores the selected castle and opens the
 * detail panel, with every handler writing into DataManager's shared guild race state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Packet;
using Packet.Data;

namespace DORTATIA
{
	public class GuildRace_CastleInfo {
		public Button Select_Castle_Button;

		public Image Rank_Icon_Image;

		public Text Rank_Explain_Text;

		/// <summary>
		/// Castle record set by Set_Castllan_Data; it stays null until then, and Refresh reads it
		/// without a check, so Refresh needs data to have been set first.
		/// </summary>
		GuildRaceCastellanData castellanData;

		/// <summary>
		/// Expects Tr to carry the Button itself, plus children at Group_Icon/Image_Icon and
		/// Group_Icon/Text_Rank.
		/// </summary>
		public void Set_UI_Trans( Transform Tr ) {
			Select_Castle_Button = Tr.GetComponent<Button>();			
			Select_Castle_Button.onClick.AddListener( OnClick_Select_Button );

			Rank_Icon_Image	= Tr.Find( "Group_Icon/Image_Icon").GetComponent<Image>();
			Rank_Explain_Text = Tr.Find( "Group_Icon/Text_Rank" ).GetComponent<Text>();
		}

		public void Set_Castllan_Data( GuildRaceCastellanData Info ) {
			// A null Info is ignored, leaving any earlier data and display unchanged.
			if( Info == null) return;

			castellanData = Info;

			Refresh();
		}

		public void Refresh() {
			bool IsActive = false;

			// A Guild_SN of zero or less means no guild holds the castle, so a table text replaces
			// the name and the emblem icon is hidden.
			if( castellanData.Guild_SN <= 0 ){
				Rank_Explain_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25065);
				Rank_Icon_Image.gameObject.SetActive(false);
			}else{
				Rank_Explain_Text.text = castellanData.GuildName;

				sImageData sItemIcon = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon( castellanData.Emblem );
				Extension.SetSource( Rank_Icon_Image, sItemIcon );
				Rank_Icon_Image.gameObject.SetActive(true);
			}
			
			// DateTime.Now is the device's local clock, so IsActive is true only on the castle's
			// own weekday; for example, a castle whose DayOfWeek is Tuesday is active only when
			// the device date is a Tuesday.
			if ( DateTime.Now.DayOfWeek == castellanData.DayOfWeek ){
				IsActive = true;

				if( castellanData.Guild_SN <= 0 ){
					Rank_Explain_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25065);
					Rank_Icon_Image.gameObject.SetActive(false);
				}else{
					Rank_Explain_Text.text = castellanData.GuildName;

					sImageData sItemIcon = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon( castellanData.Emblem );
					Extension.SetSource( Rank_Icon_Image, sItemIcon );
					Rank_Icon_Image.gameObject.SetActive(true);
				}
			}
			Extension.Active( Select_Castle_Button , IsActive );
			// interactable is set back to true on every refresh, whatever IsActive is.
			Select_Castle_Button.interactable = true;
		}

		/// <summary>
		/// Ignored while a packet is in flight or before data is set. When no guild holds the
		/// castle and today is not its weekday, only an informational popup is shown; every other
		/// case goes on to Send_Select_Castle.
		/// </summary>
		void OnClick_Select_Button() {
			if( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true )
				return;

			if( castellanData == null )
				return;
			
			if( castellanData.Guild_SN <= 0 ){
				if ( DateTime.Now.DayOfWeek != castellanData.DayOfWeek ){
					string Message 		= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12136);
					string Title 		= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25067);
					string Button_Text 	= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( Title, Message, Button_Text );	
					return;
				}	
			}

			Send_Select_Castle();
		}

		/// <summary>
		/// On the castle's weekday this loads the player's guild member ranking; on any other day
		/// it loads the previous guild ranking for this castle's stage.
		/// </summary>
		void Send_Select_Castle() {
			if( castellanData == null )
				return;
			
			if( DateTime.Now.DayOfWeek == castellanData.DayOfWeek ) {
				// Load_Guildrace_MyGuild_MemberInfo
				SendPkt_GuildRaceGuildMemberRankLoad();
			}
			else {
				// Load_GuildraceGuildInfo
				SendPkt_GuildRaceGuildRankLoad();
			}
		}

		void SendPkt_GuildRaceGuildMemberRankLoad() {
			if( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true )
				return;

			PKTGuildRaceGuildMemberRankLoad pkt = new PKTGuildRaceGuildMemberRankLoad();
			pkt.AccountSN					= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey						= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_GuildRaceGuildMemberRankLoad);

		}
		/// <summary>
		/// On success the member ranking and power data are stored and member scores are sorted,
		/// then SendPkt_GuildRaceMyGuildDataLoad is chained; the panel opens only after that second
		/// reply.
		/// </summary>
		public void RecvPkt_GuildRaceGuildMemberRankLoad(Packet.Base.IPacket pkt_) {
			PKTGuildRaceGuildMemberRankLoadResult pkt = (PKTGuildRaceGuildMemberRankLoadResult)pkt_;

			switch( pkt.ResultCode ) {
			case PKTGuildRaceGuildMemberRankLoadResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_UIFORM = GUILDRACE_READY_UIFORM.GUILDRACE_READY;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.GUILDMEMBER;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK = pkt.GuildMemberSummaryDataList;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_POWER = pkt.StagePowerData;

				// 예선전 파워 동기화
				AccountInfoData info = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.AccountInfoData;
				// Entry 3 of the account's stage power list is overwritten with the reply's count;
				// a null AccountInfoData skips this.
				if (info != null)
				{
					info.StagePowerDataList.DataList[3].StagePowerCount = pkt.StagePowerData.StagePowerCount;
				}

				MonoSingleton<DataManager, DontDestroyable>.inst.GuildRaceGuildMemberScoreSort();
				SendPkt_GuildRaceMyGuildDataLoad();
				break;

			// 길드전에 참여를 못하는 케이스
			case PKTGuildRaceGuildMemberRankLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
			// Both codes share one exit: guild data is cleared, the lobby returns to its main
			// view, a popup shows the code, and the guild serial from the reply is applied last.
			case PKTGuildRaceGuildMemberRankLoadResult.eResultCode.NOT_GUILD_MEMBER:
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
				MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN( pkt.Guild_SN );
				break;

			default:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
				break;
			}
		}

		void SendPkt_GuildRaceGuildRankLoad() {
			if( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true )
				return;

			PKTGuildRaceGuildRankLoad pkt = new PKTGuildRaceGuildRankLoad();
			pkt.AccountSN					= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey						= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.StageIndex					= castellanData.StageIndex;
			// Always true here, because this request is only sent on days other than the castle's
			// weekday.
			pkt.IsPrevGuildRanking			= true;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_GuildRaceGuildRankLoad);

		}
		public void RecvPkt_GuildRaceGuildRankLoad(Packet.Base.IPacket pkt_) {
			PKTGuildRaceGuildRankLoadResult pkt = (PKTGuildRaceGuildRankLoadResult)pkt_;

			switch( pkt.ResultCode ) {
			case PKTGuildRaceGuildRankLoadResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_UIFORM = GUILDRACE_READY_UIFORM.GUILDRACE_RECORD;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_POWER = pkt.StagePowerData;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK = pkt.GuildSummaryDataList;

				// 예선전 파워 동기화
				AccountInfoData info = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.AccountInfoData;
				if (info != null)
				{
					info.StagePowerDataList.DataList[3].StagePowerCount = pkt.StagePowerData.StagePowerCount;
				}

				SendPkt_GuildRaceMyGuildDataLoad();
				break;

			// 길드전에 참여를 못하는 케이스
			case PKTGuildRaceGuildRankLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
				MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN( pkt.Guild_SN );
				break;

			default:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
				break;
			}
		}

		/// <summary>
		/// This is the second step shared by both ranking replies. Its success stores the whole
		/// reply, records castellanData as the selected castle and opens the GuildRaceDetail panel.
		/// </summary>
		public void SendPkt_GuildRaceMyGuildDataLoad() {
			PKTGuildRaceMyGuildDataLoad pkt = new PKTGuildRaceMyGuildDataLoad();
			pkt.AccountSN					= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey						= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_GuildRaceMyGuildDataLoad);
		}
		public void RecvPkt_GuildRaceMyGuildDataLoad(Packet.Base.IPacket pkt_) {
			PKTGuildRaceMyGuildDataLoadResult pkt = (PKTGuildRaceMyGuildDataLoadResult)pkt_;

			switch( pkt.ResultCode ) {
			case PKTGuildRaceMyGuildDataLoadResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.MYGUILDREACEINFO = pkt;

				// 예선전 파워 동기화
				AccountInfoData info = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.AccountInfoData;
				if (info != null)
				{
					info.StagePowerDataList.DataList[3].StagePowerCount = pkt.StagePowerData.StagePowerCount;
				}

				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_POWER = pkt.StagePowerData;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.SELECT_CASTELLAN_DATA = castellanData;

				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildRaceDetail);
				break;
				
			// Only DATABASE_ERROR takes the clear-and-return-to-lobby exit here; every other
			// failure code only shows a popup.
			case PKTGuildRaceMyGuildDataLoadResult.eResultCode.DATABASE_ERROR:
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
				MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN( pkt.Guild_SN );
				break;

			default:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
				break;
			}
		}
	}
}
