/*
 * Loads a skill icon sprite from Resources by appending the given string to a fixed path, and
 * returns null when no such sprite exists.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{    /// <summary>
     /// 파일의 이름을 읽어서 스킬 아이콘을 가져온다
     /// </summary>
    public class SkillIconLoader : MonoBehaviour
    {
        string _SkillIconBasePath = "UI/Textures/Icon_Skill_";

        public Sprite Load(string SkillIndexString)
        {
            // A string of 12 looks up UI/Textures/Icon_Skill_12.
            Sprite _Sprite = Resources.Load<Sprite>(_SkillIconBasePath + SkillIndexString);
            if (_Sprite == null)
            {
                return null;
            }
            else
            {
                return _Sprite as Sprite;
            }
        }
    }
}
