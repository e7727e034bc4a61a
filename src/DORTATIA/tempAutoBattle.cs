/*
 * Runs one auto-mode toggle in the battle UI, either the auto-battle toggle or the auto-skill
 * toggle, and forwards changes to a WM_TouchTarget found by name. Start finds the Toggle and the
 * FX child objects, and which FX child exists decides the IsCombatAuto_WithSkillBtn mode. The
 * SetAutoBattle and SetAutoSkillBattle handlers may override the value asked for. In guild race or
 * arena states, or when the character already runs combat auto with skills, the toggle is forced
 * on, and without skill slots auto-skill is forced off. Turning auto-skill on also turns on the
 * auto-battle toggle held in autoBattleToggleObj. The ByOrder methods set the state directly and
 * skip those checks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class tempAutoBattle : MonoBehaviour
    {
        WM_TouchTarget _touch;
        Toggle _Toggle;

        GameObject fxAutoBattleObject;
        GameObject fxAutoSkilleObject;

        /// <summary>
        /// Another object whose tempAutoBattle component is switched on when auto-skill is turned
        /// on. If it is left null, that step is skipped.
        /// </summary>
        public GameObject autoBattleToggleObj;

        [SerializeField]
        GameObject[] _SkillButton = new GameObject[7];

        private bool IsCombatAuto_WithSkillBtn = true; //모바일은 버튼 토글 버튼 없고, 스킬토글 버튼 있음

        void Start()
        {
            // Touch Object는 InGame 중에만 생기므로 이렇게 startup에서 참조 잡아두면 에러 발생.
            GameObject touch = GameObject.Find("TouchTargetController");
            if (touch != null)
                _touch = touch.GetComponent<WM_TouchTarget>();

            _Toggle = this.gameObject.GetComponent<Toggle>();


            // Passing true includes inactive children, so the FX objects are found even while
            // hidden. The array also holds this object's own transform.
            Transform[] childTransforms = this.gameObject.GetComponentsInChildren<Transform>(true);

            if ( childTransforms.Length > 0 )
            {
                int i = 0;

                for (i = 0; i < childTransforms.Length; i++ )
                {
                    if ( childTransforms[i] != null )
                    {
                        // If both FX children exist, the one found later in the array decides
                        // IsCombatAuto_WithSkillBtn, because each match overwrites the flag.
                        if (childTransforms[i].gameObject.name.Equals("AutoBattle_On_FX"))
                        {
                            fxAutoBattleObject = childTransforms[i].gameObject;

                            IsCombatAuto_WithSkillBtn = false;
                        }
                        else if (childTransforms[i].gameObject.name.Equals("AutoSkill_On_FX"))
                        {
                            fxAutoSkilleObject = childTransforms[i].gameObject;

                            IsCombatAuto_WithSkillBtn = true;
                        }
                    }
                }
            }
        }

        void GetTouch()
        {
            if (_touch == null)
            {
                // Touch Object는 InGame 중에만 생기므로 이렇게 startup에서 참조 잡아두면 에러 발생.
                GameObject touch = GameObject.Find("TouchTargetController");
                _touch = touch.GetComponent<WM_TouchTarget>();
            }
        }

        /// <summary>
        /// Indices 7 and above return null instead of reading past the end of the seven-element
        /// array.
        /// </summary>
        public GameObject GetSkillButton(int iSlot)
        {
            if (iSlot < 7)
                return _SkillButton[iSlot];

            return null;
        }

        /// <summary>
        /// Returns true when the player may not switch auto off. That is the case on a guild race
        /// stage for the variant without the skill toggle, and whenever the arena controller
        /// reports an active status.
        /// </summary>
        bool Check_UnTouchable_AutoMode()
        {
            StageInfoData stageData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;

            if (stageData != null && stageData.Stage_Type == STAGE_TYPE.GuildRace)
            {
                if (IsCombatAuto_WithSkillBtn == false) // 모바일 경우
                    return true;
            }

            ArenaController arenaController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetArenaContrl();

            if (arenaController == null)
                return false;

            if (arenaController.GetArenaStatus())
                return true;

            return false;
        }

        public void SetAutoBattle(bool input)
        {
            if (_touch == null)
                GetTouch();

            // In those states the toggle is forced on and the value asked for is ignored, without
            // calling into the touch controller.
            if (Check_UnTouchable_AutoMode())
            {
                if (_Toggle.isOn == false)
                    _Toggle.isOn = true;

                if (fxAutoBattleObject != null)
                    fxAutoBattleObject.SetActive(true);

                return;
            }

            // 캐릭터가 (컴뱃 오토 + 스킬 오토일때 전투 오토 거부)
            bool IsCombatAutoWithSkill = false;

            CharacterObject character = _touch.MY_CHARACTER.GetComponent<CharacterObject>();

            if ( character != null )
            {
                // A character already in combat-auto-with-skill keeps auto battle on, and
                // switching it off here is refused.
                IsCombatAutoWithSkill = character.COMBAT_AUTO_WITH_SKILL;

                if ( IsCombatAutoWithSkill == true )
                {
                    if ( _Toggle.isOn == false )
                        _Toggle.isOn = true;

                    if ((fxAutoBattleObject != null) && fxAutoBattleObject.activeSelf == false)
                        fxAutoBattleObject.SetActive(true);

                    return;
                }
            }

            _touch.SetAutoBattle(input);

            if (fxAutoBattleObject != null)
                fxAutoBattleObject.SetActive(input);
        }


        public void SetAutoSkillBattle(bool input)
        {
            // Only the auto-skill variant acts, so on the auto-battle variant this call does
            // nothing.
            if (IsCombatAuto_WithSkillBtn == false)
                return;

            // 만일 캐릭터가 스킬 셋팅조차 없다면... 
            // 캐릭터가 (컴뱃 오토 + 스킬 오토일때 전투 오토 거부)
            if (_touch == null)
                GetTouch();

            GameObject targetObj = _touch.MY_CHARACTER;


            if (targetObj != null)
            {
                CharacterObject character = targetObj.GetComponent<CharacterObject>();
                if (character != null)
                {
                    // In forced modes the value asked for is ignored. A character with skill slots
                    // gets auto-skill and auto-battle turned on, and one without gets both the
                    // toggle and auto-skill turned off.
                    if (Check_UnTouchable_AutoMode() == true)
                    {
                        if (character.IS_SKILLSLOT_EXIST)
                        {
                            if (_Toggle.isOn == false)
                                _Toggle.isOn = true;

                            if (fxAutoSkilleObject != null)
                                fxAutoSkilleObject.SetActive(true);

                            _touch.SetAutoSkillBattle(true);

                            SetAutoBattle_ByAutoSkillBtn(true);
                        }
                        else
                        {
                            if (_Toggle.isOn == true)
                                _Toggle.isOn = false;

                            if (fxAutoSkilleObject != null)
                                fxAutoSkilleObject.SetActive(false);

                            _touch.SetAutoSkillBattle(false);
                        }

                        return;
                    }

                    // 스킬 셋팅같은거 없는 상태에서 전투 오토되는 것 방지.
                    if (character.IS_SKILLSLOT_EXIST == false)
                    {
                        if (_Toggle.isOn == true)
                            _Toggle.isOn = false;
                        return;
                    }

                    _touch.SetAutoSkillBattle(input);

                    if (fxAutoSkilleObject != null)
                        fxAutoSkilleObject.SetActive(input);


                    // Only an input of true has an effect there, so turning auto-skill off leaves
                    // auto battle as it is.
                    SetAutoBattle_ByAutoSkillBtn(input);
                    
                }
            }
        }

        public void SetAutoBattle_ByAutoSkillBtn(bool bCheck)
        {
            if (bCheck == false)
                return;

            if (autoBattleToggleObj == null)
                return;

            tempAutoBattle tempBattle = autoBattleToggleObj.GetComponent<tempAutoBattle>();

            if (tempBattle == null)
                return;

            Toggle autoBattleToggle = tempBattle.GetToggle();

            autoBattleToggle.isOn = bCheck;

            // This goes through the other component's SetAutoBattle, so its forced-mode and
            // combat-auto-with-skill checks still apply.
            tempBattle.SetAutoBattle(bCheck);
        }

        /// <summary>
        /// Sets the toggle, the touch controller and the FX to the given value without the
        /// forced-mode checks that SetAutoBattle uses.
        /// </summary>
        public void SetAutoBattle_ByOrder(bool bCheck)
        {
            if (_touch == null)
                GetTouch();

            if (_Toggle != null)
                _Toggle.isOn = bCheck;

            _touch.SetAutoBattle(bCheck);

            if (fxAutoBattleObject != null)
                fxAutoBattleObject.SetActive(bCheck);
        }

        public void SetAutoSkill_ByOrder(bool bCheck)
        {
            if (_touch == null)
                GetTouch();

            GameObject targetObj = _touch.MY_CHARACTER;

            if (targetObj != null)
            {
                CharacterObject character = targetObj.GetComponent<CharacterObject>();
                if (character != null)
                {
                    // The toggle cannot show on for a character without skill slots, yet the touch
                    // controller below still receives bCheck.
                    if ( character.IS_SKILLSLOT_EXIST == false )
                    {
                        if (_Toggle.isOn == true)
                            _Toggle.isOn = false;
                    }
                    else
                        _Toggle.isOn = bCheck;
                }
            }

            _touch.SetAutoSkillBattle(bCheck);

            if (fxAutoSkilleObject != null)
                fxAutoSkilleObject.SetActive(bCheck);
        }

        public Toggle GetToggle()
        {
            return _Toggle;
        }
    }
}
