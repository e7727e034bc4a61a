/*
 * Shows one guild attendance reward. Awake caches the icon image and caption text found under this
 * entry. SetUp then fetches the table row for an index and writes the row's icon name and
 * description through those cached references, so Awake must run first.
 */
using UnityEngine;

namespace DORTATIA
{
	public class UIEntry_GuildAttendance : UIControl
	{	// Reward Icon
		private UnityEngine.UI.Image _imgRewardIcon;
		// Reward Text
		private UnityEngine.UI.Text _txtRewardText;
		/*---------------------------------------
        /   UI Unity Event
        /--------------------------------------*/
		protected override void Awake()
		{	
			base.Awake();

			_imgRewardIcon = Find("Image_RewardIcon").GetComponent<UnityEngine.UI.Image>();
			_txtRewardText = Find("Text_RewardText").GetComponent<UnityEngine.UI.Text>();
		}
		
		public override void Show()
		{	
			base.Show();

			SetSizeDeltaToOne();
		}
		/*---------------------------------------
        /   외부에서 변경하는 함수
        /--------------------------------------*/
		public void SetUp(int index_)
		{	
			// When the table has no row for the index, nothing is written and the entry keeps the
			// icon and text it showed before.
			Txt_Guild_AttendanceRewardInfoData _GuildAttendRewardInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildAttendRewardInfoData(index_);

			if (_GuildAttendRewardInfoData != null)
			{	// Set Reward Icon
				SetRewardIcon(_GuildAttendRewardInfoData.RewardIcon);
				// Set Reward Text
				SetRewardText(_GuildAttendRewardInfoData.RewardDes);

			}
		}
		/*---------------------------------------
		/   내부에서 변경하는 함수
		/--------------------------------------*/
		private void SetRewardIcon(string RewardIcon_)
		{	// Icon Image
			// The icon name from the row is resolved to a sprite by the asset manager and assigned
			// directly.
			_imgRewardIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(RewardIcon_);
		}
		
		private void SetRewardText(string RewardDes_)
		{	
			_txtRewardText.text = RewardDes_;
		}
    }
}
