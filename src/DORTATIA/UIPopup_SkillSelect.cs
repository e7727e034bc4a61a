/*
 * Lets the player pick one skill from a table-defined selection box and confirm it through a
 * callback passed in by the caller. Load must finish before Init: it creates the result skill card
 * and fetches the row template that SetSkillEntity hands to the reusable scroll. Clicking a row
 * stores its skill, reveals the result group and loads the card. The result group's enter button
 * passes the stored skill index to the callback, its cancel button only hides the result group,
 * and the other cancel closes the popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_SkillSelect : UIControl
	{
		public delegate void SendPktMailReceive(int SelectSkillIndex_);
		private struct sSkillSelect
		{
			public VerticalReuseScroll ReuseScroll;
			public UIEntry_SkillEntity EntrySkillEntity;
		}

		private struct sResult
		{
			public Transform		tmResult;
			public UIEntry_SkillCard	EntrySkillCard;
		}

		private sSkillSelect                _SkillSelectInfo;
		private sResult				_ResultInfo;
		private cSkillData			_SelectSkillData;
		private SendPktMailReceive	_SendPktMailReceiveCallBack;

		protected override void Awake()
		{
			base.Awake();

			_SkillSelectInfo.ReuseScroll = Find<VerticalReuseScroll>("Group_Confirm/Mask");

			// Removes the grid's existing children so the scroll builds its rows only from the
			// loaded template.
			Find("Group_Confirm/Mask/Grid").DestroyChildren();

			Find<Button>("Group_Confirm/Button_Cancle").onClick.AddListener(() => OnClick_BtnClose(true));

			_ResultInfo.tmResult = Find<Transform>("Group_Result");
			Find<Button>("Group_Result/Button_Cancle").onClick.AddListener(() => OnClick_BtnClose(false));
			Find<Button>("Group_Result/Button_Enter").onClick.AddListener(OnClick_BtnAccept);
		}

		public override IEnumerator Load(params object[] args_)
		{
			yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_SkillCard>(null));
			_ResultInfo.EntrySkillCard = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_SkillCard>();

			Transform tmSkillCardRoot = _ResultInfo.tmResult.Find("Root_SkillCard");
			_ResultInfo.EntrySkillCard.ResetTM(tmSkillCardRoot);
			_ResultInfo.EntrySkillCard.transform.localPosition = new Vector3(0, 100.0f, 0);
			// As first sibling under the card root the card is drawn before its siblings, so they
			// render over it.
			_ResultInfo.EntrySkillCard.SetAsFirstSibling();
			_ResultInfo.EntrySkillCard.Show();

			yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_SkillEntity>((asset_) => { _SkillSelectInfo.EntrySkillEntity = asset_; }));
		}

		public override void Init(params object[] args_)
		{
			// Arguments are the selection box index and the callback; the callback is kept only
			// when the box exists and the callback is non-null.
			int idx = (int)args_[0];
			SendPktMailReceive endCallBack = (SendPktMailReceive)args_[1];

			var list = MonoSingleton<TableManager>.inst.SKILL_SELECT_BOX_INFO.GetSkillSelectBoxInfoData(idx);
			if (list != null)
			{
				SetSkillEntity(list);

				if (endCallBack != null)
					_SendPktMailReceiveCallBack = endCallBack;
			}
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			MonoSingleton<WorldManager>.inst.CanvasLobby.ShowSkillIllustCamera();

			// Each showing starts on the list with the result group hidden.
			_ResultInfo.tmResult.gameObject.Hide();
        }

        public override void Hide()
        {
            MonoSingleton<WorldManager>.inst.CanvasLobby.HideSkillIllustCamera();
            base.Hide();
        }

        private void SetSkillEntity(System.Collections.Generic.List<SkillSelectBoxInfoData> listSkillSelectInfoData_)
		{
			int count = listSkillSelectInfoData_.Count;

			// The scroll reuses rows, so this builder runs for each visible index and makes a
			// fresh cSkillData each time; a click stores it, shows the result and plays the row
			// button's sound.
			_SkillSelectInfo.ReuseScroll.SetUp(_SkillSelectInfo.EntrySkillEntity.gameObject, count, (rect_, index_) =>
			{
				cSkillData skillData = GetSkillData(listSkillSelectInfoData_[index_].SkillIndex);
				UIEntry_SkillEntity entry = rect_.GetComponent<UIEntry_SkillEntity>();
				entry.Setup(skillData, () => {
					OnClick_BtnSkillSelect(skillData);
					entry.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);

				});
			});
		}

		private cSkillData GetSkillData(int SkillIndex_)
		{
			// Looks the skill up with a second argument of 0 and returns null when the table has
			// no row.
			var skillTableData = MonoSingleton<TableManager>.inst.GetSkillInfoData(SkillIndex_, 0);
			if(skillTableData != null)
			{
				cSkillData skillData = new cSkillData();
				skillData.Setup(skillTableData);
				return skillData;
			}
			return null;
		}

		private IEnumerator ProcessShowSkillCard(cSkillData skillData_)
		{
			// The sound and setup wait until the card finishes loading for this skill.
			yield return StartCoroutine(_ResultInfo.EntrySkillCard.Load(skillData_));
			
			MonoSingleton<SoundManager>.inst.PlaySFX((int)UI_SFX.UI_SKILLSELECT_CARD);
			_ResultInfo.EntrySkillCard.Setup(skillData_);
		}


		private void OnClick_BtnClose(bool SkillSelectInfo_)
		{
			if (SkillSelectInfo_)
				MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
			else
				_ResultInfo.tmResult.gameObject.Hide();
		}

		private void OnClick_BtnAccept()
		{
			// Requires that a row was clicked and that Init stored a callback.
			_SendPktMailReceiveCallBack(_SelectSkillData.SkillIndex);
		}

		private void OnClick_BtnSkillSelect(cSkillData skillData_)
		{
			_SelectSkillData = skillData_;
			_ResultInfo.tmResult.gameObject.Show();
			StartCoroutine(ProcessShowSkillCard(skillData_));
		}
	}
}
