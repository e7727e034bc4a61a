/*
 * Drives a skill button's cooldown display. While the button is disabled, Update adds frame time
 * to the elapsed seconds, fills the icon image by elapsed over total, shows the time left as text,
 * and re-enables the button once elapsed passes the total. SetCoolTime, CoolTimeStart and
 * ButtonClick() start a cooldown by disabling the button and zeroing elapsed time. ResetCoolTime,
 * Init_Btn_UI and Correction_Remain_CoolTime can end it early. Most entry points first resolve the
 * slot's skill index and do nothing when it is 0. Each method here that changes the button's
 * interactable state sets _Block_UI to the opposite state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class CoolTime : MonoBehaviour
    {

        /// <summary>
        /// Icon image whose fillAmount shows cooldown progress, from 0 at the start to 1 when
        /// ready.
        /// </summary>
        Image _image;
        Button _button;
        public Button BUTTON
        {
            get { return _button; }
            private set { }
        }
        /// <summary>
        /// Found by object name in Awake; methods reach the on-field character through its
        /// MY_CHARACTER.
        /// </summary>
        WM_TouchTarget _touchTarget = null;

        public GameObject TouchTarggetController;               //! 터치타겟 오브젝트
        public GameObject _iconObject;
        public GameObject _TextCoolTime;
        public GameObject _Block_UI;

        /// <summary>
        /// Total cooldown length in seconds; Update finishes the cooldown once elapsed time exceeds
        /// it.
        /// </summary>
        float _CoolTimeMaxTime;                                 //! 쿨타임 전체 시간
        /// <summary>
        /// Elapsed seconds since the cooldown began, advanced by Time.deltaTime in Update and set
        /// back to 0 whenever a cooldown starts or restarts.
        /// </summary>
        float _tempCurrentTime;                                  //! 쿨타임 덱타 시간
        /// <summary>
        /// Divisor that turns the table cooldown unit into seconds; added and reduced times are in
        /// seconds and are multiplied by it before being combined.
        /// </summary>
        readonly float fSECOND = 1000f;     //! 쿨타임 정보 1.5 초 1500
        /// <summary>
        /// Threshold in seconds for the countdown text: at or above it whole numbers are shown,
        /// below it two decimals.
        /// </summary>
        readonly float fACTION = 1f;     

        /// <summary>
        /// Net extra seconds recorded by the last SetCoolTime, never negative, and reported through
        /// GetCoolTimeBtnInfo.
        /// </summary>
        float fAddCoolTime = 0;
        /// <summary>
        /// Time.time when SetCoolTime last started a cooldown, and 0 after a reset.
        /// </summary>
        float fSkillStartTime = 0;

        /// <summary>
        /// Reserve-count group under this button, looked up once in Awake and shown or hidden by
        /// the reserve methods.
        /// </summary>
        GameObject reserveGameObject = null;
        Text reserveText = null;
        Text reserveCount = null;

        /// <summary>
        /// Caches the touch target, icon image, button and reserve texts. If the controller has no
        /// WM_TouchTarget, it returns before caching the button, and Update's null check on _button
        /// then leaves this component idle.
        /// </summary>
        void Awake()
        {
            _touchTarget = GameObject.Find("TouchTargetController").GetComponent<WM_TouchTarget>();

            if ( _touchTarget == null )
                return;

            // Falls back to a child named Icon when the inspector field is empty.
            if (_iconObject == null)
            {
                var icon = gameObject.transform.FindChild("Icon");
                _iconObject = icon.gameObject;
            }

            _image = _iconObject.gameObject.GetComponent<Image>();
            _button = gameObject.GetComponent<Button>();

            if ( reserveGameObject == null )
            {
                reserveGameObject = gameObject.transform.FindChild("Group_Reserve").gameObject;
                if ( reserveGameObject != null )
                {                    
                    reserveText = reserveGameObject.transform.FindChild("Text_Reserve").GetComponent<Text>();
                    reserveCount = reserveGameObject.transform.FindChild("Text_Number").GetComponent<Text>();

                    // The reserve group starts hidden.
                    Reset_Reserve_UI();
                }
            }

            if (_TextCoolTime != null)
            {
                _TextCoolTime.SetActive(false);
            }            
        }

        void Update()
        {            
            if( _button != null)
            {
                // Each frame while the button is disabled, this counts the cooldown down; while it
                // is enabled, the icon is kept fully filled.
                if (_button.IsInteractable() == false)
                {
                    // 쿨다운중일때
                    if (_TextCoolTime != null)
                    {
                        _TextCoolTime.SetActive(true);
						// The text shows the time left before this frame's increment. For example,
						// a total of 5 with 1.3 elapsed leaves 3.7, which N0 shows as "4"; 0.456
						// left shows as "0.46" with N2.
						float time = _tempCurrentTime;
						time = _CoolTimeMaxTime - time;

						if (time >= fACTION)
                        {
                           _TextCoolTime.GetComponent<Text>().text = time.ToString("N0");
						}
						else
						{
                           _TextCoolTime.GetComponent<Text>().text = time.ToString("N2");                        
                        }                        

                    }

                    _tempCurrentTime += Time.deltaTime;
                                                               
                    // Fill is elapsed over total, so with a total of 4 s and 1 s elapsed the icon
                    // is a quarter full.
                    _image.fillAmount = _tempCurrentTime / _CoolTimeMaxTime;

                    // Strictly greater, so the cooldown ends on the first frame that passes the
                    // total; the fill is set to 1 because the ratio can go above it.
                    if ( _tempCurrentTime > _CoolTimeMaxTime)
                    {
                        _image.fillAmount = 1f;
                        _button.interactable = true;
                        _Block_UI.SetActive(!_button.interactable);

                        _TextCoolTime.SetActive(false);
                    }                   
                }
                else
                {
                    var currentAmount = _image.fillAmount;
                    
                    // Snaps the icon back to full when its fill was lowered while the button
                    // stayed enabled.
                    if ( currentAmount < 1)
                    {
                        _image.fillAmount = 1f;
                    }                   
                }
            }
        }

        /// <summary>
        /// Starts a cooldown of exactly fTime seconds, with no table lookup and no added or reduced
        /// time, but only when the slot has a skill equipped.
        /// </summary>
        public void CoolTimeStart(int iSlot, float fTime)
        {
            // 선두유닛이 존재 하지 않음
            if (_touchTarget == null)
                return;

            int _skillIndex = 0;
            // With IS_ACTIVE_FRIEND off, the index comes from DataManager; otherwise it comes from
            // the on-field character's SLOT. If that character has no CharacterObject, the index
            // stays 0.
            if (false == MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND)
            {
                _skillIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterSkillIndex(iSlot);
            }
            else
            {
                CharacterObject _CharacterObj = _touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();
                if (_CharacterObj != null)
                {
                    _skillIndex = _CharacterObj.SLOT.GetSkillIndex(iSlot);
                }
            }

            // 체크 후 인덱스가 0이면 장착 하지 않음
            if (_skillIndex == 0)
                return;

            _button.interactable = false;
            _Block_UI.SetActive(!_button.interactable);
            _image.fillAmount = 0;
            _tempCurrentTime = 0;
            _CoolTimeMaxTime = fTime;
        }

        /// <summary>
        /// Handles a tap on the slot. It stops when no skill is equipped or the current stage is
        /// one of the listed types; otherwise it asks the touch target to start the skill. It never
        /// starts the cooldown itself, and the returned boolean is not acted on.
        /// </summary>
        public void ButtonClick(int slotindex)
        {
            // 선두유닛이 존재 하지 않음
            if (_touchTarget == null)
                return;

            int _skillIndex = 0;
            if (false == MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND)
            {
                _skillIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterSkillIndex(slotindex);
            }
            else
            {
                CharacterObject _CharacterObj = _touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();
                if (_CharacterObj != null)
                {
                    _skillIndex = _CharacterObj.SLOT.GetSkillIndex(slotindex);
                }
            }


            // 체크 후 인덱스가 0이면 장착 하지 않음
            if ( _skillIndex == 0)
                return;

            StageInfoData _info = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
            if ( _info != null)
            {
                // Taps do nothing in these stage types; a null CurStageInfoData lets the tap
                // through.
                if (_info.Stage_Type == STAGE_TYPE.Arena || _info.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays ||
                        _info.Stage_Type == STAGE_TYPE.ExamTower || _info.Stage_Type == STAGE_TYPE.OrdealTower || _info.Stage_Type == STAGE_TYPE.HonorTower)
                {
                    return;
                }
            }

            // 선두유닛쿨타임 요청시 쿨타임 상태가 아니면 스킬 시작           
            if (_touchTarget.StartCharacterSkillReturn(slotindex))
            {
            }
        }

        /// <summary>
        /// Disables the button and restarts the fill from 0 but leaves _CoolTimeMaxTime unchanged,
        /// so the countdown reuses whatever total was set last.
        /// </summary>
        public void ButtonClick()
        {
            _button.interactable = false;
            _Block_UI.SetActive(!_button.interactable);
            _image.fillAmount = 0;
            _tempCurrentTime = 0;

        }

        /// <summary>
        /// Computes the slot's cooldown from its SkillSlot and starts it, also recording the start
        /// time and the net extra seconds.
        /// </summary>
        public void SetCoolTime(int SlotIndex)
        {
            if (_touchTarget == null)
                return;

            SaveSkillSlot = SlotIndex;

            int _skillIndex = 0;
            float fCoolTime = 0;
            // Local sum that hides the field of the same name; the field is set from it at the
            // end.
            float fAddCoolTime = 0;
            float fReduceCoolTime = 0;
            float Passive_ReduceTime = 0;

            CharacterObject _CharacterObj;
            _CharacterObj = _CharacterObj = _touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();

            if (false == MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND)
            {
                _skillIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterSkillIndex(SlotIndex);
            }
            else
            {
                if (_CharacterObj != null)
                {
                    _skillIndex = _CharacterObj.SLOT.GetSkillIndex(SlotIndex);
                }
            }

            // 체크 후 인덱스가 0이면 장착 하지 않음
            if (_skillIndex == 0)
                return;

            if (_CharacterObj != null)
            {
                ObjectSkillSlot _ObjectSkillSlot = _CharacterObj.GetComponent<ObjectSkillSlot>();
                if (_ObjectSkillSlot != null)
                {
                    SkillSlot _SkillSlot = _ObjectSkillSlot.GetSkillSlot((SKILL_SLOT)SlotIndex);
                    if (_SkillSlot != null)
                    {
                        fCoolTime = _SkillSlot.Cooltime;
                        Passive_ReduceTime = _SkillSlot.fPassive_ReduceTime;

                        // Only non-null entries with positive values count toward the added and
                        // reduced totals.
                        for (int i = 0; i < _SkillSlot.AddTimeList.Count; i++)
                        {
                            if (_SkillSlot.AddTimeList[i] != null && _SkillSlot.AddTimeList[i].fValue > 0)
                            {
                                fAddCoolTime += _SkillSlot.AddTimeList[i].fValue;
                            }
                        }

                        for (int i = 0; i < _SkillSlot.ReduceTimeList.Count; i++)
                        {
                            if (_SkillSlot.ReduceTimeList[i] != null && _SkillSlot.ReduceTimeList[i].fValue > 0)
                            {
                                fReduceCoolTime += _SkillSlot.ReduceTimeList[i].fValue;
                            }
                        }
                    }
                }
            }

            // Example: Cooltime 5000, added 2, reduced 0.5 and passive 0 give 5000 + 2000 - 500 =
            // 6500, so the total becomes 6.5 s. A result of zero or less becomes 1000, a
            // one-second minimum. With no SkillSlot found, fCoolTime stays 0 and the minimum
            // applies.
            float calCoolTime = fCoolTime + (fAddCoolTime * fSECOND) - (fReduceCoolTime * fSECOND) - (Passive_ReduceTime * fSECOND);
            if (calCoolTime <= 0)
                calCoolTime = fSECOND;

            _CoolTimeMaxTime = calCoolTime / fSECOND;


            _button.interactable = false;
            _Block_UI.SetActive(!_button.interactable);
            _image.fillAmount = 0;
            _tempCurrentTime = 0;

            fSkillStartTime = Time.time; // 스킬 시작 시간
                  
            // Stores the net extra seconds, set to 0 when reductions match or exceed additions;
            // with the numbers above it is 2 - 0.5 = 1.5.
            if (fAddCoolTime - fReduceCoolTime - Passive_ReduceTime <= 0)
            {
                this.fAddCoolTime = 0;
            }
            else
            {
                this.fAddCoolTime = fAddCoolTime - fReduceCoolTime - Passive_ReduceTime;
            }

            Reset_Reserve_UI();
        }

        /// <summary>
        /// Ends the cooldown at once when the slot has a skill with table data; elapsed and total
        /// times are left as they are.
        /// </summary>
        public void ResetCoolTime(int SlotIndex)
        {
            int _skillIndex = 0;
            if (false == MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND)
            {
                _skillIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterSkillIndex(SlotIndex);
            }
            else
            {
                CharacterObject _CharacterObj = _touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();
                if (_CharacterObj != null)
                {
                    _skillIndex = _CharacterObj.SLOT.GetSkillIndex(SlotIndex);
                }
            }

            // 체크 후 인덱스가 0이면 장착 하지 않음
            if (_skillIndex == 0)
                return;

            SkillInfoData _Skillinfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_skillIndex);
            if (_Skillinfo == null)
                return;

            _image.fillAmount = 1f;
            _button.interactable = true;
            _Block_UI.SetActive(!_button.interactable);

            _TextCoolTime.SetActive(false);

            fSkillStartTime = 0;
            fAddCoolTime = 0;
        }



        /// <summary>
        /// Returns the button to its ready state and clears every timer field, without checking the
        /// slot.
        /// </summary>
        public void Init_Btn_UI()
        {
            _image.fillAmount = 1f;
            _button.interactable = true;
            _Block_UI.SetActive(!_button.interactable);

            _TextCoolTime.SetActive(false);
            
            _tempCurrentTime = 0;
            _CoolTimeMaxTime = 0;
            fSkillStartTime = 0;
            fAddCoolTime = 0;
        }


        /// <summary>
        /// Snapshot of the cooldown state: whether the button is usable, the start time, the net
        /// extra seconds, and the elapsed and total seconds.
        /// </summary>
        public CoolTimeBtnInfo GetCoolTimeBtnInfo()
        {      
            return new CoolTimeBtnInfo{ bEnableBtnUse = _button.interactable, fSkillStartTime = fSkillStartTime, fAddCoolTime = fAddCoolTime, 
										fDeltaTime = _tempCurrentTime, fMaxTime = _CoolTimeMaxTime };
        }
        
        /// <summary>
        /// Restarts the countdown with the time left plus the slot's positive added times, taken as
        /// seconds. Example: total 10, elapsed 4 and added 3 give 6 + 3 = 9 as the new total, with
        /// elapsed 0 and an empty icon. The button's state is not changed, so if it is enabled
        /// Update refills the icon on the next frame.
        /// </summary>
        public void Set_CoolTimeUI_By_AddTime(SKILL_SLOT Slot)
        {
            int _skillIndex = 0;
			
            CharacterObject _CharacterObj = _touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();
            if (_CharacterObj == null)
                return;

            if (false == MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND)
            {
                _skillIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterSkillIndex((int)Slot);
            }
            else
            {
                _skillIndex = _CharacterObj.SLOT.GetSkillIndex((int)Slot);
                
            }

            // 체크 후 인덱스가 0이면 장착 하지 않음
            if (_skillIndex == 0)
                return;

            SkillInfoData _Skillinfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_skillIndex);
            if (_Skillinfo == null)
                return;

            ObjectSkillSlot _ObjectSkillSlot = _CharacterObj.GetComponent<ObjectSkillSlot>();
            if (_ObjectSkillSlot != null)
            {
                SkillSlot _SkillSlot = _ObjectSkillSlot.GetSkillSlot(Slot);
                if (_SkillSlot != null)
                {
                    float CalTime = _CoolTimeMaxTime - _tempCurrentTime;
					float addTime = 0;

                    for (int i = 0; i < _SkillSlot.AddTimeList.Count; i++)
                    {
                        if (_SkillSlot.AddTimeList[i] != null && _SkillSlot.AddTimeList[i].fValue > 0)
                        {
                            addTime += _SkillSlot.AddTimeList[i].fValue;
                        }
                    }

                    _CoolTimeMaxTime = CalTime + addTime;
                    _tempCurrentTime = 0;

                    _image.fillAmount = 0;
                }
            }
        }

        /// <summary>
        /// A non-empty CountString shows the reserve group and the number, except that a character
        /// reserve count of 1 blanks the number. An empty string hides the group and clears the
        /// number.
        /// </summary>
        public void Set_Reserve_UI(string CountString = "")
        {
            if (CountString.Length > 0)
            {
                if (!reserveGameObject.activeSelf)
                {
                    reserveGameObject.SetActive(!reserveGameObject.activeSelf);
                }

                var ControllerInst = _touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();
                if (ControllerInst != null)
                {
                    if (ControllerInst.SKILL_RESERVECOUNT == 1)
                        reserveCount.text = string.Empty;
                    else
                        reserveCount.text = CountString;
                }
            }
            else
            {
                if (reserveGameObject.activeSelf)
                {
                    reserveGameObject.SetActive(!reserveGameObject.activeSelf);
                }
                reserveCount.text = string.Empty;
            }
        }

        /// <summary>
        /// Hides the reserve group; the null check covers a button that has none.
        /// </summary>
        public void Reset_Reserve_UI()
        {
            if (reserveGameObject != null)
            {
                if (reserveGameObject.activeSelf)
                {
                    reserveGameObject.SetActive(false);
                }
            }
        }

        int SaveSkillSlot;
        /// <summary>
        /// Shortens the total by CalTime seconds, even while the button is enabled. During a
        /// cooldown, a total of 0 or less, or no time left, ends it. Example: total 10, elapsed 7
        /// and CalTime 2 give a total of 8 with 1 s left, shown as "1" with fill 7/8 = 0.875.
        /// CalTime 4 instead gives 6 - 7 = -1, so the cooldown ends.
        /// </summary>
        public void Correction_Remain_CoolTime(float CalTime)
        {
            _CoolTimeMaxTime = _CoolTimeMaxTime - CalTime;

            if ( !_button.IsInteractable() )
            {
                if (_CoolTimeMaxTime <= 0)
                {
                    _CoolTimeMaxTime = 0;
                    _image.fillAmount = 1f;
                    _button.interactable = true;
                    _Block_UI.SetActive(!_button.interactable);

                    _TextCoolTime.SetActive(false);
                }
                else
                {
                    if ( _TextCoolTime != null)
                    {
                        _TextCoolTime.SetActive(true);
                        var time = _tempCurrentTime;
						time = _CoolTimeMaxTime - time;

                        if (time > 0)
                        {
							if (time >= fACTION)
							{
								_TextCoolTime.GetComponent<Text>().text = time.ToString("N0");
							}
							else
							{
								_TextCoolTime.GetComponent<Text>().text = time.ToString("N2");                        
							}                        

							_image.fillAmount = _tempCurrentTime / _CoolTimeMaxTime;
						}
                        else
                        {
                            _CoolTimeMaxTime = 0;
                            _image.fillAmount = 1f;
                            _button.interactable = true;
                            _Block_UI.SetActive(!_button.interactable);

                            _TextCoolTime.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
