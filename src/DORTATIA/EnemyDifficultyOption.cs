namespace DORTATIA
{
	public partial class DataManager
	{
		/// <summary>
		/// Enemy difficulty option that ObjectSkillSlot scales a PvP opponent's skill values by.
		/// This version's options (GameOptions) hold no such setting, so it is always Normal,
		/// which keeps the table's values.
		/// </summary>
		public static eGameDifficulty GetEnemyDifficultyOption()
		{
			return eGameDifficulty.eNormal;
		}
	}
}
