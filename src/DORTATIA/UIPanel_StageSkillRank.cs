/*
 * Shows a stage detail popup with stage text, recommended skill cards and a skill-use ranking that
 * splits into fixed top slots plus a recycled scroll list for the lower ranks. Awake caches
 * widgets by hierarchy path and wires the tabs; Load and Init both read a stage index and a
 * ranking packet from their arguments. The ranking lives in _pktSkillUseRankingResult, which the
 * top slots and the scroll callback both read. Choosing the active or passive tab sends a new
 * ranking request, and a successful reply replaces that shared result and redraws both parts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Packet;
using DataType = Packet.DataType;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
	public class UIPanel_StageSkillRank : UIPanel
	{
		/// <summary>
		/// Body text of the stage-info tab, filled from Stage_Des.
		/// </summary>
		private Text _txtStageInfo; // 스테이지 설명

		/// <summary>
		/// Parent of the recommended skill cards; it is emptied and refilled on each setup.
		/// </summary>
		private Transform _tmRecommendSkillRoot; // 추천스킬 : 부모

		private Text _txtStageDifficulty; // 난이도
		private Text _txtStageName; // 이름
		private Text _txtStageDesc;

		/// <summary>
		/// One element per top slot; element i always shows rank i+1, and the scroll list continues
		/// from the rank after the last slot.
		/// </summary>
		private sTopSkillUseRanking[] _arrTopSkillUseRanking;

		private ReuseScroll _reuseScroll; // 스크롤 뷰

		private Toggle _tglStageInfo;
		private Toggle _tglActiveSkill;
		private Toggle _tglPassiveSkill;

		private Animation _animSkillRank; // 스킬 랭킹 애니

		private StageInfoData _curStageInfoData;
		private Txt_StageInfoData _curStageTxtInfoData;
		/// <summary>
		/// Latest ranking reply, read by the top slots and lazily by the scroll cell callback, so
		/// it must be replaced before the scroll is reapplied.
		/// </summary>
		private PKTSkillUseRankingResult _pktSkillUseRankingResult;

		//////////////////////////////////////////////////////////////////////////
		protected override void Awake ()
		{
			base.Awake ();

			_txtStageInfo = Find<Text>("Panel_Popup/Panel_Info/Group_Info/Text_Body");

			_tmRecommendSkillRoot = Find ("Panel_Popup/Panel_Info/Group_Skill/Mask_Skill/Grid");

			_txtStageDifficulty = Find<Text>("Panel_Popup/Group_TitleText/Text_Stage");
			_txtStageName = Find<Text>("Panel_Popup/Group_TitleText/Text_StageName");
			_txtStageDesc = Find<Text>("Panel_Popup/Group_TitleText/Text_Notice");

			_tglStageInfo = Find<Toggle> ("Panel_Popup/ToggleGroup_Position/Toggle_Notice");
			_tglStageInfo.AddEvent (OnValueChanged_TglStageInfo);
			_tglActiveSkill = Find<Toggle> ("Panel_Popup/ToggleGroup_Position/Toggle_Active");
			_tglActiveSkill.AddEvent (OnValueChanged_TglActiveSkill);
			_tglPassiveSkill = Find<Toggle> ("Panel_Popup/ToggleGroup_Position/Toggle_Passive");
			_tglPassiveSkill.AddEvent (OnValueChanged_TglPassiveSkill);

			_animSkillRank = Find<Animation>("Panel_Popup/Panel_SkillRank");
			// Starts true; RecvPkt_SkillUseRanking clears it after a successful reply and Hide
			// sets it back.
			_animSkillRank.playAutomatically = true;

			// Fields are assigned through the array index, so each struct element is written in
			// place. Slot names use two digits, so i = 0 looks up "Slot_01".
			_arrTopSkillUseRanking = new sTopSkillUseRanking[Const.TOP_SKILL_USE_RANKING_COUNT];
			for(int i = 0; i < _arrTopSkillUseRanking.Length; i++)
			{
				_arrTopSkillUseRanking[i].Rank = Find<Text>("Panel_Popup/Panel_SkillRank/Group_SkillCard_Rank/Group_Slot/Slot_" + (i+1).ToString("00") + "/Text_Rank");
				_arrTopSkillUseRanking[i].SkillEntity = Find<UIEntry_SkillEntity>("Panel_Popup/Panel_SkillRank/Group_SkillCard_Rank/Group_Slot/Slot_" + (i+1).ToString("00") + "/UI_Entry_SkillEntity");
				_arrTopSkillUseRanking[i].UsePercent = Find<Text>("Panel_Popup/Panel_SkillRank/Group_SkillCard_Rank/Text_Slot_" + (i+1).ToString("00"));
			}

			_reuseScroll = Find <ReuseScroll>("Panel_Popup/Panel_SkillRank/Group_List/Mask");

			// Close
			Find<Button> ("Panel_Popup/Button_Close").AddEvent (OnClick_BtnClose);
		}

		//////////////////////////////////////////////////////////////////////////
		public override IEnumerator Load (params object[] args_)
		{
			// Expected arguments are the stage index as an int at [0] and the ranking reply at
			// [1]; with none given the previous stage and ranking are kept.
			if(!args_.IsNullOrEmpty())
			{
				int curStageIndex = (int)args_[0];
				_curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData (curStageIndex);
				_curStageTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData (curStageIndex);
				_pktSkillUseRankingResult = (PKTSkillUseRankingResult)args_[1];
			}

			UIEntry_StageSkillRank prfb = null;
			// The prefab must be loaded before Setup, which takes its gameObject.
			yield return StartCoroutine (AssetManager.inst.LoadEntryAsync<UIEntry_StageSkillRank> (asset_ => prfb = asset_));
			// The cell callback maps a scroll row to a ranking index by skipping the top slots:
			// with three top slots, row 0 reads list item 3 and shows rank 4. Rows past the end of
			// the list get null data but still show their rank number.
			_reuseScroll.Setup (prfb.gameObject, 0, null, (RectTransform rtmEntry_, int entryIndex_) =>
			{
				var entry = rtmEntry_.GetComponent<UIEntry_StageSkillRank>();

				var lstSkillUseRankingCursor = entryIndex_ + Const.TOP_SKILL_USE_RANKING_COUNT;
				if(lstSkillUseRankingCursor < _pktSkillUseRankingResult.UseSkillCountDataList.Count)
				{
					entry.Setup(lstSkillUseRankingCursor + 1, _pktSkillUseRankingResult.UseSkillCountDataList[lstSkillUseRankingCursor], _pktSkillUseRankingResult.MaxCount);
				}
				else
				{
					entry.Setup(lstSkillUseRankingCursor + 1, null, _pktSkillUseRankingResult.MaxCount);
				}

				return true;
			});

			// Loads the skill card entry that SetupRecommendSkill instantiates; the loaded asset
			// is not kept here.
			yield return StartCoroutine (AssetManager.inst.LoadEntryAsync<UIEntry_SkillEntity>());
		}

		//////////////////////////////////////////////////////////////////////////
		public override void Init (params object[] args_)
		{
			base.Init (args_);

			// Same argument parsing as Load, so either call can supply the stage and ranking.
			if(!args_.IsNullOrEmpty())
			{
				int curStageIndex = (int)args_[0];
				_curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData (curStageIndex);
				_curStageTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData (curStageIndex);
				_pktSkillUseRankingResult = (PKTSkillUseRankingResult)args_[1];
			}

			// Stage types not listed here leave the widgets as they were.
			switch(_curStageInfoData.Stage_Type)
			{
			case STAGE_TYPE.StoryDungeon:
			case STAGE_TYPE.CollectingDungeon:
				{
					_tglStageInfo.Show ();
					_tglStageInfo.isOn = true;

					// Prefixes the name with the difficulty in brackets, e.g. "[Hard] ".
					_txtStageDifficulty.text = "[" + MonoSingleton<DataManager, DontDestroyable>.inst.GetDifficultyString (_curStageInfoData.Stage_Difficult) + "] ";
					_txtStageName.text = _curStageTxtInfoData.Stage_Name;
					_txtStageDesc.Hide ();

					_txtStageInfo.text = _curStageTxtInfoData.Stage_Des;

					SetupRecommendSkill ();

					// These stage types show no ranking, so every slot gets the empty look; a max
					// of zero is harmless because the empty branch does no division.
					for(int i = 0; i < _arrTopSkillUseRanking.Length; i++)
					{
						SetupTopSkillUseRanking(ref _arrTopSkillUseRanking[i], i + 1, null, 0);
					}

					break;
				}
			case STAGE_TYPE.GuildRace:
				{
					_tglStageInfo.Show ();
					_tglStageInfo.isOn = true;

					// Guild race stages carry no difficulty prefix.
					_txtStageDifficulty.text = string.Empty;
					_txtStageName.text = _curStageTxtInfoData.Stage_Name;
					_txtStageDesc.Hide ();

					_txtStageInfo.text = _curStageTxtInfoData.Stage_Des;

					SetupRecommendSkill ();

					for(int i = 0; i < _arrTopSkillUseRanking.Length; i++)
					{
						SetupTopSkillUseRanking(ref _arrTopSkillUseRanking[i], i + 1, null, 0);
					}

					break;
				}
			case STAGE_TYPE.TabooTower:
			case STAGE_TYPE.ExamTower:
			case STAGE_TYPE.OrdealTower:
				{
					// Tower stages have no info tab; they open on the active-skill tab and use the
					// title name instead of Stage_Name.
					_tglActiveSkill.isOn = true;

					_tglStageInfo.Hide ();

					_txtStageDifficulty.text = string.Empty;
					_txtStageName.text = _curStageTxtInfoData.Stage_TitleName;

					_txtStageDesc.Show ();

					for(int i = 0; i < _arrTopSkillUseRanking.Length; i++)
					{
						// When the reply holds fewer entries than there are slots, the remaining
						// slots are drawn empty.
						if(i < _pktSkillUseRankingResult.UseSkillCountDataList.Count)
						{
							SetupTopSkillUseRanking(ref _arrTopSkillUseRanking[i], i + 1, _pktSkillUseRankingResult.UseSkillCountDataList[i], _pktSkillUseRankingResult.MaxCount);
						}
						else
						{
							SetupTopSkillUseRanking(ref _arrTopSkillUseRanking[i], i + 1, null, 0);
						}
					}

					// Row count matches the LimitCount sent in the request minus the top slots;
					// rows the reply does not cover render empty.
					_reuseScroll.Apply(Const.MAX_SKILL_USE_RANKING_COUNT - Const.TOP_SKILL_USE_RANKING_COUNT);

					_animSkillRank.Play ();

					break;
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////
		public override void Show ()
		{
			base.Show ();

			SetSizeDeltaToOne();
		}

		//////////////////////////////////////////////////////////////////////////
		public override void Hide ()
		{
			// Restores auto-play so the next opening animates the ranking panel again.
			_animSkillRank.playAutomatically = true;

			base.Hide ();
		}

		//////////////////////////////////////////////////////////////////////////
		private void SetupRecommendSkill()
		{
			// Looked up by stage index; a null result means the stage has no recommendations.
			var stageRecommendSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStage_RecommendSkillInfoData (_curStageInfoData.Stage_Index);
			// Old recommended cards are removed first so that reopening the panel does not
			// stack duplicates, and a stage without recommend data shows none.
			_tmRecommendSkillRoot.DestroyChildren ();
			if(stageRecommendSkillInfoData != null)
			{
				for(int i = 0; i < stageRecommendSkillInfoData.Skill_Index.Length; i++)
				{
					// Skill indices that have no table entry are skipped without a card.
					var skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData (stageRecommendSkillInfoData.Skill_Index[i], 0);
					if(skillInfoData != null)
					{
						var entrySkillEntity = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_SkillEntity>();
						entrySkillEntity.transform.SetParent(_tmRecommendSkillRoot);
						entrySkillEntity.transform.ResetRotation();
						entrySkillEntity.transform.ResetScale();

						cSkillData skillData = new cSkillData();
						// Recommended cards are built at a fixed level of 30, set before Setup
						// reads the table data.
						skillData.Level = 30;
						skillData.Setup(skillInfoData);

						entrySkillEntity.Setup(skillData, null);
						entrySkillEntity.SetLevel(false);
						// One handler plays the click sound and the other opens the SkillSpec
						// panel with this card's skill data.
						entrySkillEntity.SetButtonEvent(()=>
						{
							entrySkillEntity.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
						});
						entrySkillEntity.BtnSkill.AddEvent(()=>
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.SkillSpec, entrySkillEntity.SkillData, false);
						});
					}
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////
		private void SetupTopSkillUseRanking(ref sTopSkillUseRanking topSkillUseRanking_, int rank_, UseSkillCountData rawUseSkillCountData_, int max_)
		{
			topSkillUseRanking_.Rank.text = rank_.ToString();

			// Null data gives the empty look: hidden weapon, stars and name, a disabled button, a
			// greyed picture and a cover frame.
			if(rawUseSkillCountData_ != null)
			{
				topSkillUseRanking_.SkillEntity.ImgWeapon.enabled = true;
				topSkillUseRanking_.SkillEntity.ImgStar[0].transform.parent.gameObject.Show();
				topSkillUseRanking_.SkillEntity.TxtName.Show();

				var skillData = new cSkillData();

				var skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(rawUseSkillCountData_.SkillIndex, 0);
				skillData.Setup(skillInfoData);
				topSkillUseRanking_.SkillEntity.Setup(skillData, null);

				var btn = topSkillUseRanking_.SkillEntity.BtnSkill;
				// The sound handler plays the button's own click sound; the AddEvent below opens
				// SkillSpec with the skillData built in this call.
				topSkillUseRanking_.SkillEntity.SetButtonEvent(()=>
				{
					btn.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
				});
				topSkillUseRanking_.SkillEntity.BtnSkill.AddEvent(()=>
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.SkillSpec, skillData, false);
				});
				topSkillUseRanking_.SkillEntity.EnableButton();

				topSkillUseRanking_.SkillEntity.ImgPicture.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_SkillIcon(skillData));
				topSkillUseRanking_.SkillEntity.ImgPicture.SetColor(255, 255, 255, 255);

				topSkillUseRanking_.SkillEntity.ImgFrame.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_SkillEntityFrame(skillData));

				// Share of the top count with one decimal: UseCount 30 and max 80 give 30 / 80 *
				// 100 = 37.5, shown as "37.5%".
				topSkillUseRanking_.UsePercent.text = ((float)rawUseSkillCountData_.UseCount / (float)max_ * 100.0f).ToString("F1") + "%";
			}
			else
			{
				topSkillUseRanking_.SkillEntity.ImgWeapon.enabled = false;
				topSkillUseRanking_.SkillEntity.ImgStar[0].transform.parent.gameObject.Hide();
				topSkillUseRanking_.SkillEntity.TxtName.Hide();

				topSkillUseRanking_.SkillEntity.DisableButton();
				topSkillUseRanking_.SkillEntity.ImgPicture.SetSource(new sImageData(MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Empty", eUIAtlasType.Frame_Common), null));
				// Colour 40, 40, 40 darkens the empty-frame sprite so the slot reads as vacant.
				topSkillUseRanking_.SkillEntity.ImgPicture.SetColor(40, 40, 40, 255);

				topSkillUseRanking_.SkillEntity.ImgFrame.SetSource(new sImageData(MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Card_Cover_01s", eUIAtlasType.Frame_Cover), MonoSingleton<AssetManager, DontDestroyable>.inst.FindAtlasMaterial(eUIAtlasType.Frame_Cover)));

				// Empty slots always show "0%".
				topSkillUseRanking_.UsePercent.text = "0%";
			}
		}

		//////////////////////////////////////////////////////////////////////////
		public void OnClick_BtnClose()
		{
			// Closing goes back through the current canvas's panel history instead of hiding this
			// panel directly.
			MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.BackwardPanel ();
		}

		//////////////////////////////////////////////////////////////////////////
		public void OnValueChanged_TglStageInfo(bool isOn_)
		{
			// Toggles in a group report both on and off changes; only the newly selected tab acts.
			if(isOn_ == false)
				return;

			_txtStageDesc.Hide ();
		}

		//////////////////////////////////////////////////////////////////////////
		public void OnValueChanged_TglActiveSkill(bool isOn_)
		{
			if(isOn_ == false)
				return;

			// Requests the active-skill ranking and shows the notice text that the info tab hides.
			SendPkt_SkillUseRanking (DataType.eSkillUseType.Active);

			_txtStageDesc.Show ();
		}

		//////////////////////////////////////////////////////////////////////////
		public void OnValueChanged_TglPassiveSkill(bool isOn_)
		{
			if(isOn_ == false)
				return;

			// Same flow as the active tab, asking for passive-skill usage.
			SendPkt_SkillUseRanking (DataType.eSkillUseType.Passive);

			_txtStageDesc.Show ();
		}

		//////////////////////////////////////////////////////////////////////////
		private void SendPkt_SkillUseRanking(Packet.DataType.eSkillUseType skillUseType_)
		{
			PKTSkillUseRanking pktSkillUseRanking = new PKTSkillUseRanking ();
			pktSkillUseRanking.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktSkillUseRanking.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pktSkillUseRanking.StageIndex = _curStageInfoData.Stage_Index;
			pktSkillUseRanking.SkillUseType = skillUseType_;
			// Asks for the full list; the first top-slot count of entries fill the slots and the
			// rest feed the scroll.
			pktSkillUseRanking.LimitCount = Const.MAX_SKILL_USE_RANKING_COUNT;

			// The reply arrives later in RecvPkt_SkillUseRanking, so the display changes only
			// after it returns.
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket (pktSkillUseRanking, RecvPkt_SkillUseRanking);
		}

		//////////////////////////////////////////////////////////////////////////
		private void RecvPkt_SkillUseRanking(IPacket pkt_)
		{
			// The cast assumes the reply to this request is always a ranking result.
			PKTSkillUseRankingResult pktSkillUseRankingResult = (PKTSkillUseRankingResult) pkt_;

			switch(pktSkillUseRankingResult.ResultCode)
			{
			case PKTSkillUseRankingResult.eResultCode.SUCCEED:
				{
					// Stored before Apply so the scroll callback reads the new list when it
					// redraws its rows.
					_pktSkillUseRankingResult = pktSkillUseRankingResult;

					for(int i = 0; i < _arrTopSkillUseRanking.Length; i++)
					{
						if(i < _pktSkillUseRankingResult.UseSkillCountDataList.Count)
						{
							SetupTopSkillUseRanking(ref _arrTopSkillUseRanking[i], i + 1, _pktSkillUseRankingResult.UseSkillCountDataList[i], _pktSkillUseRankingResult.MaxCount);
						}
						else
						{
							SetupTopSkillUseRanking(ref _arrTopSkillUseRanking[i], i + 1, null, _pktSkillUseRankingResult.MaxCount);
						}
					}

					_reuseScroll.Apply(Const.MAX_SKILL_USE_RANKING_COUNT - Const.TOP_SKILL_USE_RANKING_COUNT);

					// Stops auto-play after a successful reply, so later tab switches during this
					// opening do not restart the animation.
					if(_animSkillRank.playAutomatically)
					{
						_animSkillRank.playAutomatically = false;
					}
				}
				break;
			default:
				{
					// On failure the previous ranking stays on screen and a one-button popup
					// reports the result code.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pktSkillUseRankingResult, pktSkillUseRankingResult.ResultCode);
				}
				break;
			}
		}

		//////////////////////////////////////////////////////////////////////////
		private struct sTopSkillUseRanking
		{
			public Text Rank;
			public UIEntry_SkillEntity SkillEntity;
			public Text UsePercent;
		}
	}
}
