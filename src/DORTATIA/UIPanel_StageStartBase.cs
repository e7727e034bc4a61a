/*
 * Base for stage-entry panels that takes the player from a cost confirmation to the battle scene.
 * OpenPopup_StageStartCheck shows the check popup. Its default confirm action charges cash and
 * calls ProcessEntrance_StageEquip, which warns when no skill or no item is equipped; guild
 * match-up stages skip this warning. ProcessEntrance_Stage then runs CheckEntrance_Stage against
 * storage, gold, contribution, mail and crystal limits, may ask again, and hands over to
 * ProcessBattleStart. Derived panels must set the shared _curStageInfoData first and override
 * DoProcessBattleStart, and ProcessBattleEnter is the helper that finally loads the Battle scene.
 */
using System;
using System.Collections;

namespace DORTATIA
{
	/****** UIPanel ******/
	/// <summary>
	/// * 선택 UI 전용 PanelBase
	/// </summary>
	public abstract class UIPanel_StageStartBase : UIPanel
	{
		#region Curs
		/// <summary>
		/// * 현재 StageInfo
		/// </summary>
		protected StageInfoData _curStageInfoData;
		/// <summary>
		/// * 현재 StageInfo (텍스트)
		/// </summary>
		protected Txt_StageInfoData _curTxtStageInfoData;

