/*
 * Shows a stage's name, description and reward icons, lets the player pick a helping friend or set
 * up a repeat run, and turns a start into the start request for the stage's type. Init takes the
 * stage and clears any friend pick. Show fills the labels and rewards from the tables and shows or
 * hides the friend and auto buttons. Both start paths go through ProcessEntrance_StageEquip.
 * DoProcessBattleStart builds one packet per stage type, and RecvPkt_StageStart applies the
 * matching result to DataManager and GameManager before ProcessBattleEnter. The friend pick is
 * held both in _isFriendChoice and in DataManager.FriendHelpIndex, and the request and the result
 * read them together.
 */
using System;
using System.Collections;
using Packet;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	/// <summary>
	/// Start panel of every stage opened with eUIPanelType.StageStart: args_[0] is the stage's
	/// StageInfoData and args_[1], for collecting dungeons, the server command number. Start runs
	/// the checks of UIPanel_StageStartBase, then DoProcessBattleStart sends the stage type's
	/// start packet, and its result enters the battle.
	/// </summary>
	public class UIPanel_StageStart : UIPanel_StageStartBase
	{
		private Text _txtStageName;
		private Text _txtStageDesc;
		private Text _txtFriendChoice;
		private Button _btnFriend;
		private Button _btnAutoStart;
		private Transform _tmRewardGrid;

		/// <summary>
		/// Server command number from args_[1], or 0 when it is absent. It is sent only with the
		/// collecting dungeon start, and is stored in DataManager.ServerCommandSN when that start
		/// succeeds.
		/// </summary>
		private int _serverCommandSN;
		/// <summary>
		/// Whether a friend is picked. It gates GetFriendAccountSN and the friend data that
		/// RecvPkt_StageStart passes on, and Init resets it to false.
		/// </summary>
		private bool _isFriendChoice;

		/// <summary>
		/// Type of the stage on show (UIPanel_TopMenu reads it).
		/// </summary>
		public STAGE_TYPE StageType
		{
			// Max stands for "no stage": before Init, or when args_[0] was not a StageInfoData.
			get { return _curStageInfoData != null ? _curStageInfoData.Stage_Type : STAGE_TYPE.Max; }
		}

		protected override void Awake()
		{
			base.Awake();
			_txtStageName = Find<Text>("Panel_Start/Text_StageName");
			_txtStageDesc = Find<Text>("Panel_Start/Text_StageDesc");
			_txtFriendChoice = Find<Text>("Panel_Start/Button_Friend/Text");
			_btnFriend = Find<Button>("Panel_Start/Button_Friend");
			_btnFriend.AddEvent(OnClick_BtnFriend);
			_btnAutoStart = Find<Button>("Panel_Start/Button_AutoStart");
			_btnAutoStart.AddEvent(OnClick_BtnAutoStart);
			Find<Button>("Panel_Start/Button_Start").AddEvent(OnClick_BtnStart);
			Find<Button>("Panel_Start/Button_Detail").AddEvent(OnClick_BtnDetail);
			_tmRewardGrid = Find("Panel_Start/Group_Reward/Grid");
		}

		public override IEnumerator Load(params object[] args_)
		{
			// The reward entry is loaded before Show, which instantiates one for each reward.
			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_StageStartReward>());
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);
			// The as-cast yields null for an argument of any other type, and Show then stops
			// before touching the labels, rewards or buttons.
			_curStageInfoData = args_[0] as StageInfoData;
			// For example, args {stage, 5} gives 5, while {stage} or {stage, "5"} gives 0.
			_serverCommandSN = (args_.Length > 1 && args_[1] is int) ? (int)args_[1] : 0;
			_isFriendChoice = false;
			// A friend picked for an earlier stage is not picked for this one.
			MonoSingleton<DataManager, DontDestroyable>.inst.FriendHelpIndex = -1;
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			if (_curStageInfoData == null)
			{
				return;
			}
			// Kept in the base field because OnClick_BtnStart reads its Stage_Name for the replay
			// popup. When no row is found, the labels keep their earlier text.
			_curTxtStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(_curStageInfoData.Stage_Index);
			if (_curTxtStageInfoData != null)
			{
				_txtStageName.text = _curTxtStageInfoData.Stage_Name;
				_txtStageDesc.text = _curTxtStageInfoData.Stage_Des;
			}
			SetReward();

			// A helping friend and the repeat run belong to the adventure and story stages only.
			bool isFriendStage = _curStageInfoData.Stage_Type == STAGE_TYPE.Adventure || _curStageInfoData.Stage_Type == STAGE_TYPE.StoryDungeon;
			_btnFriend.gameObject.SetActive(isFriendStage);
			_btnAutoStart.gameObject.SetActive(_curStageInfoData.Stage_Type == STAGE_TYPE.Adventure);
			// Re-applies the current pick so the button label matches it; right after Init this is
			// the unpicked label.
			SetFriendChoice(_isFriendChoice);
		}

		/// <summary>
		/// Called by UIEntry_StageStartFriend: true once a friend of the list is picked
		/// (DataManager.FriendHelpIndex), false when the pick is taken back.
		/// </summary>
		public void SetFriendChoice(bool isChoice_)
		{
			_isFriendChoice = isChoice_;
			// Text 20605 is shown while a friend is picked, and 20019 otherwise.
			_txtFriendChoice.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(isChoice_ ? 20605 : 20019);
		}

		/// <summary>
		/// One reward entry for each reward icon of the stage's Txt_Stage_RewardInfo row ("0" is none).
		/// </summary>
		private void SetReward()
		{
			// Clears the entries of an earlier Show, so that reopening the panel does not pile up
			// rewards.
			_tmRewardGrid.DestroyChildren();
			Txt_StageRewardInfoData data = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtStageRewardInfoData(_curStageInfoData.Stage_Index);
			if (data == null)
			{
				return;
			}
			// RewardText is read at the same index, so it must be at least as long as RewardIcon.
			for (int i = 0; i < data.RewardIcon.Length; i++)
			{
				// For example, icons {"a", "0", "b"} give two entries, with the texts at indexes 0
				// and 2.
				if (data.RewardIcon[i] == "0")
				{
					continue;
				}
				UIEntry_StageStartReward entry = AssetManager.inst.InstantEntry<UIEntry_StageStartReward>();
				// Parented first, then rotation and scale are reset, so the grid's transform does
				// not skew or resize the entry.
				entry.transform.SetParent(_tmRewardGrid);
				entry.transform.ResetRotation();
				entry.transform.ResetScale();
				entry.SetUp(data.RewardIcon[i], data.RewardText[i]);
			}
		}

		/// <summary>
		/// Next run of the repeated adventure (UIPopup_AutoStart, GameManager.ContinuousAdventureProcess).
		/// </summary>
		public void ContinuousAdventureStart()
		{
			// Enters the equip step only when SetUp returns true; otherwise the run stops here.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(true, _curStageInfoData))
			{
				ProcessEntrance_StageEquip();
			}
		}

		private void OnClick_BtnStart()
		{
			// Resets the repeat-run data with false before a manual start, the same call
			// ShowStartFailed makes.
			MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false, null);
			// Once the stage's plays are spent, a start is the cash re-challenge of the check popup.
			Packet.Data.StageConstraintData constraint;
			Packet.Data.StageConstraintDataMap constraintMap = MonoSingleton<DataManager, DontDestroyable>.inst.StageConstraintData;
			// The popup needs three things: the stage has a replay price or count, a constraint
			// exists under the Play_CountGroup number as a string key, and its PlayCount has
			// reached Play_Count. For example, with Play_Count 3 and PlayCount 3, the popup opens;
			// with PlayCount 2, the stage is entered.
			if ((_curStageInfoData.RePlay_Price != 0 || _curStageInfoData.RePlay_Count != 0) && constraintMap != null &&
				constraintMap.DataMap.TryGetValue(_curStageInfoData.Play_CountGroup.ToString(), out constraint) && constraint.PlayCount >= _curStageInfoData.Play_Count)
			{
				// "00" pads to two digits. For example, CashReplayCount 1 and RePlay_Count 5 give
				// "01/05".
				string count = constraint.CashReplayCount.ToString("00") + "/" + _curStageInfoData.RePlay_Count.ToString("00");
				OpenPopup_StageStartCheck(_curStageInfoData, _curTxtStageInfoData.Stage_Name, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12163) + " : " + count);
				return;
			}
			ProcessEntrance_StageEquip();
		}

		private void OnClick_BtnDetail()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.StageStartDetail, _curStageInfoData.Stage_Index);
		}

		private void OnClick_BtnAutoStart()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AutoStart, _curStageInfoData);
		}

		private void OnClick_BtnFriend()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.StageStartFriendList);
		}

		/// <summary>
		/// isOverPlay_ is read only by the guild race start. A type with no case leaves pkt null,
		/// so nothing is sent and no result comes back.
		/// </summary>
		protected override IEnumerator DoProcessBattleStart(STAGE_TYPE type_, bool isOverPlay_ = false)
		{
			DataManager data = MonoSingleton<DataManager, DontDestroyable>.inst;
			Packet.Base.JSONWebPacketBase pkt = null;
			switch (type_)
			{
			case STAGE_TYPE.Adventure:
				{
					PKTAdventureStart send = new PKTAdventureStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectedSkillDeckId = data.CurDeckIndex;
					// Only the adventure and story starts carry a friend; it is 0 when none is
					// picked.
					send.SelectFriendAccountSN = GetFriendAccountSN();
					send.IsContinuousPlay = data.AutoAdventureData.IsPlay;
					pkt = send;
				}
				break;
			case STAGE_TYPE.StoryDungeon:
				{
					PKTStoryDungeonStart send = new PKTStoryDungeonStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectedSkillDeckId = data.CurDeckIndex;
					send.SelectFriendAccountSN = GetFriendAccountSN();
					// The story and collecting starts pass the table's replay price, and the
					// collecting start also passes the server command number.
					send.RePlayPrice = _curStageInfoData.RePlay_Price;
					pkt = send;
				}
				break;
			case STAGE_TYPE.TabooTower:
				{
					PKTTabooTowerStart send = new PKTTabooTowerStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectedSkillDeckId = data.CurDeckIndex;
					pkt = send;
				}
				break;
			case STAGE_TYPE.CollectingDungeon:
				{
					PKTCollectingDungeonStart send = new PKTCollectingDungeonStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectedSkillDeckId = data.CurDeckIndex;
					send.RePlayPrice = _curStageInfoData.RePlay_Price;
					send.ServerCommandSN = _serverCommandSN;
					pkt = send;
				}
				break;
			case STAGE_TYPE.ExamTower:
				{
					PKTExamTowerStart send = new PKTExamTowerStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectedSkillDeckId = data.CurDeckIndex;
					pkt = send;
				}
				break;
			case STAGE_TYPE.OrdealTower:
				{
					PKTOrdealTowerStart send = new PKTOrdealTowerStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectedSkillDeckId = data.CurDeckIndex;
					send.OrdealTowerResetGroup = data.OrdealTowerResetGroup;
					pkt = send;
				}
				break;
			case STAGE_TYPE.HonorTower:
				{
					// The honor tower start carries only the stage index besides the account
					// fields; it sends no character or deck.
					PKTHonorTowerStart send = new PKTHonorTowerStart();
					send.StageIndex = _curStageInfoData.Stage_Index;
					pkt = send;
				}
				break;
			case STAGE_TYPE.Arena:
				{
					PKTArenaStart send = new PKTArenaStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					// The arena and guild race packets name the deck field SelectDeckId, while the
					// others use SelectedSkillDeckId.
					send.SelectDeckId = data.CurDeckIndex;
					pkt = send;
				}
				break;
			case STAGE_TYPE.GuildRace:
				{
					PKTGuildRaceStart send = new PKTGuildRaceStart();
					send.CharacterSN = data.CharacterSN;
					send.StageIndex = _curStageInfoData.Stage_Index;
					send.SelectDeckId = data.CurDeckIndex;
					send.IsOverPlay = isOverPlay_;
					pkt = send;
				}
				break;
			}

			// The account fields are set once here for every packet type, instead of in each case.
			if (pkt != null)
			{
				pkt.AccountSN = data.AccountSN;
				pkt.AuthKey = data.AuthKey;
				MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_StageStart);
			}
			// The coroutine ends as soon as the packet is sent; the rest of the flow continues in
			// RecvPkt_StageStart.
			yield break;
		}

		/// <summary>
		/// Returns 0 when no friend is picked, or when FriendHelpIndex finds no friend data.
		/// </summary>
		private long GetFriendAccountSN()
		{
			if (_isFriendChoice == false)
			{
				return 0;
			}
			cFriendData friendData = MonoSingleton<DataManager, DontDestroyable>.inst.GetFriendData(MonoSingleton<DataManager, DontDestroyable>.inst.FriendHelpIndex);
			return friendData != null ? friendData.FRIEND_SUMMARY_DATA.AccountSN : 0;
		}

		/// <summary>
		/// Every start result applies its power, money and missions the same way; the adventure and
		/// story results also carry the chosen friend, the arena result the opponent.
		/// </summary>
		private void RecvPkt_StageStart(Packet.Base.IPacket pkt_)
		{
			DataManager data = MonoSingleton<DataManager, DontDestroyable>.inst;
			bool newMail = false;
			// Read from the same FriendHelpIndex that GetFriendAccountSN used for the request; it
			// is null when no pick was made.
			cFriendData friendData = _isFriendChoice ? data.GetFriendData(data.FriendHelpIndex) : null;

			// Each branch returns through ShowStartFailed on a non-SUCCEED code, so power, money
			// and missions change only on success.
			if (pkt_ is PKTAdventureStartResult)
			{
				PKTAdventureStartResult recv = (PKTAdventureStartResult)pkt_;
				if (recv.ResultCode != PKTAdventureStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				// Power type by stage: adventure uses AdventurePower, arena ArenaPower, guild race
				// GuildRacePower, the other towers and dungeons DungeonPower, and the honor tower
				// none.
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.AdventurePower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				// The adventure result carries only gold, and the story and collecting results
				// only cash. The other results pass a MoneyData to UpdateMoney.
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(recv.Gold);
				data.SetFriendHelpData(friendData, recv);
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTStoryDungeonStartResult)
			{
				PKTStoryDungeonStartResult recv = (PKTStoryDungeonStartResult)pkt_;
				if (recv.ResultCode != PKTStoryDungeonStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(recv.Cash);
				data.SetFriendHelpData(friendData, recv);
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTTabooTowerStartResult)
			{
				PKTTabooTowerStartResult recv = (PKTTabooTowerStartResult)pkt_;
				if (recv.ResultCode != PKTTabooTowerStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				UpdateMoney(recv.MoneyData);
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTCollectingDungeonStartResult)
			{
				PKTCollectingDungeonStartResult recv = (PKTCollectingDungeonStartResult)pkt_;
				if (recv.ResultCode != PKTCollectingDungeonStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(recv.Cash);
				// Copied to DataManager only after the server accepted this command number.
				data.ServerCommandSN = _serverCommandSN;
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTExamTowerStartResult)
			{
				PKTExamTowerStartResult recv = (PKTExamTowerStartResult)pkt_;
				if (recv.ResultCode != PKTExamTowerStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				// The exam tower branch does not read NewMailReceived, so newMail stays false for
				// it.
				UpdateMoney(recv.MoneyData);
			}
			else if (pkt_ is PKTOrdealTowerStartResult)
			{
				PKTOrdealTowerStartResult recv = (PKTOrdealTowerStartResult)pkt_;
				if (recv.ResultCode != PKTOrdealTowerStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				UpdateMoney(recv.MoneyData);
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTHonorTowerStartResult)
			{
				PKTHonorTowerStartResult recv = (PKTHonorTowerStartResult)pkt_;
				if (recv.ResultCode != PKTHonorTowerStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTArenaStartResult)
			{
				PKTArenaStartResult recv = (PKTArenaStartResult)pkt_;
				if (recv.ResultCode != PKTArenaStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.ArenaPower, recv.StagePowerData);
				data.SetMissionData(recv.UpdateMissionDataList);
				UpdateMoney(recv.MoneyData);
				// The previous opponent is cleared before the new one is stored.
				data.ClearArenaOpponentData();
				data.SetArenaOpponentData(recv.opponentData);
				newMail = recv.NewMailReceived;
			}
			else if (pkt_ is PKTGuildRaceStartResult)
			{
				PKTGuildRaceStartResult recv = (PKTGuildRaceStartResult)pkt_;
				if (recv.ResultCode != PKTGuildRaceStartResult.eResultCode.SUCCEED)
				{
					ShowStartFailed(pkt_, recv.ResultCode);
					return;
				}
				data.SetStagePowerDataList(Packet.Define.eStagePowerType.GuildRacePower, recv.StagePowerData);
				data.SetMissionData(recv.MissionDataList);
				UpdateMoney(recv.MoneyData);
				newMail = recv.NewMailReceived;
			}

			if (newMail)
			{
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateMail();
			}

			// Each failure has returned before this point. The stage index and info are stored
			// before ProcessBattleEnter starts, so the battle reads this panel's stage.
			data.SetPrevCharacterData(false);
			data.STAGE_INDEX = _curStageInfoData.Stage_Index;
			data.CurStageInfoData = _curStageInfoData;
			StartCoroutine(ProcessBattleEnter());
		}

		private void ShowStartFailed<T>(Packet.Base.IPacket pkt_, T resultCode_)
		{
			// Resets the repeat-run data, as a manual start does, and then shows the server's
			// result code in a one-button popup.
			MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false, null);
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt_, resultCode_, null, null, null);
		}

		private void UpdateMoney(Packet.Data.MoneyData moneyData_)
		{
			// A result without money data leaves gold and cash as they were.
			if (moneyData_ == null)
			{
				return;
			}
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(moneyData_.Gold);
			// Cash is the total from GetTotalCash, not a single field of MoneyData.
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(moneyData_.GetTotalCash());
		}
	}
}
