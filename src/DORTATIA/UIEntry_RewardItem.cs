/*
 * Fills one reward entry from item data. Awake looks up six star images, a picture and a name
 * label once. SetUp rejects null data, stores the item, then refreshes the icon, star row and name
 * from that stored item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIEntry_RewardItem : UIControl 
	{
		Image [] _arrimgGrade = null;
		Image _imgPicture = null;
		Text _txtName = null;

		cItemData _itemData = null;

		protected override void Awake()
		{
			base.Awake();
			// Six slots match the paths Image_Star_01 to Image_Star_06 and the upper bound that
			// SetGrade clamps to.
			this._arrimgGrade = new Image[6];
			
			for(int i = 0; i < this._arrimgGrade.Length; i++)
			{
				// The "00" format pads the index to two digits, so i = 0 gives
				// "Panel_StarGroup/Image_Star_01".
				string		path = "Panel_StarGroup/Image_Star_" + (i+1).ToString("00");
				
				this._arrimgGrade[i] = Find<Image>(path);
			}
			
			this._imgPicture = Find<Image>("Image_Picture");
			this._txtName = Find<Text>("Text_Name");
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
		}

		public void SetUp(cItemData itemData_)
		{
			// For null data, the three Set calls are skipped and the entry keeps whatever it
			// showed before.
			if(SetData(itemData_))
			{
				SetPicture();
				SetGrade();
				SetName();
			}
		}

		bool SetData(cItemData itemData_)
		{
			if(null == itemData_)
			{
				return false;
			}
			
			this._itemData = itemData_;
			
			return true;
		}

		void SetPicture()
		{
			if(null == this._imgPicture)
			{
				return;
			}

			// The sprite is assigned only for an index above the empty marker; otherwise the
			// previous sprite stays in place.
			if(this._itemData.ItemIndex > Const.ITEM_EMPTY_INDEX)
				this._imgPicture.sprite = AssetManager.inst.GetSprite<Sprite>(this._itemData.ItemTxtInfoData.Item_Icon, eUIAtlasType.Max);
		}

		void SetGrade()
		{
			if(null == _arrimgGrade)
			{
				return;
			}
			
			// A grade of 0 still shows one star and a grade of 9 shows six; grade 3 shows stars 1
			// to 3.
			int		count = Mathf.Clamp(this._itemData.Grade, 1, 6);
			
			for(int i = 0; i < 6; i++)
			{
				if(null == this._arrimgGrade) continue;

				this._arrimgGrade[i].gameObject.Hide();

				if(count >= i + 1)
				{
					this._arrimgGrade[i].gameObject.Show();
				}
			}
		}

		void SetName()
		{
			if(null == this._txtName)
			{
				return;
			}
			
			this._txtName.text = this._itemData.ItemTxtInfoData.Item_Name;
		}
	}
}
