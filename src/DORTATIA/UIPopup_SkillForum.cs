/*
 * Shows a skill's weapon icon and name above an embedded web view of a given URL. Init takes the
 * URL from args_[0] and a SkillInfoData from args_[1]. Show opens the web view inside an image
 * area and sets its margin after a delay. The URL serves as the key for every later WebViewManager
 * call, including the close in Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace DORTATIA
{
	public class UIPopup_SkillForum : UIControl
	{
		#region [Private Variables]
		private string _noticeUrl;

		private RectTransform _rtmWebViewParent; 

		private Text _TxtSkillName;
		private Image _ImgWeapon;
		#endregion
		protected override void Awake ()
		{
			base.Awake ();

			_rtmWebViewParent = Find<RectTransform>("Group_SkillForum/Group_Image/Image_Back");

			_TxtSkillName = Find<Text>("Group_SkillForum/Group_SkillName/Text_SkillName");
			_ImgWeapon = Find<Image>("Group_SkillForum/Group_SkillName/Image_Weapon");

			Button cacBtnClose = Find<Button>("Group_SkillForum/Button_Close");
			cacBtnClose.AddEvent(OnClick_BtnClose);
		}

		public override void Init (params object[] args_)
		{
			base.Init (args_);

			// With as, a wrong type gives null; a null skill would then throw in SetPopup.
			_noticeUrl = args_[0] as string;

			SkillInfoData _skillData = args_[1] as SkillInfoData;

			SetPopup(_noticeUrl,_skillData);
		}
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne ();
			WebViewManager.inst.Open_WebView(_noticeUrl,_rtmWebViewParent.gameObject,true);
			WebViewManager.inst.WebViewSetEnableBtnBack (_noticeUrl,true);
			StartCoroutine (SetMargin ());
		}
		public override void Hide ()
		{
			WebViewManager.inst.Close_WebView (_noticeUrl);
			base.Hide ();
		}
		public IEnumerator SetMargin()
		{
			// The margin is applied 0.7 seconds after Show rather than at once.
			yield return new WaitForSeconds (0.7f);
			WebViewManager.inst.SetMargin (_noticeUrl,_rtmWebViewParent.gameObject);
		}
		public void SetPopup(string url, SkillInfoData _skillData)
		{
			_noticeUrl = url;

			_ImgWeapon.sprite = AssetManager.inst.LoadSprite_WeaponIcon(_skillData.UsingWeapon);

			Txt_SkillInfoData _skillText = TableManager.inst.GetTxt_SkillInfoData(_skillData.Skill_Index, 0);

			string _name = _skillText.TypeName + " " + _skillText.Name;

			// Trim drops the joining space when either part is empty, e.g. "" + " " + "Slash"
			// becomes "Slash".
			_TxtSkillName.text = _name.Trim();
		}

		public void OnClick_BtnClose()
		{
			UIManager.inst.ClosePopup();
		}
	}
}
