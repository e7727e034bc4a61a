/*
 * Handles a skill button press. It finds the skill in the given slot, from DataManager when
 * IS_ACTIVE_FRIEND is false or from the touch target's character slots otherwise. It then starts
 * that slot through the WM_TouchTarget found in Awake, unless the slot is empty or the current
 * stage is one of five blocked types.
 */
using UnityEngine;
using DORTATIA;
using UnityEngine.UI;

namespace DORTATIA
{
    public class SkillReserve : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake from the object named TouchTargetController; BtnClick does nothing while it
        /// is null.
        /// </summary>
        private WM_TouchTarget touchTarget;
        private Button clickButton;

        void Awake()
        {
            touchTarget = GameObject.Find("TouchTargetController").GetComponent<WM_TouchTarget>();
            if (touchTarget == null)
            {
                return;
            }

            clickButton = (Button)gameObject.GetComponent<Button>();
            if (clickButton == null)
            {
                return;
            }
        }

        /// <summary>
        /// The slot index, not the skill index, is what gets started; the skill index only shows
        /// whether the slot holds a skill.
        /// </summary>
        public void BtnClick(int slotindex)
        {
            if (touchTarget == null)
            {
                return;
            }

            int skillIndex = 0;
            if (!MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND)
            {
                skillIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterSkillIndex(slotindex);
            }
            else
            {
                CharacterObject me = touchTarget.MY_CHARACTER.GetComponent<CharacterObject>();
                if (me != null)
                {
                    skillIndex = me.SLOT.GetSkillIndex(slotindex);
                }
            }

            // Zero means the slot holds no skill, so nothing starts.
            if (skillIndex == 0)
            {
                return;
            }

            StageInfoData curStageInfoData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
            if( curStageInfoData != null )
            {
                // On these five stage types this button never starts a skill.
                if( curStageInfoData.Stage_Type == STAGE_TYPE.Arena ||
                    curStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays ||
                    curStageInfoData.Stage_Type == STAGE_TYPE.ExamTower ||
		            curStageInfoData.Stage_Type == STAGE_TYPE.OrdealTower ||
		            curStageInfoData.Stage_Type == STAGE_TYPE.HonorTower)
                {
                    return;
                }
            }

            touchTarget.StartCharacterSkillReturn(slotindex);
        }
    }
}
