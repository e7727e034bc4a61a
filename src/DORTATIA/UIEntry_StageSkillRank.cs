/*
 * Fills one row of a skill-usage ranking with the rank, a skill slot, the skill's type and name,
 * and its share of uses as a percentage. Awake caches the child widgets by path, so Setup must run
 * after it. Setup either fills the row from a use-count record or, when the record is null, blanks
 * it to a placeholder.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIEntry_StageSkillRank : UIControl
	{
		private Text _txtRank;

		private UIEntry_SkillSlot _entrySkillSlot;
		private Text _txtHeroName;
		private Text _txtSkillName;
		private Text _txtUsePercent;

		protected override void Awake()
		{
			base.Awake();

			_txtRank			= this.Find<Text>("Text");

			_entrySkillSlot		= this.Find<UIEntry_SkillSlot>("Group_Skill");
			_txtHeroName		= this.Find<Text>("Group_Name/Text_TypeName");
			_txtSkillName		= this.Find<Text>("Group_Name/Text_Name");
			_txtUsePercent		= this.Find<Text>("Group_Name/Text_Point");
		}

		/// <summary>
		/// The percentage is UseCount / max_ * 100 in float with one decimal, so 37 uses out of 250
		/// gives "14.8%"; because the division is in float, a max_ of zero does not throw.
		/// </summary>
		public void Setup(int rank_, Packet.Data.UseSkillCountData rawUseSkillCountData_, int max_)
		{
			_txtRank.text = rank_.ToString();

			if (rawUseSkillCountData_ != null)
			{
				_entrySkillSlot.ImgPicture.enabled = true;
				_entrySkillSlot.ImgWeapon.enabled = true;
				// The star images share one parent, so toggling that parent shows or hides all
				// stars together.
				_entrySkillSlot.ImgStar[0].transform.parent.gameObject.Show();

				cSkillData skillData = new cSkillData();
				SkillInfoData rawSkillInfoData = MonoSingleton<TableManager>.inst.GetSkillInfoData(rawUseSkillCountData_.SkillIndex, 0);
				skillData.Setup(rawSkillInfoData);

				_entrySkillSlot.Setup(skillData);
				// Two handlers go on the same button: this one plays the click sound, and the next
				// one opens the skill spec panel for the skillData captured by this call.
				_entrySkillSlot.SetButtonEvent(() =>
				{
					_entrySkillSlot.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
				});
				_entrySkillSlot.BtnSkill.AddEvent(() => MonoSingleton<UIManager>.inst.OpenPanelEx(eUIPanelType.SkillSpec, skillData, false));

				Txt_SkillInfoData rowSkillInfoData = MonoSingleton<TableManager>.inst.GetTxt_SkillInfoData(rawUseSkillCountData_.SkillIndex, 0);
				// An empty type name hides the hero-name text and also clears it.
				if (rowSkillInfoData.TypeName.IsNullOrEmptyString())
				{
					_txtHeroName.Hide();
					_txtHeroName.text = string.Empty;
				}
				else
				{
					_txtHeroName.Show();
					_txtHeroName.text = rowSkillInfoData.TypeName;
				}
				_txtSkillName.text = rowSkillInfoData.Name;
				_txtUsePercent.text = (((float)rawUseSkillCountData_.UseCount / (float)max_) * 100).ToString("F1") + "%";
			}
			else
			{
				// A null record leaves an inert row: the button is disabled, the images are off
				// and the texts read "-" and "0%".
				_entrySkillSlot.DisableButton();

				_entrySkillSlot.ImgPicture.enabled = false;
				_entrySkillSlot.ImgWeapon.enabled = false;
				_entrySkillSlot.ImgStar[0].transform.parent.gameObject.Hide();

				_txtHeroName.Hide();
				_txtSkillName.text = "-";
				_txtUsePercent.text = "0%";
			}
		}
	}
}
