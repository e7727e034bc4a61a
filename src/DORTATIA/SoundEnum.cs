namespace DORTATIA
{
	// Sound info indexes (SoundInfo table) of the source-shaped files, for SoundManager.PlaySFX.

	/// <summary>
	/// Voice lines (CharacterObject.cs). Each character holds six voices from 3001 (Ed), 3007
	/// (Siren), 3013 (Cain), 3019 (Rena): the first two are the ones UIPanel_CharacterCreate plays,
	/// the fifth and sixth are death and level up (CharacterObject.PlayVoiceDeath/LevelUp), which
	/// leaves the third and fourth for the clear lines.
	/// </summary>
	public static class SoundResource
	{
		public const int Voice_Ed_Battle_Start_1 = 3001;
		public const int Voice_Ed_Battle_Start_2 = 3002;
		public const int Voice_Ed_Battle_Clear_1 = 3003;
		public const int Voice_Ed_Battle_Clear_2 = 3004;
		public const int Voice_Siren_Battle_Start_1 = 3007;
		public const int Voice_Siren_Battle_Start_2 = 3008;
		public const int Voice_Siren_Battle_Clear_1 = 3009;
		public const int Voice_Siren_Battle_Clear_2 = 3010;
		public const int Voice_Cain_Battle_Start_1 = 3013;
		public const int Voice_Cain_Battle_Start_2 = 3014;
		public const int Voice_Cain_Battle_Clear_1 = 3015;
		public const int Voice_Cain_Battle_Clear_2 = 3016;
		public const int Voice_Rena_Battle_Start_1 = 3019;
		public const int Voice_Rena_Battle_Start_2 = 3020;
		public const int Voice_Rena_Battle_Clear_1 = 3021;
		public const int Voice_Rena_Battle_Clear_2 = 3022;
	}

	// The two enums below have no literal counterpart in the decompiler-shaped files, so their
	// members carry no known index.

	/// <summary>
	/// Top menu money update sounds (UIPanel_TopMenu.cs).
	/// </summary>
	public enum eSFXKind
	{
		InfoUpdate_Gold,
		InfoUpdate_Cash,
		InfoUpdate_FriendShipPoint,
		InfoUpdate_StagePower,
	}

	/// <summary>
	/// UI sounds (UIPopup_RewardConfirm.cs, UIPopup_SkillSelect.cs).
	/// </summary>
	public enum UI_SFX
	{
		UI_DUNGEON_POWER,
		UI_CONTRIBUTE_POINT,
		UI_SKILLSELECT_CARD,
	}
}
