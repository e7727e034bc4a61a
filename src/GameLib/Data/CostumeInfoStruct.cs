/*
 * A costume row: index, use type and target enums, three added stat points as ints, and
 * description, modeling and icon strings.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public struct CostumeInfoStruct
    {
        public int Costume_Index;
        public eCostumeUseType Use_Type;
        public eCharacterTarget Character_Target;
        public int Add_AttackPoint;
        public int Add_DefencePoint;
        public int Add_HealthPoint;
        public string Des;
        public string Modeling;
        public string Icon;
    }
}
