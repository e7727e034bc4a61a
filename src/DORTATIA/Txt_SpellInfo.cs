/*
 * Reads spell text rows of SpellID, name and description, keeping both texts as split, and looks
 * records up by SpellID.
 */
namespace DORTATIA
{
    public class Txt_SpellInfoData
    {
        public int SpellID;               //스킬 번호.
        public string Name;             //이름.
        public string Des;              //설명.
    }

    public class Txt_SpellInfo : CSVLoader<Txt_SpellInfoData>
    {
        public Txt_SpellInfo()
            : base("Txt_SpellInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int column = 0;

            Txt_SpellInfoData data = new Txt_SpellInfoData();
            // int.Parse throws FormatException on a non-integer id, and a repeated SpellID makes
            // Add throw.
            data.SpellID = int.Parse(_stat[column++]);
            data.Name = _stat[column++];
            data.Des = _stat[column++];
           
            _dictionary.Add(data.SpellID, data);
        }

        public Txt_SpellInfoData GetTxtSpellInfoData(int index)
        {
            Txt_SpellInfoData data;
            // An unknown index fails ContainsKey, so the method returns null.
            if (_dictionary.ContainsKey(index) && _dictionary.TryGetValue(index, out data))
                return data;

            return null;
        }
    }
}
