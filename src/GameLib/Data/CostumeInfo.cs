/*
 * Holds a costume row copied from a CostumeInfoStruct: index, use type, target character, attack,
 * defence and health bonuses, and display strings. Max_StackCount is never copied, so it stays 0.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class CostumeInfo
    {
        /// <summary>
        /// The struct is read through ref and nothing is written back to it.
        /// </summary>
        public CostumeInfo(ref CostumeInfoStruct rhs)
        {
            Costume_Index = rhs.Costume_Index;
            Use_Type = rhs.Use_Type;
            Character_Target = rhs.Character_Target;
            Add_AttackPoint = rhs.Add_AttackPoint;
            Add_DefencePoint = rhs.Add_DefencePoint;
            Add_HealthPoint = rhs.Add_HealthPoint;
            Des = rhs.Des;
            Modeling = rhs.Modeling;
            Icon = rhs.Icon;
        }

        public int Costume_Index { get; private set; }
        public eCostumeUseType Use_Type { get; private set; }
        public int Max_StackCount { get; private set; }
        public eCharacterTarget Character_Target { get; private set; }
        public int Add_AttackPoint { get; private set; }
        public int Add_DefencePoint { get; private set; }
        public int Add_HealthPoint { get; private set; }
        public string Des { get; private set; }
        public string Modeling { get; private set; }
        public string Icon { get; private set; }
    }
}
