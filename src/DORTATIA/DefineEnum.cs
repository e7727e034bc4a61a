namespace DORTATIA
{
	// Small enums and constants of the source-shaped files, written from their callers.

	/// <summary>
	/// Stat slots of UIPanel_OrdealTowerData; UIPanel_ExamTowerData indexes the same arrays with
	/// 0, 1 and 2.
	/// </summary>
	public enum eCharStat
	{
		HP = 0,
		ATK,
		DEF,
	}

	/// <summary>
	/// Ranking toggles of UIPanel_Arena.
	/// </summary>
	public enum eArenaMainType
	{
		Rank = 0,
		Friend,
		HOF,
		Max
	}

	/// <summary>
	/// Row of the GuildInfo table that TableManager.GetGuildInfo_InfoData reads. The table is
	/// keyed by its MaxCount column, and no caller shows which row that is.
	/// </summary>
	public enum eGuild_Info
	{
		Guild_Setting,
	}

	/// <summary>
	/// Representative characters DataManager.GetCharacterSet cycles through (0 to 3).
	/// </summary>
	public enum eIndexType
	{
		Max = 4,
	}

	public static class PreDef
	{
		/// <summary>
		/// Names of prefab children that UIEntry_CharacterInfo, UIPopup_Coupon and
		/// UIPopup_CharacterStatus find by ToString().
		/// </summary>
		public enum GameObjectName
		{
			Panel_Popup,
			Button_Cancel,
			Button_Enter,
			InputField,
			Image_KakaotalkPhoto,
			Image_Rank,
			Text_CharacterLevel,
			Text_CharacterName,
			Text_LifeValue,
			Text_AttValue,
			Text_DefValue,
			Slider_Exp,
			Slider_ExpStringValue,
		}
	}

	// Types that ObjectSkillSlot.SetSkillSlot reads from the skill table's other version.

	/// <summary>
	/// Enemy difficulty option that scales a PvP opponent's skill values (Normal keeps them).
	/// </summary>
	public enum eGameDifficulty
	{
		eSoEasy,
		eEasy,
		eNormal,
		eToughest,
	}

	public enum SKILL_GROUP
	{
	}

	public enum CROWD_CONTROL_LEVEL
	{
	}

	/// <summary>
	/// Character model kind (CharacterObject.MODEL_TYPE).
	/// </summary>
	public enum MODEL_TYPE
	{
		None,
		EMIL,
	}

	/// <summary>
	/// Stage mode (GameManager.StageMode).
	/// </summary>
	public enum eStageMode
	{
		None,
		Defence,
	}
}
