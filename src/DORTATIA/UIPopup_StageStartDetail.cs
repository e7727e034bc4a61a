/*
 * Detail popup for one stage, chosen by a stage index. It shows the stage name and description, a
 * button label that depends on whether the stage is a guild race, and a grid of recommended skills
 * rebuilt from table data on each Init. Load first loads the skill slot entry asset that
 * SetRecommendSkill instantiates. Tapping a skill swaps the popup for the skill spec panel, and
 * the enter button reloads skill and item storage before opening the stage start panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_StageStartDetail : UIPopup
	{
		#region Variable
		private Transform _tmMaskSKill;
		private Transform _tmContent;
		private Text _txtTitle;
		private Text _txtAttack;
		private Text _btnReady_Text;
		private int _stageIndex;
		#endregion
		
		#region Behavior Event
		protected override void Awake()
		{
			base.Awake();
			
			// * 스킬
			_tmMaskSKill = Find("Panel_Popup/Group_Skill/Mask_Skill");
			// The skill mask stays hidden from Awake until Show reveals it.
			_tmMaskSKill.Hide();
			_tmContent = Find("Panel_Popup/Group_Skill/Mask_Skill/Grid");
			// * 정보
			_txtTitle = Find<Text>("Panel_Popup/Text_Title");
			_txtAttack = Find<Text>("Panel_Popup/Group_Info/Text_Body");
			// * 버튼
			_btnReady_Text = Find<Text>("Panel_Popup/Button_Enter/Text");
			// * 버튼
			Find<Button>("Panel_Popup/Button_Enter").AddEvent(OnClick_BtnReady);
			Find<Button>("Panel_Popup/Button_Close").AddEvent(OnClick_BtnClose);
		}
		#endregion
		
		#region Override
		public override IEnumerator Load(params object[] args_)
		{
			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_SkillSlot>());
		}
		
		public override void Init(params object[] args_)
		{
			base.Init(args_);
			
			// When args_ is empty, or its first entry is not an int (for example null or a
			// string), the previous _stageIndex is kept.
			if(args_.IsNullOrEmpty() == false)
				_stageIndex = args_[0] as int? ?? _stageIndex;
			
			SetUp();
		}
		
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
			_tmMaskSKill.Show();
		}
		#endregion
		
		#region SetUp
		private void SetUp()
		{
			SetText();
			SetRecommendSkill();
		}
		
		private void SetText()
		{
			Txt_StageInfoData data = TableManager.inst.GetTxt_StageInfoData(_stageIndex);
			if(data != null) {
				_txtTitle.text = data.Stage_Name;
				_txtAttack.text = data.Stage_Des;
			}
			// If either table lacks the index, the matching texts keep whatever they showed
			// before.
			StageInfoData stageInfoData = TableManager.inst.GetStageInfoData(_stageIndex);
			if(stageInfoData != null) {
				if(stageInfoData.Stage_Type == STAGE_TYPE.GuildRace) {
					_btnReady_Text.text = TableManager.inst.GetTxtMessage(12069);
				}
				else {
					_btnReady_Text.text = TableManager.inst.GetTxtMessage(20179);
				}
			}
		}
		
		private void SetRecommendSkill()
		{
			Stage_RecommendSkillInfoData data = TableManager.inst.GetStage_RecommendSkillInfoData(_stageIndex);
			// Old slots are cleared first, so a stage without recommend data shows none.
			_tmContent.DestroyChildren();
			if(data != null) {
				for(int i = 0; i < data.Skill_Index.Length; i ++) {
					SkillInfoData skillInfoData = TableManager.inst.GetSkillInfoData(data.Skill_Index[i], 0);
					// Indexes missing from the skill table are skipped, so the grid can hold fewer
					// slots than Skill_Index has entries.
					if(skillInfoData != null) {
						UIEntry_SkillSlot entry = AssetManager.inst.InstantEntry<UIEntry_SkillSlot>();
						entry.transform.SetParent(_tmContent);
						entry.transform.ResetRotation();
						entry.transform.ResetScale();

						cSkillData skillData = new cSkillData();
						// Recommended skills are shown at a fixed level of 30, set before Setup is
						// called with the table data.
						skillData.Level = 30;
						skillData.Setup(skillInfoData);
						entry.Setup(skillData);
						entry.SetButtonEvent(() => {
							entry.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
						});
						entry.BtnSkill.AddEvent(() => OnClick_SkillSlot(entry));
					}
				}
			}
		}
		#endregion
		
		#region Event
		private void OnClick_SkillSlot(UIEntry_SkillSlot entrySkillSlot_)
		{
			UIManager.inst.CanvasLobby.ClosePopup();
			// CurPopupType is written after ClosePopup, so whatever ClosePopup does to it is
			// overwritten with StageStartDetail before the skill spec panel opens with the tapped
			// slot's data.
			UIManager.inst.CanvasLobby.CurPopupType = eUIPopupType.StageStartDetail;
			UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, entrySkillSlot_.SkillData, false);
		}
		
		private void OnClick_BtnClose()
		{
			Close();
		}
		
		/// <summary>
		/// * 출정에서 상세로 들어온 경우
		/// </summary>
		private void OnClick_BtnReady()
		{
			UIManager.inst.CanvasLobby.ClosePopup();

			// * 예외처리 - 길드 레이드(데이터 다운받아도 의미가 없음)
			StageInfoData stageInfoData = TableManager.inst.GetStageInfoData(_stageIndex);
			// Guild race stages stop here, after the popup has already closed, with no data load.
			if(stageInfoData != null) {
				if(stageInfoData.Stage_Type == STAGE_TYPE.GuildRace) {
					return;
				}
			}
			
			// * 무조건 데이터 받아서 체크
			DataManager.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, () => {
				DataManager.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, () => {
					// * 출정 팝업 띄우고 들어가기
					if(stageInfoData != null) {
						// * 수집형 던전은 ServerNumber 넘겨줘야함
						if(UIManager.inst.CanvasLobby.CurPanelType == eUIPanelType.CollectingDungeon) {
							// When the current panel is the collecting dungeon,
							// DataManager.inst.ServerCommandSN is passed as an extra argument.
							UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, stageInfoData, DataManager.inst.ServerCommandSN);
						}
						else {
							UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, stageInfoData);
						}
					}
				});
			});
		}
		#endregion
	}
}
