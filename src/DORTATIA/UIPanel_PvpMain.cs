/*
 * Builds and drives the PvP lobby panel: three entries, each with a title, body text, picture, new
 * badge, enter button and lock overlay. Awake finds each entry's widgets by child path and wires
 * its button, Start fills texts and sprites once, and each Show refreshes the arena lock overlay,
 * badges and arena flags. Pressing an entry starts a request chain: arena loads the player's info
 * and may fetch a rank list, guild race loads castellan data, and guild match-up loads info and
 * then a member season ranking. Each chain opens its target panel from its last success handler,
 * and error codes show a one-button popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Base;
using System;

namespace DORTATIA
{
	public class UIPanel_PvpMain : UIPanel
	{
		/// <summary>
		/// One slot per entry, indexed by casting ePvPMain to int. SetNewMark loops a literal 3
		/// rather than Length, so that loop and this length must stay equal.
		/// </summary>
		private sEntryPvP[] _entryPvP = new sEntryPvP[3];

		/// <summary>
		/// Widget handles for one entry. Because this is a struct held in an array, fields are
		/// assigned through _entryPvP[i] directly; writing to a local copy of an element would
		/// leave the array unchanged.
		/// </summary>
		private struct sEntryPvP
		{
			public Transform _tmBadge;
			public Text _txtTitle;
			public Text _txtInfo;
			public Image _imgPicture;
			public sEntryLocked _entryLocked;

		}
		/// <summary>
		/// Lock overlay of an entry. Its title repeats the entry title set in SetUp, and showing
		/// _tmPanel covers the entry.
		/// </summary>
		private struct sEntryLocked
		{
			public Transform _tmPanel;
			public Text _txtTitle;
			public Text _txtLevel;

		}


		protected override void Awake()
		{
			base.Awake();

            for ( int i =  0; i < _entryPvP.Length; i++ )
			{
				// The index is copied into a per-iteration local so the button lambda below
				// captures this entry's type. Capturing i itself would share one variable across
				// iterations, and every button would see its final value, 3.
				ePvPMain pvpMainType = ( ePvPMain )i;
                    
				// The suffix is i + 1 formatted with two digits, so i = 0 finds
				// "UI_Entry_PvpDungeon_01" and i = 2 finds "UI_Entry_PvpDungeon_03". The scene's
				// children must follow that naming.
				Transform tmEntry = Find( "Mask_List/Grid/UI_Entry_PvpDungeon_" + ( ( i + 1 ).ToString( "00" ) ) );
				_entryPvP[ i ]._tmBadge               = tmEntry.Find( "Group_New" );
				_entryPvP[ i ]._txtTitle              = tmEntry.Find< Text >( "Group_Title/Text_Title" );
				_entryPvP[ i ]._txtInfo               = tmEntry.Find< Text >( "Group_Text/Text_Body" );
				_entryPvP[ i ]._imgPicture            = tmEntry.Find< Image >( "Group_Image/Image_Illust" );
				tmEntry.Find< Button >( "Button_Enter" ).AddEvent( () => OnClick_BtnBattle( pvpMainType ) );
				
				_entryPvP[ i ]._entryLocked._tmPanel   = tmEntry.Find( "Group_Locked" );
				_entryPvP[ i ]._entryLocked._txtTitle  = tmEntry.Find< Text >( "Group_Locked/Group_Title/Text_Title" );
				_entryPvP[ i ]._entryLocked._txtLevel  = tmEntry.Find< Text >( "Group_Locked/Text_Locked" );
            }

		    bool bOpen_GuildRace;
		    bool bOpen_GuildMatchUp;

		    bOpen_GuildRace = GameConfig.OpenContents_GuildRace;
		    bOpen_GuildMatchUp = GameConfig.OpenContents_GuildMatchUp;

            // Entries 1 and 2 get their lock overlays from the GameConfig switches only here, once
            // per Awake. Entry 0's overlay is instead refreshed on every Show by SetPvPActive.
            if (bOpen_GuildRace)
            {
                _entryPvP[1]._entryLocked._tmPanel.gameObject.Hide();
            }
            else
            {
                _entryPvP[1]._entryLocked._tmPanel.gameObject.Show();
            }

            if (bOpen_GuildMatchUp)
            {
                _entryPvP[2]._entryLocked._tmPanel.gameObject.Hide();
            }
            else
            {
                _entryPvP[2]._entryLocked._tmPanel.gameObject.Show();
            }
		}

		protected override void Start()
		{
			base.Start();

			// Texts and sprites are filled once here rather than on each Show, since they come
			// only from table messages and constant paths.
			SetUp();
		}

		/// <summary>
		/// The steps run in this order: lock overlay, arena flag reset, badges, then the tutorial
		/// redirect last. This way a tutorial-triggered arena press sees the flags already cleared.
		/// </summary>
		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
			SetPvPActive();

			ClearRankListPacketState();
			SetNewMark();

			SetTutorialPanelMoveState();
		}

		/// <summary>
		/// Indexes the entry by the enum's int value. SetActive is called only when the state would
		/// change, so repeated calls with the same value do nothing.
		/// </summary>
		public void SetBadge( ePvPMain pvpMainType_, bool isActive_ )
		{
			if ( isActive_ != _entryPvP[ ( int )pvpMainType_ ]._tmBadge.gameObject.activeSelf )
			{
				_entryPvP[ ( int )pvpMainType_ ]._tmBadge.gameObject.SetActive( isActive_ );
			}
		}

		/// <summary>
		/// Holds one flag per eArenaRank value. Flags are set only through SetArenaPacket and are
		/// reset to false on every Show. RecvPkt_ArenaMyInfoLoad reads the BattleRank flag to
		/// decide whether to request the rank list before opening the arena panel.
		/// </summary>
		bool [] _IsArenaPacket = new bool[ 5 ];
		public void SetArenaPacket( eArenaRank ArenaPacket_, bool IsPacket_ )
		{
			_IsArenaPacket[ ( int ) ArenaPacket_ ] = IsPacket_;
		}
		public bool GetArenaPacket( eArenaRank ArenaPacket_ )
		{
			return _IsArenaPacket[( int )ArenaPacket_];
		}


		////////////////////////////////////////////////////////////////////////////////////////////////////
		// private
		private void SetUp()
		{
			// Each case sets the entry title and the lock title to the same table text, then sets
			// the lock message, body text and picture. An ePvPMain value reached here without a
			// case leaves its entry's widgets untouched.
			for ( int i = 0; i < _entryPvP.Length; i++ )
			{
				ePvPMain pvpMainType = ( ePvPMain )i;
				switch ( pvpMainType )
				{
					case ePvPMain.Arean:
                        string txtLocked = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20236);
						_entryPvP[ i ]._txtTitle.text                     = txtLocked;
						_entryPvP[ i ]._entryLocked._txtTitle.text        = txtLocked;
                        _entryPvP[i]._entryLocked._txtLevel.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20240);
                        _entryPvP[ i ]._txtInfo.text        = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20237);
                        _entryPvP[ i ]._imgPicture.sprite                 = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_DungeonMainIcon( Const.PATH_IMG_PVPMAIN_ARENA );
						break;

					case ePvPMain.Siege:
                        string txtGrowThPvp = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20238);

						_entryPvP[ i ]._txtTitle.text                     = txtGrowThPvp;
						_entryPvP[ i ]._entryLocked._txtTitle.text        = txtGrowThPvp;
						_entryPvP[ i ]._entryLocked._txtLevel.text        = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20241 );
						_entryPvP[ i ]._txtInfo.text        			  = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25069);
						_entryPvP[ i ]._imgPicture.sprite                 = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_DungeonMainIcon( Const.PATH_IMG_PVPMAIN_GUILDRACE );
						break;

					case ePvPMain.GuildMatchUp:
                        string txtClanColliseum = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20846);
						_entryPvP[ i ]._txtTitle.text                     = txtClanColliseum;
						_entryPvP[ i ]._entryLocked._txtTitle.text        = txtClanColliseum;
						_entryPvP[ i ]._entryLocked._txtLevel.text        = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20847 );
						_entryPvP[ i ]._txtInfo.text          			  = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25197);
						_entryPvP[ i ]._imgPicture.sprite                 = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_DungeonMainIcon( Const.PATH_IMG_PVPMAIN_GUILDMATCH );
						break;
				}
			}
		}

		private void SetPvPActive()
		{
			// Walks tutorial open-function values 0 through 12. Only Enable_Arena_Button has a
			// case, so only the arena entry's lock overlay is refreshed here.
			for ( int i = 0; i < 13; i++ )
			{
				eTutorial_OpenFunc tutorialOpenFuncType = ( eTutorial_OpenFunc )i;

				switch ( tutorialOpenFuncType )
				{
					case eTutorial_OpenFunc.Enable_Arena_Button:
						GUIOpenCheck( tutorialOpenFuncType, ePvPMain.Arean );
						break;
				}
			}
		}

		/// <summary>
		/// Hides the entry's lock overlay when DataManager reports the tutorial function as open,
		/// and shows it otherwise. The overlay therefore matches the current tutorial state after
		/// each Show.
		/// </summary>
		private void GUIOpenCheck( eTutorial_OpenFunc tutorialOpenFuncType_, ePvPMain pvpMainType_ )
		{
			if ( MonoSingleton<DataManager, DontDestroyable>.inst.GetTutorialGUIOpenCheck( tutorialOpenFuncType_ ) )
			{
				_entryPvP[ ( int )pvpMainType_ ]._entryLocked._tmPanel.gameObject.Hide();
			}
			else
			{
				_entryPvP[ ( int )pvpMainType_ ]._entryLocked._tmPanel.gameObject.Show();
			}
		}

		/// <summary>
		/// Runs on every Show, so the first arena press after showing this panel requests the
		/// BattleRank list, unless SetArenaPacket has set the flag in between.
		/// </summary>
		private void ClearRankListPacketState()
		{
			for (  int i = 0 ; i < _IsArenaPacket.Length; i++ )
			{
				_IsArenaPacket[ i ] = false;
			}
		}
		/// <summary>
		/// Each entry's badge follows DataManager's new mark for its type: shown when true, hidden
		/// when false.
		/// </summary>
		private void SetNewMark()
		{
			for ( int i = 0; i < 3; i++ )
			{
				ePvPMain pvpMainType = ( ePvPMain )i;
				if ( MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_PvP( pvpMainType ) )
				{
					_entryPvP[ i ]._tmBadge.gameObject.Show();
				}
				else
				{
					_entryPvP[ i ]._tmBadge.gameObject.Hide();
				}
			}
		}

		/// <summary>
		/// When a tutorial panel move is pending and its target is Arena_Main, this simulates
		/// pressing the arena entry. Other move targets are ignored here.
		/// </summary>
		private void SetTutorialPanelMoveState()
		{
			if ( MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.IsPanelMoveState )
			{
				switch ( MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.TutorialInfoData.eMovePanelType )
				{
					case eTutorial_MovePanel.Arena_Main:
						OnClick_BtnBattle( ePvPMain.Arean );
						break;
				}
			}
		}

		/// <summary>
		/// When GameMain reports the stage as locked, this hides every entry's lock overlay;
		/// otherwise nothing changes.
		/// </summary>
		private void SetStageLocked()
		{
			if ( MonoSingleton< GameMain, DontDestroyable >.inst.IsStageLocked )
			{
				for ( int i = 0; i < _entryPvP.Length; i++ )
				{
					_entryPvP[ i ]._entryLocked._tmPanel.Hide();
				}
			}
		}

		//--------------------------------------------------------------------------------------------------------------
		// private event - 버튼 입력.
		private void OnClick_BtnBattle( ePvPMain type_ )
		{
			// Ignores the press while a packet is already in flight, so a double tap cannot start
			// two request chains.
			if ( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true )
			{
				return;
			}

			switch ( type_ )
			{
				case ePvPMain.Arean:
					SendPkt_ArenaMyInfoLoad();
					break;
				case ePvPMain.Siege:
					// The guild race request is passed as a callback to DataManager's
					// StageConstrain data load instead of being sent directly.
					MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad( ePacketDataLoad.StageConstrain, () => SendPkt_GuildRaceCastellanDataLoad() );
					break;
				case ePvPMain.GuildMatchUp:
					SendPkt_GuildMatchUpMyInfoLoad();
					break;
			}
		}


		//--------------------------------------------------------------------------------------------------------------
		// public event - 버튼 입력.
		public void OnClick_BtnBattle( eUIPanelType type_ )
		{
			// Routes by panel type for callers outside this panel. Unlike the private overload, it
			// does not check IsSendingPacket first; the match-up sender makes that check itself.
			switch ( type_ )
			{
                case eUIPanelType.Arena:
					SendPkt_ArenaMyInfoLoad();
					break;
				case eUIPanelType.GuildRace:
					MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad( ePacketDataLoad.StageConstrain, () => SendPkt_GuildRaceCastellanDataLoad() );
					break;
				case eUIPanelType.GuildMatchUp:
					SendPkt_GuildMatchUpMyInfoLoad();
					break;
			}
		}

		private void SendPkt_ArenaMyInfoLoad()
		{
			// 패킷 보내기.
			PKTArenaMyInfoLoad sendPacket = new PKTArenaMyInfoLoad();
			// Every request in this panel carries the account serial and auth key from
			// DataManager.
			sendPacket.AccountSN = MonoSingleton< DataManager, DontDestroyable >.inst.AccountSN;
			sendPacket.AuthKey   = MonoSingleton< DataManager, DontDestroyable >.inst.AuthKey;

			MonoSingleton< NetworkManager, DontDestroyable >.inst.SendPacket( sendPacket, RecvPkt_ArenaMyInfoLoad );
		}
		/// <summary>
		/// Casts without a type check, so this handler must only be registered for the arena info
		/// request.
		/// </summary>
		private void RecvPkt_ArenaMyInfoLoad( IPacket pkt_ )
		{
			// 받은 패킷 캐스팅.
			PKTArenaMyInfoLoadResult recvPacket = ( PKTArenaMyInfoLoadResult )pkt_;
			switch ( recvPacket.ResultCode )
			{
				// 성공.
				case PKTArenaMyInfoLoadResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.SetPKTArenaMyInfoLoadResult( recvPacket );
					// When the flag is false, which is the state after Show, this requests the
					// BattleRank list, and that handler opens the arena panel with true. When the
					// flag is true, the list is skipped and the panel opens here with false.
					if ( GetArenaPacket( eArenaRank.BattleRank ) == false)
					{
                        SendPkt_ArenaBattleRankList();
					}
					else
						MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.OpenPanelEx( eUIPanelType.Arena, false );

						break;
					// 기타 시스템 오류
					default:
					MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.ShowOneButtonPopup< PKTArenaMyInfoLoadResult.eResultCode >( recvPacket, recvPacket.ResultCode );
					break;
			}
		}
        private void SendPkt_ArenaBattleRankList()
        {
            // 패킷 보내기.
            PKTArenaBattleRankList sendPacket = new PKTArenaBattleRankList();
            sendPacket.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            sendPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Asks for 50 entries starting at rank 0, along with the stored update time of the top
            // ranker list.
            sendPacket.FindStartRank = 0;
            sendPacket.FindCount = 50;
            sendPacket.TopRankerListUpdateDateTime = MonoSingleton<DataManager, DontDestroyable>.inst.GetArenaRankUpdateTime(eArenaRank.BattleRank);

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(sendPacket, RecvPkt_ArenaBattleRankList);
        }
        private void RecvPkt_ArenaBattleRankList(IPacket pkt_)
        {
            PKTArenaBattleRankListResult recvPacket = (PKTArenaBattleRankListResult)pkt_;

            switch (recvPacket.ResultCode)
            {
                case PKTArenaBattleRankListResult.eResultCode.SUCCEED:
                    // 랭킹 리스트 최신화 시간 업데이트.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetArenaRankUpdateTime(eArenaRank.BattleRank, recvPacket.TopRankerListUpdateDateTime);
                    // The update time and the result are both stored before the panel opens, so
                    // the arena panel finds them in DataManager.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetPKTArenaBattleRankListResult(recvPacket);

                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.Arena, true);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTArenaBattleRankListResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
		private void SendPkt_GuildRaceCastellanDataLoad()
		{
			// A guild serial of zero or below counts as having no guild. The popup's button
			// callback is Open_Guild_Main_Panel, and no packet is sent.
			if ( 0 >= MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN )
			{
				string txtNeedGuild       = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12136 );
				string txtEnterTheGuild   = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12069 );
				string txtInvalidConHead  = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 25042 );
				
				MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.ShowOneButtonPopup( txtInvalidConHead, txtNeedGuild, txtEnterTheGuild, Open_Guild_Main_Panel );
				return;
			}

			// Uses local device time. From 23:00 until midnight the hour is 23, so at 23:15 the
			// popup shows and nothing is sent, while 22:59 (hour 22) passes.
			DateTime dtime = System.DateTime.Now;
			if ( dtime.Hour >= 23 )
			{
				string txtNeedGuild = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 25070 );
				string txtClose = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12069 );
				MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.ShowOneButtonPopup( txtNeedGuild, null, txtClose, null );
				return;
			}

			// 패킷 보내기.
			PKTGuildRaceCastellanDataLoad sendPacket = new PKTGuildRaceCastellanDataLoad();
			sendPacket.AccountSN = MonoSingleton< DataManager, DontDestroyable >.inst.AccountSN;
			sendPacket.AuthKey   = MonoSingleton< DataManager, DontDestroyable >.inst.AuthKey;

			MonoSingleton< NetworkManager, DontDestroyable >.inst.SendPacket( sendPacket, RecvPkt_GuildRace_Status );
		}

		/// <summary>
		/// Used as the no-guild popup callback. It sends the lobby main panel's guild request
		/// rather than opening a panel here.
		/// </summary>
		public void Open_Guild_Main_Panel()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SendPkt_GuildRequest();
		}

		private void RecvPkt_GuildRace_Status( IPacket Pkt )
		{
			// 받은 패킷 캐스팅.
			PKTGuildRaceCastellanDataLoadResult recvPacket = ( PKTGuildRaceCastellanDataLoadResult )Pkt;
			switch ( recvPacket.ResultCode )
			{
				// 성공.
				case PKTGuildRaceCastellanDataLoadResult.eResultCode.SUCCEED:
					// Records the receive moment as Unity's Time.time (seconds since start) and
					// the local weekday, next to the castellan list and stage power data.
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVETIME = UnityEngine.Time.time;
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVEDAY  = DateTime.Now.DayOfWeek;

					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_CASTLLAN = recvPacket.GuildRaceCastellanDataList;
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_POWER    = recvPacket.StagePowerData;

					// Zero is stored here and only negative values are skipped, whereas the
					// match-up handler below also skips zero.
					if ( 0 <= recvPacket.GuildContributePoint )
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = recvPacket.GuildContributePoint;
					}
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx( eUIPanelType.GuildRace );
					break;
				// 기타 시스템 오류
				case PKTGuildRaceCastellanDataLoadResult.eResultCode.NOT_GUILD_MEMBER:
				case PKTGuildRaceCastellanDataLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
					// These two codes clear the cached guild data with false before showing the
					// same popup as the default branch.
					MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear( false );
					//error
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup< PKTGuildRaceCastellanDataLoadResult.eResultCode >( recvPacket, recvPacket.ResultCode );
					break;

				default:
					//error
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup< PKTGuildRaceCastellanDataLoadResult.eResultCode >( recvPacket, recvPacket.ResultCode );
					break;
			}
		}

		private void SendPkt_GuildMatchUpMyInfoLoad()
		{
			// Repeats the in-flight check because the public OnClick_BtnBattle reaches this method
			// without one.
			if ( true == MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket )
			{
				return;
			}
			// Applies the same no-guild rule as the guild race path. This popup passes null for
			// its button text and Open_Guild_Main_Panel as its callback.
			if ( 0 >= MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN )
			{
				string txtNeedGuild = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 25168 );
				
				MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.ShowOneButtonPopup( txtNeedGuild, null, null, Open_Guild_Main_Panel );
				return;
			}

			// Inside the adjustment window from GuildMatchUpConfigData, this shows a popup and
			// sends nothing. The server's BREAK_TIME result shows the same message.
			if ( true == Util.IsBetweenTime( MonoSingleton<DataManager, DontDestroyable>.inst.GuildMatchUpConfigData.AdjustmentStartTime, MonoSingleton<DataManager, DontDestroyable>.inst.GuildMatchUpConfigData.AdjustmentEndTime ) )
			{
				MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.ShowOneButtonPopup( MonoSingleton<DataManager, DontDestroyable>.inst.GetGuildMatchUp_TxtMessage(25170) );
				return;
			}

			// 패킷 보내기.
			PKTGuildMatchUpMyInfoLoad sendPacket = new PKTGuildMatchUpMyInfoLoad();
			sendPacket.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			sendPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket( sendPacket, RecvPkt_GuildMatchUpMyInfoLoad );
		}

		private void RecvPkt_GuildMatchUpMyInfoLoad( IPacket pkt_ )
		{
			PKTGuildMatchUpMyInfoLoadResult recvPacket = ( PKTGuildMatchUpMyInfoLoadResult )pkt_;
			switch ( recvPacket.ResultCode )
			{
				//성공
				case PKTGuildMatchUpMyInfoLoadResult.eResultCode.SUCCEED:
					// Only a positive contribution point is stored, so a result of 0 keeps the
					// previous value.
					if ( 0 < recvPacket.GuildContributePoint )
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = recvPacket.GuildContributePoint;
					}

					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.RECIEVEDATATIME = UnityEngine.Time.time;

					// The nickname must be stored before the ranking request, because
					// Send_GuildMatchUpMemberSeasonRankingList reads it from DataManager.
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILDMASTERNICKNAME = recvPacket.GuildMasterNickname;
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD = recvPacket;
					// The match-up panel does not open here; it opens only when this second
					// request succeeds.
					Send_GuildMatchUpMemberSeasonRankingList();

					// Season start and end are saved as strings in obscured prefs, written after
					// the ranking request has been handed to NetworkManager.
					MonoSingleton<DataManager, DontDestroyable>.inst.SetObscuredPrefs( eObscuredPrefs.GuildMatchSeasonStartTime, recvPacket.SeasonStartDateTime.ToString() );
					MonoSingleton<DataManager, DontDestroyable>.inst.SetObscuredPrefs( eObscuredPrefs.GuildMatchSeasonCloseTime, recvPacket.SeasonEndDateTime.ToString() );
					break;

				case PKTGuildMatchUpMyInfoLoadResult.eResultCode.BREAK_TIME:
					MonoSingleton< UIManager, DontDestroyable >.inst.CanvasLobby.ShowOneButtonPopup( MonoSingleton<DataManager, DontDestroyable>.inst.GetGuildMatchUp_TxtMessage(25170) );
					break;
				case PKTGuildMatchUpMyInfoLoadResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
				case PKTGuildMatchUpMyInfoLoadResult.eResultCode.NOT_GUILD_MEMBER:
					MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear( false );
					//error
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup< PKTGuildMatchUpMyInfoLoadResult.eResultCode >( recvPacket, recvPacket.ResultCode );
					break;
				default:
					//error
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup< PKTGuildMatchUpMyInfoLoadResult.eResultCode >( recvPacket, recvPacket.ResultCode );
					break;
			}
		}

		private void Send_GuildMatchUpMemberSeasonRankingList()
		{
			PKTGuildMatchUpMemberSeasonRankingList sendPacket = new PKTGuildMatchUpMemberSeasonRankingList();
			sendPacket.AccountSN        = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			sendPacket.AuthKey          = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			// Requests 50 member ranks from rank 0, sending the master nickname stored by the info
			// handler.
			sendPacket.FindStartRank    = 0;
			sendPacket.FindCount        = 50;
			sendPacket.GuildMasterNickName  = MonoSingleton<DataManager, DontDestroyable>.inst.GUILDMASTERNICKNAME;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket( sendPacket, Recv_GuildMatchUpMemberSeasonRankingList );
		}

		private void Recv_GuildMatchUpMemberSeasonRankingList( IPacket Pkt )
		{
			PKTGuildMatchUpMemberSeasonRankingListResult recvPacket = ( PKTGuildMatchUpMemberSeasonRankingListResult )Pkt;
			switch ( recvPacket.ResultCode )
			{
				//성공
				case PKTGuildMatchUpMemberSeasonRankingListResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.MYGUILDMEMBER_SEASONRANK = recvPacket.GuildMamberRankingList;
					// Resets the match-up panel's top, entry and hall-of-fame toggles to entry
					// status, season rank and last season before the panel opens.
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_TOP_TOGGLE = GUILDMATCHUP_TOGGLE.ENTRY_STATUS;
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_ENTRY_TOGGLE = GUILDMATCHUP_ENTRY_TOGGLE_MODE.SEASON_RANK;
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_HOF_TOGGLE = GUILDMATCHUP_HOF_TOGGLE_MODE.LAST_SEASON;

					// SkillMain and ItemMain panels, when they exist, are marked dirty before the
					// match-up panel opens.
					if ( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel( eUIPanelType.SkillMain ) )
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetDirty();
					}
					if ( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel( eUIPanelType.ItemMain ) )
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.SetDirty();
					}
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx( eUIPanelType.GuildMatchUp );
					break;
				//error
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup< PKTGuildMatchUpMemberSeasonRankingListResult.eResultCode >( recvPacket, recvPacket.ResultCode );
					break;
			}
		}
	}
}
