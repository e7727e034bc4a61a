/*
 * Reads the account defaults table through the CSV loader base and keeps its one row: starting
 * gold and cash, a power value for each game mode, and the skill and item storage counts.
 */
namespace DORTATIA
{
    public class AccountSetInfoData
    {
        public int Def_Gold;
        public int Def_Cash;
        public int Def_AdventurePower;
        public int Def_DungeonPower;
        public int Def_ArenaPower;
        public int Def_GuildRacePower;
        public int Def_GuildMatchUpPower;
        public int Def_SkillStorageCount;
        public int Def_ItemStorageCount;

        public AccountSetInfoData()
        {
        }
    }


    public class AccountSetInfo : CSVLoader<AccountSetInfoData>
    {

        public AccountSetInfo() : base("AccountSetInfo", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Columns are read left to right by the running index, so the field order here must match
        /// the table's column order; a column inserted in the table shifts every later field.
        /// </summary>
        public override void SetData(ref string[] column_)
        {
            int index = 0;
            AccountSetInfoData info = new AccountSetInfoData();

            info.Def_Gold  = ParseInt   (column_[index++]);
            info.Def_Cash  = ParseInt(column_[index++]);
            info.Def_AdventurePower  = ParseInt(column_[index++]);
            info.Def_DungeonPower  = ParseInt(column_[index++]);
            info.Def_ArenaPower  = ParseInt(column_[index++]);
            info.Def_GuildRacePower  = ParseInt(column_[index++]);
            info.Def_GuildMatchUpPower  = ParseInt(column_[index++]);
            info.Def_SkillStorageCount  = ParseInt(column_[index++]);
            info.Def_ItemStorageCount = ParseInt(column_[index++]);

            // The key is always 0, so only one row is kept; a second data row would make
            // Dictionary.Add throw because that key already exists.
            _dictionary.Add(0, info);
        }
    }
}
