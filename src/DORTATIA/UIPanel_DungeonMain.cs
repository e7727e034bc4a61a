/*
 * Builds one dungeon list entry per eDungeonMain value below Max, caching each entry's badge,
 * texts, picture and locked overlay in Awake, then filling its texts and sprite from TableManager
 * and AssetManager in Start. Each Show refreshes the locked overlays and new badges from
 * DataManager, then may forward a pending tutorial move as if the player had clicked. Entering a
 * dungeon loads packet data through DataManager's callback chain. It then either opens the target
 * panel directly, or first sends a request and opens the panel from the server reply. Failed
 * replies show a one-button popup instead of a panel.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using JsonFx.Json;
using Packet;
using Packet.Base;

namespace DORTATIA
{
    /// <summary>
    /// 던전 메인 패널.
    /// </summary>
	public class UIPanel_DungeonMain : UIPanel
	{
        // 던전 목록 아이템 정보.
		private struct sEntryDungeon {
			public Transform _tmBadge;					// NEW 마크.
			public Text _txtTitle;						// 던전 타이틀 텍스트.
			public Text _txtInfo;						// 던전 정보 텍스트.
			public Image _imgPicture;					// 던전 이미지.
			public sEntryLocked _entryLocked;			// Locked 정보.
		}

		private struct sEntryLocked {
			public Transform _tmPanel;					// Locked 패널.
			public Text _txtTitle;						// Locked 타이틀 텍스트.
			public Text _txtLevel;						// Locked 레벨 텍스트.
		}

		/// <summary>
		/// Sized by eDungeonMain.Max, so index i holds the entry for enum value i; every loop and
		/// lookup below indexes this array by casting the enum to int.
		/// </summary>
		private sEntryDungeon[] _entryDungeon = new sEntryDungeon[(int)eDungeonMain.Max];		// 던전 목록.

		protected override void Awake()
		{
			base.Awake();

			for(int i=0; i<_entryDungeon.Length; ++i)
			{
				// Copied into a loop-local so each button's lambda captures its own type;
				// capturing the shared loop variable i would give every button the value i has
				// after the loop ends.
				eDungeonMain eType = (eDungeonMain)i;
				
				// Entry objects use a 1-based two-digit suffix, e.g. i=0 finds
				// "UI_Entry_PvpDungeon_01" and i=4 finds "UI_Entry_PvpDungeon_05", so the
				// hierarchy needs one such entry for each enum value below Max.
				Transform tfEntry = Find("Mask_List/Grid/UI_Entry_PvpDungeon_" + (i+1).ToString("00"));

				_entryDungeon[i]._tmBadge = tfEntry.Find("Group_New");
				_entryDungeon[i]._txtTitle = tfEntry.Find<Text>("Group_Title/Text_Title");
				_entryDungeon[i]._txtInfo = tfEntry.Find<Text>("Group_Text/Text_Body");
				_entryDungeon[i]._imgPicture = tfEntry.Find<Image>("Group_Image/Image_Illust");

				tfEntry.Find<Button>("Button_Enter").AddEvent(()=>OnClick_BtnDungeon(eType));

                _entryDungeon[i]._entryLocked._tmPanel = tfEntry.Find("Group_Locked");
                _entryDungeon[i]._entryLocked._txtTitle = tfEntry.Find<Text>("Group_Locked/Group_Title/Text_Title");
				_entryDungeon[i]._entryLocked._txtLevel = tfEntry.Find<Text>("Group_Locked/Text_Locked");
			}
		}

		protected override void Start()
		{
			base.Start();

			// Runs after Awake has cached every entry's references, which SetUp writes into.
			SetUp();
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
			// Overlays and badges are refreshed before the tutorial check, because the tutorial
			// step can immediately navigate to a dungeon panel.
			SetDungeonActive();
			SetNewMark();
			SetTutorialPanelMoveState();
		}

		/// <summary>
		/// Index is the enum's integer, so a value outside 0 to Max-1 throws; SetActive is only
		/// called when the badge's state actually changes.
		/// </summary>
		public void SetNewMark(eDungeonMain type_, bool isActive_)
		{
			int index = (int)type_;
			if (isActive_ != _entryDungeon[index]._tmBadge.gameObject.activeSelf)
			{
				_entryDungeon[index]._tmBadge.gameObject.SetActive(isActive_);
			}
		}

		private void SetUp()
		{
			for (int i = 0; i < _entryDungeon.Length; ++i)
			{
				// An enum value with no case here keeps whatever texts and sprite its entry
				// already has.
				switch((eDungeonMain)i)
				{
				case eDungeonMain.StoryDungeon:
					// The chained assignment gives the normal title and the locked overlay's title
					// the same message.
					_entryDungeon[i]._txtTitle.text = _entryDungeon[i]._entryLocked._txtTitle.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20168);
					_entryDungeon[i]._entryLocked._txtLevel.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20170);
					_entryDungeon[i]._txtInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20169);
					_entryDungeon[i]._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_DungeonMainIcon(Const.PATH_IMG_DUNGEONMAIN_STORYDUNGEON_ICON);
					break;
				case eDungeonMain.TabooTower:
					_entryDungeon[i]._txtTitle.text = _entryDungeon[i]._entryLocked._txtTitle.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20171);
					_entryDungeon[i]._entryLocked._txtLevel.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20173);
					_entryDungeon[i]._txtInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20172);
					_entryDungeon[i]._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_DungeonMainIcon(Const.PATH_IMG_DUNGEONMAIN_TABOOTOWER_ICON);
					break;
				case eDungeonMain.CollectingDungeon:
					_entryDungeon[i]._txtTitle.text = _entryDungeon[i]._entryLocked._txtTitle.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20174);
					_entryDungeon[i]._entryLocked._txtLevel.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20176);
					_entryDungeon[i]._txtInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20175);
					_entryDungeon[i]._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_DungeonMainIcon(Const.PATH_IMG_DUNGEONMAIN_COLLECTINGDUNGEON_ICON);
					break;
				case eDungeonMain.ExamTower:
					_entryDungeon[i]._txtTitle.text = _entryDungeon[i]._entryLocked._txtTitle.text = MonoSingleton<TableManager>.inst.GetTxtMessage(21016);
					_entryDungeon[i]._entryLocked._txtLevel.text = MonoSingleton<TableManager>.inst.GetTxtMessage(21025);
					_entryDungeon[i]._txtInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(21018);
					// Both towers load their picture through the exam-tower loader and a
					// background path, unlike the three dungeons above.
					_entryDungeon[i]._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_ExamTowerMainIcon(Const.PATH_BG_DUNGEON_EXAM_TOWER);
					break;
				case eDungeonMain.OrdealTower:
					_entryDungeon[i]._txtTitle.text = _entryDungeon[i]._entryLocked._txtTitle.text = MonoSingleton<TableManager>.inst.GetTxtMessage(21017);
					_entryDungeon[i]._entryLocked._txtLevel.text = MonoSingleton<TableManager>.inst.GetTxtMessage(21026);
					_entryDungeon[i]._txtInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(21019);
					_entryDungeon[i]._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_ExamTowerMainIcon(Const.PATH_BG_DUNGEON_ORDEAL_TOWER);
					break;
				}
			}
		}

		private void SetDungeonActive()
		{
            // Walks tutorial open-func values 0 to 12 by casting each integer; only the five
            // dungeon-button values act, and every other value falls through the switch unhandled.
            for (int i = 0; i < 13; ++i)
            {
                eTutorial_OpenFunc eType = (eTutorial_OpenFunc)i;
                switch (eType)
                {
                    case eTutorial_OpenFunc.Enable_StoryDungeon_Button:
                        GUIOpenCheck(eType, eDungeonMain.StoryDungeon);
                        break;
                    case eTutorial_OpenFunc.Enable_TabooTower_Button:
                        GUIOpenCheck(eType, eDungeonMain.TabooTower);
                        break;
                    case eTutorial_OpenFunc.Enable_CollectingDungeon_Button:
                        GUIOpenCheck(eType, eDungeonMain.CollectingDungeon);
                        break;
                    case eTutorial_OpenFunc.Enable_ExamTower:
                        GUIOpenCheck(eType, eDungeonMain.ExamTower);
                        break;
                    case eTutorial_OpenFunc.Enable_OrdealTower:
                        GUIOpenCheck(eType, eDungeonMain.OrdealTower);
                        break;
				}
			}
		}

        /// <summary>
        /// An open GUI hides the locked overlay so the entry is usable; otherwise the overlay is
        /// shown over the entry.
        /// </summary>
        private void GUIOpenCheck(eTutorial_OpenFunc tutorialOpenFuncType_, eDungeonMain dungeonMainType_)
        {
            if (MonoSingleton<DataManager>.inst.GetTutorialGUIOpenCheck(tutorialOpenFuncType_))
             {
                 _entryDungeon[(int)dungeonMainType_]._entryLocked._tmPanel.gameObject.Hide();
             }
             else
             {
                 _entryDungeon[(int)dungeonMainType_]._entryLocked._tmPanel.gameObject.Show();
             }
		}

		/// <summary>
		/// Unlike the public overload, this resets every entry's badge from DataManager's current
		/// new-mark state on each Show.
		/// </summary>
		private void SetNewMark()
		{
			for (int i=0; i<(int)eDungeonMain.Max; ++i)
			{
                if (MonoSingleton<DataManager>.inst.GetNewMark_Dungeon((eDungeonMain)i))
                {
                    _entryDungeon[i]._tmBadge.gameObject.Show();
                }
                else
                {
                    _entryDungeon[i]._tmBadge.gameObject.Hide();
                }
			}
		}

		// 튜토리얼 패널 이동 상태 처리.
		private void SetTutorialPanelMoveState()
		{
			// Only runs while a tutorial panel move is pending; the move is routed through the
			// same path as a button click, and move types not listed leave the panel as it is.
			if (MonoSingleton<DataManager>.inst.TutorialPanelMoveData.IsPanelMoveState)
			{
				eTutorial_MovePanel eMovePanelType = MonoSingleton<DataManager>.inst.TutorialPanelMoveData.TutorialInfoData.eMovePanelType;
				switch(eMovePanelType)
				{
				case eTutorial_MovePanel.StoryDungeon_Main:
					OnClick_BtnDungeon(eDungeonMain.StoryDungeon);
					break;
				case eTutorial_MovePanel.TabooTower_Main:
					OnClick_BtnDungeon(eDungeonMain.TabooTower);
					break;
				case eTutorial_MovePanel.CollectingDungeon_Main:
					OnClick_BtnDungeon(eDungeonMain.CollectingDungeon);
					break;
					
				case eTutorial_MovePanel.ExamTower:
					OnClick_BtnDungeon(eDungeonMain.ExamTower);
					break;
					
				case eTutorial_MovePanel.OrdealTower:
					OnClick_BtnDungeon(eDungeonMain.OrdealTower);
					break;
				}
			}
		}

		// 게임 락이 걸려있으면 Locked 패널을 Hide.
		private void SetStageLocked()
		{
			if(MonoSingleton<GameMain>.inst.IsStageLocked)
			{
				for(int i=0; i<_entryDungeon.Length; ++i)
				{
					_entryDungeon[i]._entryLocked._tmPanel.Hide();
				}
			}
		}

        // 던전 메인 이동.
		public void OnClick_BtnDungeon(eDungeonMain dungeonMainType_)
		{
			// Every case loads StageData first and continues in its callback. Story and collecting
			// dungeons then nest a StageConstrain load inside that callback, so it starts only
			// after StageData finishes. A value with no case does nothing.
			switch (dungeonMainType_)
			{
			case eDungeonMain.StoryDungeon:
				MonoSingleton<DataManager>.inst.StartPacketDataLoad
				(
					ePacketDataLoad.StageData,
					() =>
					{
						MonoSingleton<DataManager>.inst.StartPacketDataLoad
						( 
							ePacketDataLoad.StageConstrain, 
							() =>
							{
								// Opened only after both StageData and StageConstrain loads have
								// called back.
								MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StoryDungeon);
							}
						);
					}
				);
				break;
			case eDungeonMain.TabooTower:
				MonoSingleton<DataManager>.inst.StartPacketDataLoad
				(
					ePacketDataLoad.StageData,
					() =>
					{
						MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.TabooTower);
					}
				);
				break;
			case eDungeonMain.CollectingDungeon:
				MonoSingleton<DataManager>.inst.StartPacketDataLoad
				(
					ePacketDataLoad.StageData,
					() =>
					{
						MonoSingleton<DataManager>.inst.StartPacketDataLoad
						(
							ePacketDataLoad.StageConstrain, 
							()=>
							{
								// 채집 던전 리스트 요청.
								SendPkt_CollectingList();
							}
						);
					}
				);
				break;
				
			case eDungeonMain.ExamTower:
				MonoSingleton<DataManager>.inst.StartPacketDataLoad
				(
					ePacketDataLoad.StageData,
					() =>
					{
						// Exam and ordeal towers share the ExamTower panel type; the argument
						// array tells the panel which tower to show.
						MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ExamTower, new object[1] { eDungeonMain.ExamTower });
					}
				);
				break;

			case eDungeonMain.OrdealTower:
				MonoSingleton<DataManager>.inst.StartPacketDataLoad
				(
					ePacketDataLoad.StageData,
					()=>
					{
						// The ordeal tower needs reset-group data from the server first, so the
						// panel is opened from RecvPkt_ResetGroupTowerMyInfoLoad instead.
						SendPkt_ResetGroupTowerMyInfoLoad();
					}
				);
				break;
			}
		}

		// 채집 던전 리스트 요청.
		private void SendPkt_CollectingList()
		{
			PKTCollectingDungeonList pkt = new PKTCollectingDungeonList();
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			// The request carries the account serial and auth key from DataManager, and the reply
			// is handed to RecvPkt_CollectingList.
			MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_CollectingList);
		}

		// 채집 던전 리스트 응답.
		private void RecvPkt_CollectingList(IPacket pkt_)
		{
			// The cast assumes the reply is the result type matching the request sent above.
			PKTCollectingDungeonListResult rev = (PKTCollectingDungeonListResult)pkt_;

			switch(rev.ResultCode)
			{
			case PKTCollectingDungeonListResult.eResultCode.SUCCEED:
				// On success the received list is passed straight to the collecting dungeon panel.
				MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.CollectingDungeon, rev.CollectingDungeonDataList);
				break;
				
			default:
				// Any other result code shows a popup for that code and leaves the player on this
				// panel.
				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(pkt_, rev.ResultCode);
				break;
			}
		}

		// 신화의 탑 초기화 파티 정보 요청.
		private void SendPkt_ResetGroupTowerMyInfoLoad()
		{
			PKTResetGroupTowerMyInfoLoad pkt = new PKTResetGroupTowerMyInfoLoad();
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			
			MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_ResetGroupTowerMyInfoLoad);
		}

		// 신화의 탑 초기화 파티 정보 응답.
		private void RecvPkt_ResetGroupTowerMyInfoLoad(IPacket pkt_)
		{
			PKTResetGroupTowerMyInfoLoadResult rev = (PKTResetGroupTowerMyInfoLoadResult)pkt_;

			switch(rev.ResultCode)
			{
			case PKTResetGroupTowerMyInfoLoadResult.eResultCode.SUCCEED:
				// Stored before the panel opens, so the tower panel can read the reset group from
				// DataManager.
				MonoSingleton<DataManager>.inst.OrdealTowerResetGroup = rev.OrdealTowerResetGroup;	// 정보 저장.

				// Looks up the current character's data; if none matches CurCharacterIndex, the
				// clear-open updates are skipped but the panel still opens.
				Packet.Data.CharacterData charData = MonoSingleton<DataManager>.inst.AccountData.CharacterDataList.Find(data=>data.CharacterIndex == MonoSingleton<DataManager>.inst.CurCharacterIndex);
				if (charData != null)
				{
					// StageClearOpenDataMap is keyed by the clear-open stage type's integer written
					// as a decimal string, so the key is built with Convert.ToString of the cast
					// enum, not from the enum name.
					string key = Convert.ToString((int)Packet.Define.eClearOpenStageType.OrdealTower);
					// Only an entry already present in the map is updated; a missing key is not
					// added.
					if (charData.StageClearOpenDataMap.DataMap.ContainsKey(key))
					{
						charData.StageClearOpenDataMap.DataMap[key].ClearOpenZoneIndex = rev.ClearOpenOrdealTowerZoneIndex;
						charData.StageClearOpenDataMap.DataMap[key].ClearOpenStageIndex = rev.ClearOpenOrdealTowerStageIndex;
					}

					// Honor tower progress arrives in the same reply and is written the same way
					// under its own key.
					key = Convert.ToString((int)Packet.Define.eClearOpenStageType.HonorTower);
					if (charData.StageClearOpenDataMap.DataMap.ContainsKey(key))
					{
						charData.StageClearOpenDataMap.DataMap[key].ClearOpenZoneIndex = rev.ClearOpenHonorTowerZoneIndex;
						charData.StageClearOpenDataMap.DataMap[key].ClearOpenStageIndex = rev.ClearOpenHonorTowerStageIndex;
					}
				}
				// Opens the same panel type as the exam tower, with OrdealTower as its argument.
				MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ExamTower, new object[1] { eDungeonMain.OrdealTower });
				break;
				
			default:
				// On failure nothing is stored or updated and no panel opens.
				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(pkt_, rev.ResultCode);
				break;
			}
		}
    }
}