		/// <summary>
		/// True as soon as any active or passive skill slot holds a StorageSlotId above -1, since
		/// -1 or less counts as empty. False is returned only after both arrays are scanned.
		/// </summary>
		private bool IsEquipSkill {
			get {
				for (int i = 0; i < DataManager.inst.CurSkillSlotData_Active.Length; i++) {
					int temp = DataManager.inst.CurSkillSlotData_Active [i].StorageSlotId;
					if (temp > -1)
						return true;
				}
				for (int i = 0; i < DataManager.inst.CurSkillSlotData_Passive.Length; i++) {
					int temp = DataManager.inst.CurSkillSlotData_Passive [i].StorageSlotId;
					if (temp > -1)
						return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// Same rule for the item slot dictionary: any value with StorageSlotId above -1 makes it
		/// true, and an empty dictionary gives false.
		/// </summary>
		private bool IsEquipItem {
			get {
				foreach (var cur in DataManager.inst.CurItemSlotData) {
					if (cur.Value.StorageSlotId > -1)
						return true;
				}
				return false;
			}
		}
		#endregion

		#region Func
		/// <summary>
		/// * 준비 팝업 열기
		/// </summary>
		/// <param name="stageInfoData_"></param>
		protected void OpenPopup_StageStartCheck(StageInfoData stageInfoData_, string title_, string message_, Action actEnter_ = null) {
			// When actEnter_ is null, a default confirm action is built. It reads the price from
			// stageInfoData_, but the steps it then calls read _curStageInfoData, so a derived
			// panel must already have set that field to the same stage.
			UIManager.inst.OpenPopup(eUIPopupType.StageStartCheck, stageInfoData_, title_, message_,
             			                                             actEnter_ != null ? actEnter_ : new Action(() => {
				// * 가격 구하기 && 캐쉬 체크
				int tempPrice = stageInfoData_.RePlay_Price;
				if(stageInfoData_.Stage_Type == STAGE_TYPE.GuildRace) {
					// Guild race stages charge the event-discounted price instead of RePlay_Price.
					// UIPopup_StageStartCheck.SetMoney computes it the same way, so the shown and
					// charged amounts agree.
					tempPrice = DataManager.inst.GetEventDiscountCost(Packet.Define.eRealTimeEventType.CostChange_GuildRaceCashDiscount, stageInfoData_.RePlay_Price);
				}
				// CheckMoney gets a callback that closes the popup. Entry goes on only when it
				// returns true; otherwise the lobby music is restarted.
				if(UIManager.inst.CheckMoney(eMoneyType.Cash, tempPrice, () => UIManager.inst.ClosePopup())) {
					// The waiting popup is opened only when IsWaitingPopup is false; the same
					// guard is repeated before each later entry step.
					if(UIManager.inst.IsWaitingPopup == false) {
						UIManager.inst.CanvasLobby.ShowWaitingPopup(false);
					}
					ProcessEntrance_StageEquip();
				}
				else {
					SoundManager.inst.StartBGM(Const.PATH_SND_BGM_LOBBY);
				}
			}));
		}
		
		/// <summary>
		/// * 선택 체크
		/// </summary>
		protected void ProcessEntrance_StageEquip() {
			// * 길드 매치업 도 바로 입장
			if(_curStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays || 
			   _curStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekend) {
				ProcessEntrance_Stage();
			}
			else {
				string msg = string.Empty;
				
				bool isEquipSkill = IsEquipSkill;
				bool isEquipItem = IsEquipItem;
				// Message choice: neither equipped picks 20737, skills missing picks 20735, and
				// items missing picks 20736. With both equipped, msg stays empty and the warning
				// is skipped.
				if(isEquipSkill == false && isEquipItem == false)
					msg = TableManager.inst.GetTxtMessage(20737);
				else if(isEquipSkill == false)
					msg = TableManager.inst.GetTxtMessage(20735);
				else if(isEquipItem == false)
					msg = TableManager.inst.GetTxtMessage(20736);
				if(isEquipSkill == false || isEquipItem == false) {
					// The warning text is followed by a newline and message 20739. The first
					// callback turns off auto adventure and restores lobby music; the second shows
					// the waiting popup and continues to the limit check.
					UIManager.inst.ShowPopup_TwoButton(
						msg + "\n" + TableManager.inst.GetTxtMessage(20739), null, null,
						() => {
						// * 자동전투 끄기
						DataManager.inst.AutoAdventureData.SetUp(false);
						SoundManager.inst.StartBGM(Const.PATH_SND_BGM_LOBBY);
					},
						null, () => {
						// * 대기 팝업 열기
						if(UIManager.inst.IsWaitingPopup == false) {
							UIManager.inst.CanvasLobby.ShowWaitingPopup(false);
						}
						ProcessEntrance_Stage();
					});
				}
				else {
					ProcessEntrance_Stage();
				}
			}
		}
		
		/// <summary>
		/// * 입장 체크
		/// </summary>
		private void ProcessEntrance_Stage() {
			string msg = string.Empty;
			// msg is filled only when a limit is hit; on success the battle starts at once, with
			// no further popup.
			if(CheckEntrance_Stage(ref msg)) {
				ProcessBattleStart(_curStageInfoData.Stage_Type);
			}
			else {
				// Even with limits hit, the player may go on. The second callback starts the
				// battle anyway, and the first cancels auto adventure.
				UIManager.inst.ShowPopup_TwoButton(msg + " " + TableManager.inst.GetTxtMessage(20987), null, null, 
           	                                  () => {
					// * 자동전투 끄기
					DataManager.inst.AutoAdventureData.SetUp(false);
					SoundManager.inst.StartBGM(Const.PATH_SND_BGM_LOBBY);
				}, null, () => {
					// * 대기 팝업 열기
					if(UIManager.inst.IsWaitingPopup == false) {
						UIManager.inst.CanvasLobby.ShowWaitingPopup(false);
					}
					ProcessBattleStart(_curStageInfoData.Stage_Type);
				});
			}
		}
		
		/// <summary>
		/// * 입장 체크
		/// </summary>
		/// <returns></returns>
		private bool CheckEntrance_Stage(ref string msg_) {
			// Each block below applies to its own set of stage types and appends one message plus
			// a comma, so several hit limits combine into one text.
			bool isLimit = false;
			// * 가방 슬롯 체크
			switch(_curStageInfoData.Stage_Type) {
			case STAGE_TYPE.Adventure:
			case STAGE_TYPE.StoryDungeon:
			case STAGE_TYPE.TabooTower:
            case STAGE_TYPE.CollectingDungeon:
            case STAGE_TYPE.ExamTower:
            case STAGE_TYPE.OrdealTower:
            case STAGE_TYPE.HonorTower:
				int curSkillCount = DataManager.inst.CurSkillStorageCount;
				int maxSkillCount = DataManager.inst.MaxSkillStorageCount;
				if(curSkillCount >= maxSkillCount) {
					isLimit = true;
					// This first block assigns rather than appends, so msg_ starts fresh here
					// whatever the caller passed in.
					msg_ = TableManager.inst.GetTxtMessage(20988) + ",";
				}
				break;
			}
			
			// * 스크롤 슬롯 체크
			switch(_curStageInfoData.Stage_Type) {
			case STAGE_TYPE.Adventure:
			case STAGE_TYPE.StoryDungeon:
            case STAGE_TYPE.TabooTower:
            case STAGE_TYPE.CollectingDungeon:
            case STAGE_TYPE.ExamTower:
            case STAGE_TYPE.OrdealTower:
            case STAGE_TYPE.HonorTower:
				int curItemCount = DataManager.inst.CurItemStorageCount;
				int maxItemCount = DataManager.inst.MaxItemStorageCount;
				if(curItemCount >= maxItemCount) {
					isLimit = true;
					msg_ += " " + TableManager.inst.GetTxtMessage(20989) + ",";
				}
				break;
			}
			
			// * 보유골드 체크
			switch(_curStageInfoData.Stage_Type) {
			case STAGE_TYPE.Adventure:
			case STAGE_TYPE.StoryDungeon:
			case STAGE_TYPE.TabooTower:
            case STAGE_TYPE.CollectingDungeon:
            case STAGE_TYPE.ExamTower:
            case STAGE_TYPE.OrdealTower:
            case STAGE_TYPE.HonorTower:
				long curGold = DataManager.inst.CurGold;
				// Gold of 100000000 or more blocks entry for these stage types. Guild contribution
				// and crystal below use the same threshold.
				if(curGold >= 100000000) {
					isLimit = true;
					msg_ += " " + TableManager.inst.GetTxtMessage(20990) + ",";
				}
				break;
			}
			
			// * 길드 기여 포인트
			switch(_curStageInfoData.Stage_Type) {
			case STAGE_TYPE.GuildRace:
			case STAGE_TYPE.GuildMatchUpWeekdays:
			case STAGE_TYPE.GuildMatchUpWeekend:
				long curContribution = DataManager.inst.CurGuildContributePoint;
				if(curContribution >= 100000000) {
					isLimit = true;
					msg_ += " " + TableManager.inst.GetTxtMessage(20992) + ",";
				}
				break;
			}
			
			// * 우편함 체크
			switch(_curStageInfoData.Stage_Type) {
			case STAGE_TYPE.Adventure:
			case STAGE_TYPE.StoryDungeon:
				int totalMailCount = DataManager.inst.TotalMailCount;
				// The mail limit is 300 minus Const.CHECK_STAGE_ENTRACNE_MAIL_COUNT and applies
				// only to Adventure and StoryDungeon.
				int maxMailCount = 300 - Const.CHECK_STAGE_ENTRACNE_MAIL_COUNT;
				if(totalMailCount >= maxMailCount) {
					isLimit = true;
					msg_ += " " + TableManager.inst.GetTxtMessage(20993) + ",";
				}
				break;
			}

			switch(_curStageInfoData.Stage_Type) {
			case STAGE_TYPE.TabooTower:
            case STAGE_TYPE.ExamTower:
            case STAGE_TYPE.OrdealTower:
            case STAGE_TYPE.HonorTower:
                // * 재화 크리스탈   
                    int curCrystal = DataManager.inst.CurCash;
                    if (curCrystal >= 100000000) {
                        isLimit = true;
                        // This is the only message appended without a trailing comma.
                        msg_ += " " + TableManager.inst.GetTxtMessage(21000);
                    }
                    break;
			}
			if(isLimit) {
				// Worked case: an Adventure stage with full skill and item storage builds message
				// 20988 + "," + " " + message 20989 + ",". The final comma is cut here before the
				// caller appends message 20987.
				if(msg_.Length > 0) {
					string last = msg_.Substring(msg_.Length-1);
					if(last == ",") 
						msg_ = msg_.Substring(0, msg_.Length-1);
				}
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// * 전투입장
		/// </summary>
		/// <param name="type_"></param>
		/// <param name="isOverPlay_"></param>
		private void ProcessBattleStart(STAGE_TYPE type_, bool isOverPlay_ = false)
		{
			// Runs the overridable coroutine on this panel. The base version ends at once, so
			// without an override nothing follows once the checks pass.
			StartCoroutine(DoProcessBattleStart(type_));
		}
		
		/// <summary>
		/// * 전투입장
		/// </summary>
		/// <returns></returns>
		/// <param name="type_"></param>
		/// <param name="isOverPlay_"></param>
		protected virtual IEnumerator DoProcessBattleStart(STAGE_TYPE type_, bool isOverPlay_ = false)
		{
			yield break;
		}
		
		/// <summary>
		/// * 전투입장
		/// </summary>
		/// <returns></returns>
		protected IEnumerator ProcessBattleEnter()
		{
			// Shows the waiting popup and waits one frame with yield return null, then loads the
			// Battle scene with _curStageInfoData, which must be set by then.
			UIManager.inst.ShowPopup_Waiting(false);
			yield return null;
			SceneManager.inst.LoadScene(eSceneType.Battle, _curStageInfoData);
		}
		#endregion
	}
}
