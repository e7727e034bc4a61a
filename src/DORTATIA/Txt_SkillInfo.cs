/*
 * Reads skill text rows into a multi-key loader keyed by skill Index and picks one record by
 * reinforce step. SetData skips any row whose first column is not an integer, and
 * GetTxt_SkillInfoData indexes into the list GetData returns for a skill.
 */
using System.Collections.Generic;

namespace DORTATIA
{
    [System.Serializable]
    public class Txt_SkillInfoData
    {
        public int Index;               //스킬 번호.
        public int Grade;               //스킬 
        public int Reinforce;           //강화 단계.
        public string Image;            //이미지.
        public string Icon;             //아이콘.
        public string TypeName;         //타입 이름
        public string Name;             //이름.
        public string Des;              //설명.
        public string DropPoint;        //드랍 포인트.
    }

    public class Txt_SkillInfo : CSVLoaderMultiKey<Txt_SkillInfoData>
    {
        public Txt_SkillInfo()
            : base("Txt_SkillInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            // 값 읽기 시작 //  
            int col = 0;

            Txt_SkillInfoData data = new Txt_SkillInfoData();

            // TryParse leaves out rows with a non-integer first column instead of throwing, and
            // none of their other columns is read.
            if (int.TryParse(column_[col++], out data.Index))
            {
                data.Grade = ParseInt(column_[col++]);
                data.Reinforce = ParseInt(column_[col++]);
                data.Image = ParseString(column_[col++], false);
                data.Icon = ParseString(column_[col++], false);
                data.TypeName = ParseString(column_[col++], false);
                data.Name = ParseString(column_[col++], true);
                data.Des = ParseString(column_[col++], true);
                data.DropPoint = ParseString(column_[col++], true);

              

                _dictionary.Add(data.Index, data);

            }
        }

        public Txt_SkillInfoData GetTxt_SkillInfoData(int index, int Reinforce)
        {
            List<Txt_SkillInfoData> list = GetData(index);
            if (list == null)
                return null;

            if (list.Count <= 0)
                return null;

            // An out-of-range step falls back to the first record: with three records, Reinforce 2
            // returns list[2] and Reinforce 5 returns list[0]; a negative Reinforce throws
            // ArgumentOutOfRangeException.
            if (Reinforce >= list.Count)
                return list[0];

            // Reinforce is a list position here, not compared with the Reinforce field.
            Txt_SkillInfoData data = list[Reinforce];
            return data;
            
        }
    }
}
