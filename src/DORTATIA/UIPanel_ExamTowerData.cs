/*
 * Supplies the exam-tower behaviour for the tower panel. It finds the floor the current character
 * may attempt and shows that floor's enemy, stats, stage text and reward, and it lets the player
 * browse neighbouring floors. SetUp clears state, then UpdateData looks up the character's
 * clear-open record, the zone's floor list, and the enemy and stage tables for the start stage; it
 * fills the widgets only if all of these succeed. Browsing moves curExamTowerIndex through
 * listExamTowerTableData, and Refresh reloads the tables for the new floor's stage index. Skill
 * bonuses accumulate in _arrCharStatSkill and feed the totals in _arrChatStat, which the detail
 * popup reads back.
 */
using System;
using System.Collections.Generic;
using Packet;
using DataType = Packet.DataType;
using Packet.Data;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPanel_ExamTowerData : iExamTower
	{
		/// <summary>
		/// All lookup state for the floor shown. The start fields mark the floor the character can
		/// attempt, while curExamTowerIndex and curExamTowerTableData move as the player browses.
		/// </summary>
		private struct sStageInfo
		{
			public int startZoneIndex;

			public int startStageIndex;

			public bool isAllStageClear;

			public List<ZoneInfo_ExamTowerData> listExamTowerTableData;

			public ZoneInfo_ExamTowerData curExamTowerTableData;

			public int curExamTowerIndex;

			public Dungeon_EnemyInfoData dungeon_EnemyInfoData;

			public Txt_Dungeon_EnemyInfoData txt_Dungeon_EnemyInfoData;

			public StageInfoData stageInfoData;

			public Txt_StageInfoData txt_StageInfoData;

			/// <summary>
			/// Resets to "nothing found" with -1 indices and null rows. It is called through the
			/// field, so it changes _stageInfo itself rather than a copy. listExamTowerTableData is
			/// kept and is replaced by UpdateExamTowerTableData.
			/// </summary>
			public void Clear()
			{
				this.startZoneIndex = -1;
				this.startStageIndex = -1;
				this.isAllStageClear = false;
				this.curExamTowerTableData = null;
				this.curExamTowerIndex = -1;
				this.dungeon_EnemyInfoData = null;
				this.txt_Dungeon_EnemyInfoData = null;
				this.stageInfoData = null;
				this.txt_StageInfoData = null;
			}
		}

		private UIPanel_ExamTowerData.sStageInfo _stageInfo = default(UIPanel_ExamTowerData.sStageInfo);

		/// <summary>
		/// Kept so Refresh can redraw on floor moves without the panel passing the view again.
		/// </summary>
		private UIPanel_ExamTower.sUIView _uiView = default(UIPanel_ExamTower.sUIView);

		/// <summary>
		/// Final enemy stats shown on screen and sent to the detail popup: [0] health, [1] attack,
		/// [2] defence.
		/// </summary>
		private int[] _arrChatStat = new int[3];

		/// <summary>
		/// Running sums of the stat bonuses from the enemy's equipped skills, in the same order as
		/// _arrChatStat; the skill loops add with +=, so these must be zeroed before each redraw.
		/// </summary>
		private float[] _arrCharStatSkill = new float[3];

		public void SetUp(UIPanel_ExamTower.sUIView uiView_)
		{
			this._uiView = uiView_;
			// Clearing first means a failed lookup leaves the indices at -1 instead of the
			// previous floor's values.
			this.ClearData();
			if (!this.UpdateData())
			{
				// On failure no widget is written, so the panel keeps its previous contents.
				return;
			}
			this.UpdateBackground(this._uiView.imgBackground);
			this.UpdateCharInfo(this._uiView.uiCharView);
			this.UpdateStageInfo(this._uiView.uiStageView);
			this.UpdateRewardInfo(this._uiView.uiRewardView);
			this.UpdateActiveBtn(this._uiView.uiBtnView);
		}

		public bool CheckPrevFloor()
		{
			// A previous floor exists when one step back is still at or above
			// Const.MIN_TOWER_INDEX.
			return this._stageInfo.curExamTowerIndex - 1 >= Const.MIN_TOWER_INDEX;
		}

		public bool CheckNextFloor()
		{
			// With 5 floors and index 4, 5 < 5 is false, so there is no next floor.
			return this._stageInfo.curExamTowerIndex + 1 < this._stageInfo.listExamTowerTableData.Count;
		}

		private void Refresh()
		{
			// Reloads the enemy and stage tables for the newly selected floor, then redraws
			// everything except the background. If either table is missing it returns before any
			// widget is redrawn.
			int floor_Stage_Index = this._stageInfo.curExamTowerTableData.Floor_Stage_Index;
			if (!this.UpdateDungeonEnemyTableData(floor_Stage_Index))
			{
				return;
			}
			if (!this.UpdateStageInfoTableData(floor_Stage_Index))
			{
				return;
			}
			// Without this reset the previous floor's skill bonuses would be added into the new
			// floor's totals.
			this.ClearCharStat();
			this.UpdateCharInfo(this._uiView.uiCharView);
			this.UpdateStageInfo(this._uiView.uiStageView);
			this.UpdateRewardInfo(this._uiView.uiRewardView);
			this.UpdateActiveBtn(this._uiView.uiBtnView);
		}

		private void ClearData()
		{
			this._stageInfo.Clear();
			this.ClearCharStat();
		}

		private void ClearCharStat()
		{
			for (int i = 0; i < this._arrChatStat.Length; i++)
			{
				this._arrChatStat[i] = 0;
			}
			for (int j = 0; j < this._arrCharStatSkill.Length; j++)
			{
				this._arrCharStatSkill[j] = 0f;
			}
		}

		private bool UpdateData()
		{
			// A short-circuit chain in which each step needs the previous step's results; the
			// tables are looked up by the start stage index, which is the floor shown first.
			return this.UpdateStageClearOpenData() && this.UpdateExamTowerTableData() && this.UpdateDungeonEnemyTableData(this._stageInfo.startStageIndex) && this.UpdateStageInfoTableData(this._stageInfo.startStageIndex);
		}

		private bool UpdateStageClearOpenData()
		{
			CharacterData characterData = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.CharacterDataList.Find((CharacterData data) => data.CharacterIndex == MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterIndex);
			if (characterData == null)
			{
				return false;
			}
			// The clear-open map has string keys, so the integer key is converted before the
			// lookup.
			string key = Convert.ToString(3);
			// Without a record for this key, the start indices stay at -1 from Clear and the
			// method still returns true; the floor lookup then runs with zone -1.
			if (characterData.StageClearOpenDataMap.DataMap.ContainsKey(key))
			{
				StageClearOpenData stageClearOpenData = characterData.StageClearOpenDataMap.DataMap[key];
				// Once everything is cleared, the start point becomes the last zone and stage
				// known to DataManager; otherwise it is the zone and stage the record marks as
				// open.
				if (this.IsAllStageClear(stageClearOpenData))
				{
					this._stageInfo.isAllStageClear = true;
					this._stageInfo.startZoneIndex = MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerZoneIndex;
					this._stageInfo.startStageIndex = MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerStageIndex;
				}
				else
				{
					this._stageInfo.isAllStageClear = false;
					this._stageInfo.startZoneIndex = stageClearOpenData.ClearOpenZoneIndex;
					this._stageInfo.startStageIndex = stageClearOpenData.ClearOpenStageIndex;
				}
			}
			return true;
		}

		private bool IsAllStageClear(StageClearOpenData stageClearOpenData_)
		{
			// True when both indices are 0, or when the zone has reached the maximum and the stage
			// is past it. For example, with max zone 4 and max stage 40, zone 4 with stage 41
			// counts as all clear, but zone 4 with stage 40 does not.
			return (stageClearOpenData_.ClearOpenZoneIndex == 0 && stageClearOpenData_.ClearOpenStageIndex == 0) || (stageClearOpenData_.ClearOpenZoneIndex >= MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerZoneIndex && stageClearOpenData_.ClearOpenStageIndex > MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerStageIndex);
		}

		private bool UpdateExamTowerTableData()
		{
			// Loads the floors of the start zone, then does a linear search for the floor whose
			// stage index equals the start stage. For example, stage indices {101, 102, 103} with
			// start 102 give curExamTowerIndex 1.
			this._stageInfo.listExamTowerTableData = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneInfo_ExamTowerData(this._stageInfo.startZoneIndex);
			if (this._stageInfo.listExamTowerTableData != null)
			{
				int i = 0;
				while (i < this._stageInfo.listExamTowerTableData.Count)
				{
					if (this._stageInfo.startStageIndex == this._stageInfo.listExamTowerTableData[i].Floor_Stage_Index)
					{
						this._stageInfo.curExamTowerIndex = i;
						this._stageInfo.curExamTowerTableData = this._stageInfo.listExamTowerTableData[i];
						break;
					}
					else
					{
						i++;
					}
				}
			}
			// Fails if the zone has no floor list or none of its floors matches the start stage.
			return this._stageInfo.listExamTowerTableData != null && this._stageInfo.curExamTowerTableData != null;
		}

		private bool UpdateDungeonEnemyTableData(int findStageIndex_)
		{
			this._stageInfo.dungeon_EnemyInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.Get_Dungeon_EnemyData(findStageIndex_);
			this._stageInfo.txt_Dungeon_EnemyInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_Dungeon_EnemyData(findStageIndex_);
			// Both the data row and its text row are needed; if either is missing, the floor
			// counts as not loaded.
			return this._stageInfo.dungeon_EnemyInfoData != null && this._stageInfo.txt_Dungeon_EnemyInfoData != null;
		}

		private bool UpdateStageInfoTableData(int findStageIndex_)
		{
			this._stageInfo.stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(findStageIndex_);
			this._stageInfo.txt_StageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(findStageIndex_);
			return this._stageInfo.stageInfoData != null && this._stageInfo.txt_StageInfoData != null;
		}

		private void UpdateBackground(Image imgBackground_)
		{
			imgBackground_.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_ExamTowerMainIcon(Const.PATH_BG_DUNGEON_EXAM_TOWER);
		}

		private void UpdateCharInfo(UIPanel_ExamTower.sUICharView uiCharView_)
		{
			this.UpdateCharEquipSkill(uiCharView_);
			this.UpdateCharStat(uiCharView_);
		}

		private void UpdateCharEquipSkill(UIPanel_ExamTower.sUICharView uiCharView_)
		{
			this.UpdateCharEquipActiveSkill(uiCharView_);
			this.UpdateCharEquipPassiveSkill(uiCharView_);
		}

		private void UpdateCharEquipActiveSkill(UIPanel_ExamTower.sUICharView uiCharView_)
		{
			// Each slot reads the matching entry of arrActiveSkill, so that array needs at least
			// as many entries as there are slots.
			for (int i = 0; i < uiCharView_.arrEquipActiveSkill.Length; i++)
			{
				cSkillData cSkillData = new cSkillData();
				cSkillData.Init();
				int num = this._stageInfo.dungeon_EnemyInfoData.arrActiveSkill[i];
				// An index at or below Const.SKILL_EMPTY_INDEX marks an empty slot, which is shown
				// locked and adds no stats.
				if (num <= Const.SKILL_EMPTY_INDEX)
				{
					cSkillData.SlotState = eSkillSlotState.Lock;
				}
				else
				{
					cSkillData.Setup(MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(num, 0));
					cSkillData.SlotState = eSkillSlotState.Equip;
					// A skill index with no table row is still shown as equipped but adds nothing
					// to the sums.
					if (cSkillData.SkillInfoData != null)
					{
						this._arrCharStatSkill[0] += MonoSingleton<DataManager, DontDestroyable>.inst.CalcHealthForSkill(cSkillData.SkillInfoData, cSkillData.TotalLevel);
						this._arrCharStatSkill[1] += MonoSingleton<DataManager, DontDestroyable>.inst.CalcAttackForSkill(cSkillData.SkillInfoData, cSkillData.TotalLevel);
						this._arrCharStatSkill[2] += MonoSingleton<DataManager, DontDestroyable>.inst.CalcDefenceForSkill(cSkillData.SkillInfoData, cSkillData.TotalLevel);
					}
				}
				uiCharView_.arrEquipActiveSkill[i].Setup(cSkillData);
				uiCharView_.arrEquipActiveSkill[i].ActiveSkillLevel(false);
			}
		}

		private void UpdateCharEquipPassiveSkill(UIPanel_ExamTower.sUICharView uiCharView_)
		{
			// Mirrors the active loop over arrPassiveSkill and adds into the same three sums.
			for (int i = 0; i < uiCharView_.arrEquipPassiveSkill.Length; i++)
			{
				cSkillData cSkillData = new cSkillData();
				cSkillData.Init();
				int num = this._stageInfo.dungeon_EnemyInfoData.arrPassiveSkill[i];
				if (num <= Const.SKILL_EMPTY_INDEX)
				{
					cSkillData.SlotState = eSkillSlotState.Lock;
				}
				else
				{
					cSkillData.Setup(MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(num, 0));
					cSkillData.SlotState = eSkillSlotState.Equip;
					if (cSkillData.SkillInfoData != null)
					{
						this._arrCharStatSkill[0] += MonoSingleton<DataManager, DontDestroyable>.inst.CalcHealthForSkill(cSkillData.SkillInfoData, cSkillData.TotalLevel);
						this._arrCharStatSkill[1] += MonoSingleton<DataManager, DontDestroyable>.inst.CalcAttackForSkill(cSkillData.SkillInfoData, cSkillData.TotalLevel);
						this._arrCharStatSkill[2] += MonoSingleton<DataManager, DontDestroyable>.inst.CalcDefenceForSkill(cSkillData.SkillInfoData, cSkillData.TotalLevel);
					}
				}
				uiCharView_.arrEquipPassiveSkill[i].Setup(cSkillData);
				uiCharView_.arrEquipPassiveSkill[i].ActiveSkillLevel(false);
			}
		}

		private void UpdateCharStat(UIPanel_ExamTower.sUICharView uiCharView_)
		{
			uiCharView_.txtLevel.text = this._stageInfo.txt_Dungeon_EnemyInfoData.Character_Level.ToString();
			uiCharView_.txtName.text = this._stageInfo.txt_Dungeon_EnemyInfoData.Character_Name;
			// The enemy's default costume adds its stats when its row exists; otherwise the
			// costume term is 0.
			CostumeInfoData costumeInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(this._stageInfo.dungeon_EnemyInfoData.Default_Costume);
			if (costumeInfoData != null)
			{
				// Each total combines the enemy row's base stat, the skill sum for that stat and
				// the costume stat; the zero arguments are passed as they are.
				this._arrChatStat[0] = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat(this._stageInfo.dungeon_EnemyInfoData.HealthPoint, this._arrCharStatSkill[0], 0f, 0f, (float)costumeInfoData.HealthPoint, 0f);
				this._arrChatStat[1] = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat(this._stageInfo.dungeon_EnemyInfoData.AttackPoint, this._arrCharStatSkill[1], 0f, 0f, (float)costumeInfoData.AttackPoint, 0f);
				this._arrChatStat[2] = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat(this._stageInfo.dungeon_EnemyInfoData.DefencePoint, this._arrCharStatSkill[2], 0f, 0f, (float)costumeInfoData.DefencePoint, 0f);
			}
			else
			{
				this._arrChatStat[0] = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat(this._stageInfo.dungeon_EnemyInfoData.HealthPoint, this._arrCharStatSkill[0], 0f, 0f, 0f, 0f);
				this._arrChatStat[1] = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat(this._stageInfo.dungeon_EnemyInfoData.AttackPoint, this._arrCharStatSkill[1], 0f, 0f, 0f, 0f);
				this._arrChatStat[2] = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat(this._stageInfo.dungeon_EnemyInfoData.DefencePoint, this._arrCharStatSkill[2], 0f, 0f, 0f, 0f);
			}
			uiCharView_.txtHealth.text = this._arrChatStat[0].ToString();
			uiCharView_.txtAttack.text = this._arrChatStat[1].ToString();
			uiCharView_.txtDefence.text = this._arrChatStat[2].ToString();
		}

		private void UpdateStageInfo(UIPanel_ExamTower.sUIStageView uiStageView_)
		{
			uiStageView_.txtName.text = this._stageInfo.txt_StageInfoData.Stage_Name;
			uiStageView_.txtDes.text = this._stageInfo.txt_StageInfoData.Stage_Des;
		}

		private void UpdateRewardInfo(UIPanel_ExamTower.sUIRewardView uiRewardView_)
		{
			// The reward is looked up by the shown floor's stage index, and only the first icon
			// and text are used. With no row, the previous reward stays on screen.
			Txt_StageRewardInfoData data = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_STAGE_REWARD_INFO.GetData(this._stageInfo.curExamTowerTableData.Floor_Stage_Index);
			if (data != null)
			{
				uiRewardView_.imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(data.RewardIcon[0]);
				uiRewardView_.txtName.text = data.RewardText[0];
			}
		}

		private void UpdateActiveBtn(UIPanel_ExamTower.sUIBtnView uiBtnView_)
		{
			// The start button shows only on the floor that can be attempted now. That means not
			// everything is cleared, and the shown floor's zone and stage both equal the start
			// point; browsing to any other floor hides it.
			if (!this._stageInfo.isAllStageClear && this._stageInfo.startZoneIndex == this._stageInfo.curExamTowerTableData.Zone_Index && this._stageInfo.startStageIndex == this._stageInfo.curExamTowerTableData.Floor_Stage_Index)
			{
				uiBtnView_.btnReady.Show();
			}
			else
			{
				uiBtnView_.btnReady.Hide();
			}
		}

		/// <summary>
		/// Steps back one floor. The old index and entry are saved so they can be restored if no
		/// entry results.
		/// </summary>
		private bool UpdatePrevFloorExamTowerTableData()
		{
			int curExamTowerIndex = this._stageInfo.curExamTowerIndex;
			ZoneInfo_ExamTowerData curExamTowerTableData = this._stageInfo.curExamTowerTableData;
			if (this._stageInfo.curExamTowerIndex > 0)
			{
				this._stageInfo.curExamTowerIndex--;
				if (this._stageInfo.curExamTowerIndex < this._stageInfo.listExamTowerTableData.Count)
				{
					this._stageInfo.curExamTowerTableData = this._stageInfo.listExamTowerTableData[this._stageInfo.curExamTowerIndex];
				}
			}
			// Restores the saved position when no entry is set, for example when no floor was
			// found at setup.
			if (this._stageInfo.curExamTowerTableData == null)
			{
				this._stageInfo.curExamTowerIndex = curExamTowerIndex;
				this._stageInfo.curExamTowerTableData = curExamTowerTableData;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Steps forward one floor; OnClick_BtnNextFloor checks CheckNextFloor first, so the new
		/// index from there lies inside the list.
		/// </summary>
		private bool UpdateNextFloorExamTowerTableData()
		{
			int curExamTowerIndex = this._stageInfo.curExamTowerIndex;
			ZoneInfo_ExamTowerData curExamTowerTableData = this._stageInfo.curExamTowerTableData;
			// An index of -1, meaning no floor was found, does not move.
			if (this._stageInfo.curExamTowerIndex >= 0)
			{
				this._stageInfo.curExamTowerIndex++;
				if (this._stageInfo.curExamTowerIndex < this._stageInfo.listExamTowerTableData.Count)
				{
					this._stageInfo.curExamTowerTableData = this._stageInfo.listExamTowerTableData[this._stageInfo.curExamTowerIndex];
				}
			}
			if (this._stageInfo.curExamTowerTableData == null)
			{
				this._stageInfo.curExamTowerIndex = curExamTowerIndex;
				this._stageInfo.curExamTowerTableData = curExamTowerTableData;
				return false;
			}
			return true;
		}

		public void OnClick_BtnHelpMain()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[]
			{
				5900,
				true
			});
		}

		public void OnClick_BtnDetailInfo()
		{
			// Needs the enemy row from a successful lookup. The popup gets the data and text rows
			// and the three totals in health, attack, defence order.
			if (this._stageInfo.dungeon_EnemyInfoData == null)
			{
				return;
			}
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterStatus, new object[]
			{
				this._stageInfo.dungeon_EnemyInfoData,
				this._stageInfo.txt_Dungeon_EnemyInfoData,
				this._arrChatStat[0],
				this._arrChatStat[1],
				this._arrChatStat[2]
			});
		}

		public void OnClick_BtnSkillRank()
		{
			// This button always asks for the active-skill ranking.
			if (this._stageInfo.stageInfoData == null || this._stageInfo.curExamTowerTableData == null)
			{
				return;
			}
			this.SendPkt_SkillUseRanking(DataType.eSkillUseType.Active);
		}

		public void OnClick_BtnPrevFloor()
		{
			// The guard and the move both run before Refresh; a failed move leaves the floor and
			// display unchanged.
			if (!this.CheckPrevFloor())
			{
				return;
			}
			if (!this.UpdatePrevFloorExamTowerTableData())
			{
				return;
			}
			this.Refresh();
		}

		public void OnClick_BtnNextFloor()
		{
			if (!this.CheckNextFloor())
			{
				return;
			}
			if (!this.UpdateNextFloorExamTowerTableData())
			{
				return;
			}
			this.Refresh();
		}

		public void OnClick_BtnStart()
		{
			// Start is ignored until a stage row has been loaded.
			if (this._stageInfo.stageInfoData == null)
			{
				return;
			}
			// The two loads are chained: ItemStorage starts only in the SkillStorage callback. The
			// stage start panel opens only after both, with the shown floor's stage row.
			MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, delegate
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, new object[]
					{
						this._stageInfo.stageInfoData
					});
				});
			});
		}

		private void SendPkt_SkillUseRanking(DataType.eSkillUseType skillUseType_)
		{
			// The request carries the account credentials, the shown floor's stage index, the
			// chosen skill type and the Const entry limit; the reply goes to
			// RecvPkt_SkillUseRanking.
			PKTSkillUseRanking pKTSkillUseRanking = new PKTSkillUseRanking();
			pKTSkillUseRanking.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTSkillUseRanking.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pKTSkillUseRanking.StageIndex = this._stageInfo.curExamTowerTableData.Floor_Stage_Index;
			pKTSkillUseRanking.SkillUseType = skillUseType_;
			pKTSkillUseRanking.LimitCount = Const.MAX_SKILL_USE_RANKING_COUNT;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTSkillUseRanking, new Action<Packet.Base.IPacket>(this.RecvPkt_SkillUseRanking));
		}

		private void RecvPkt_SkillUseRanking(Packet.Base.IPacket pkt_)
		{
			// The reply is cast straight to the result type. Any code other than SUCCEED shows a
			// one-button popup with that code; on success the rank panel opens with the floor's
			// stage index, read when the reply arrives, and the whole result.
			PKTSkillUseRankingResult pKTSkillUseRankingResult = (PKTSkillUseRankingResult)pkt_;
			PKTSkillUseRankingResult.eResultCode resultCode = pKTSkillUseRankingResult.ResultCode;
			if (resultCode != PKTSkillUseRankingResult.eResultCode.SUCCEED)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTSkillUseRankingResult.eResultCode>(pKTSkillUseRankingResult, pKTSkillUseRankingResult.ResultCode, null, null, null);
			}
			else
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.StageSkillRank, new object[]
				{
					this._stageInfo.curExamTowerTableData.Floor_Stage_Index,
					pKTSkillUseRankingResult
				});
			}
		}
	}
}
