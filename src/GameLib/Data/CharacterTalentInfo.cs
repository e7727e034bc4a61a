/*
 * Holds one character talent row copied from a CharacterTalentInfoParam: its index, type with
 * value and level, activation point cost, the index of the next talent, a cash purchase flag and
 * price, an icon and a description. Unlike most records here, every property has a public setter,
 * so the row can be changed after construction.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class CharacterTalentInfo
    {
        public CharacterTalentInfo(CharacterTalentInfoParam characterTalentInfoParam)
        {
            Talent_Index = characterTalentInfoParam.TalentIndex;
            Type = characterTalentInfoParam.Type;
            Type_Value = characterTalentInfoParam.TypeValue;
            Type_Level = characterTalentInfoParam.TypeLevel;
            Active_Point = characterTalentInfoParam.ActivePoint;
            // The next-talent link is copied as a plain index, without checking that a row with it
            // exists.
            Next_Talent_Index = characterTalentInfoParam.NextTalentIndex;
            Purchase_Cash = characterTalentInfoParam.PurchaseCash;
            Cash_Pirce = characterTalentInfoParam.CashPirce;
            Icon_Resource = characterTalentInfoParam.IconResource;
            Des = characterTalentInfoParam.Des;
        }

        public int Talent_Index { get; set; }
        public eCharacterTalent Type { get; set; }
        public int Type_Value { get; set; }
        public int Type_Level { get; set; }
        public int Active_Point { get; set; }
        public int Next_Talent_Index { get;  set; }
        public bool Purchase_Cash { get; set; }
        public int Cash_Pirce { get; set; }
        public string Icon_Resource { get; set; }
        public string Des { get; set; }
    }
}
