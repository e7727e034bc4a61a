/*
 * Shows one collectible entry as a card. The stored data is expected to be skill or item data, and
 * each update method branches on that type to set the icon, the frame and weapon badge, the grade
 * stars, and a shadow over entries not yet collected. Data of any other type leaves icon, frame
 * and stars unchanged and shows the shadow. IsOpened reports the collected state worked out by the
 * last Setup. Clicking opens the skill spec panel or the item spec popup for the stored data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DORTATIA
{
    public class UIEntry_RecordRewardSlot : UIControl
    {
        Image _imgPicture       = null;
        Image _imgFrame         = null;
        Image _imgWeapon        = null;
        Image _imgShadow        = null;
        /// <summary>
        /// Six star images, looked up as Image_Star_01 to Image_Star_06 under the star group.
        /// </summary>
        Image[] _imgStar        = null;
        Button _btnSlot         = null;

        cBaseData _data         = null;
        /// <summary>
        /// Mirrors the collected state worked out in UpdateShadow; it is false until Setup runs.
        /// </summary>
        bool _isOpened          = false;

        public bool IsSkillDataType { get { return _data is cSkillData; } }
        public bool IsItemDataType { get { return _data is cItemData; } }

        public bool IsOpened { get { return _isOpened; } }

        protected override void Awake()
        {
            base.Awake();

            _imgPicture = Find<Image>("Image_Icon");
            _imgFrame = Find<Image>("Image_Board");
            _imgWeapon = Find<Image>("Image_Weapon");
            _imgShadow = Find<Image>("Image_Shadow");
            _imgShadow.Show();
            _imgStar = new Image[6];
            for (int i = 0; i < _imgStar.Length; i++)
            {
                _imgStar[i] = _transform.Find<Image>("Panel_StarGroup/Image_Star_" + (i + 1).ToString("00"));
            }

            _btnSlot = Find<Button>("Button");
            _btnSlot.AddEvent(OnClick_BtnSelf);
            _isOpened = false;
        }

        public void Setup(cBaseData baseData_)
        {
            _data = baseData_;

            UpdatePicture();
            UpdateWeapon();
            UpdateGrade();
            UpdateShadow();
        }

        void UpdatePicture()
        {
            if(IsSkillDataType)
            {
                _imgPicture.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_SkillIcon(_data as cSkillData));
            }
            else if(IsItemDataType)
            {
                _imgPicture.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_ItemIcon(_data as cItemData));
            }
        }

        void UpdateWeapon()
        {
            if(IsSkillDataType)
            {
                // Skill cards use the first cover frame and show the skill's weapon icon; item
                // cards use the second frame and hide the weapon image.
                _imgFrame.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Card_Cover_01m", eUIAtlasType.Frame_Cover);
                _imgWeapon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_WeaponIcon((_data as cSkillData).SkillInfoData.UsingWeapon);
                _imgWeapon.Show();
            }
            else if(IsItemDataType)
            {
                _imgFrame.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Card_Cover_02m", eUIAtlasType.Frame_Cover);
                _imgWeapon.Hide();
            }
        }

        void UpdateGrade()
        {
            if (IsSkillDataType)
            {
                cSkillData skillData = _data as cSkillData;
                // Grade is clamped to 1..6 to fit the six star images, so a grade of 0 still fills
                // one star.
                int grade = Mathf.Clamp(skillData.Grade, 1, 6);
                for (int i = 0; i < 6; i++)
                {
                    // A skill star shows only up to the skill's max grade: filled up to its grade
                    // and empty beyond. Max grade 5 and grade 3 give stars 1-3 filled, 4-5 empty
                    // and 6 hidden; without skill info every star is hidden.
                    if (skillData.SkillInfoData != null && skillData.SkillInfoData.MaxGrade >= i+1)
                    {
                        if (grade >= i + 1)
                        {
                            _imgStar[i].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR, eUIAtlasType.Max);
                        }
                        else
                        {
                            _imgStar[i].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR_EMPTY, eUIAtlasType.Max);
                        }
                        _imgStar[i].Show();
                    }
                    else
                    {
                        _imgStar[i].Hide();
                    }
                }
            }
            else if(IsItemDataType)
            {
                cItemData itemData = _data as cItemData;
                int grade = Mathf.Clamp(itemData.Grade, 1, 6);
                for (int i = 0; i < 6; i++)
                {
                    // Items show only filled stars, one per grade: grade 4 shows stars 1-4 and
                    // hides 5-6.
                    if (grade >= i + 1)
                    {
                        _imgStar[i].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR, eUIAtlasType.Max);
                        _imgStar[i].Show();
                    }
                    else
                    {
                        _imgStar[i].Hide();
                    }
                }
            }
        }

        void UpdateShadow()
        {
            // Stays false for data that is neither skill nor item, so such a slot is shadowed and
            // reports not opened.
            bool isCollected = false;

            // info
            if(IsSkillDataType)
            {
                isCollected = MonoSingleton<DataManager, DontDestroyable>.inst.IsOpenedRecordData(Packet.DataType.eRecordDataType.SkillInfo, (_data as cSkillData).SkillIndex);
            }
            else if(IsItemDataType)
            {
                isCollected = MonoSingleton<DataManager, DontDestroyable>.inst.IsOpenedRecordData(Packet.DataType.eRecordDataType.ItemInfo, (_data as cItemData).ItemIndex);
            }

            // The shadow covers uncollected entries, and the same flag feeds IsOpened.
            _imgShadow.gameObject.SetActive(!isCollected);
            _isOpened = isCollected;
        }

        void OnClick_BtnSelf()
        {
            // Skills open the spec panel and items the spec popup; other data types do nothing.
            if(IsSkillDataType)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.SkillSpec, _data as cSkillData, false);
            }
            else if(IsItemDataType)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.ItemSpec, _data as cItemData);
            }
        }
    }
}
