/*
 * Reads tutorial rows of eight columns into a multi-key loader keyed by index, with step kept on
 * the record; three consecutive talk columns fill the NPCTalk array.
 */
using UnityEngine;

namespace DORTATIA
{
    public class Txt_TutorialInfoData
    {
        public int index;               //번호.
        public int step;                //튜토리얼 스탭.
        public string NPCResource;      //npc 이미지 주소.
        public string NPCName;          //npc 이름.
        public string[] NPCTalk;        //npc 말. (3줄)
        public string FxResource;       //이펙트 주소.
    }

    public class Txt_TutorialInfo : CSVLoaderMultiKey<Txt_TutorialInfoData>
    {
        public Txt_TutorialInfo()
            : base("Txt_TutorialInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int column = 0;

            Txt_TutorialInfoData data = new Txt_TutorialInfoData();
            data.index = ParseInt(columns_[column++]);
            data.step = ParseInt(columns_[column++]);
            // NPCResource and FxResource are parsed with false, the name and talk lines with true.
            data.NPCResource = ParseString(columns_[column++], false);
            data.NPCName = ParseString(columns_[column++], true);
            // The array is made fresh per record with three slots, filled from columns 4, 5 and 6,
            // so FxResource comes from column 7.
            data.NPCTalk = new string[3];
            data.NPCTalk[0] = ParseString(columns_[column++], true);
            data.NPCTalk[1] = ParseString(columns_[column++], true);
            data.NPCTalk[2] = ParseString(columns_[column++], true);
            data.FxResource = ParseString(columns_[column++], false);

            _dictionary.Add(data.index, data);
        }
    }
}
