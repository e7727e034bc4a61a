namespace DORTATIA
{
	// Text ids of the source-shaped files, for TableManager.GetTxtMessage(int) and
	// GetTxtClientMessage(int); the decompiler-shaped files pass the same ids as literals.
	// Where such a literal shows the id of the same message, the member takes it; the eTEXTID
	// members are rows 0 to 8 of Txt_MessageInfo, and the others have free ids with rows of their own.

	/// <summary>
	/// Guild texts (UIPanel_GuildMain.Buff.cs).
	/// </summary>
	public enum eTEXTID
	{
		GUILD_35,
		GUILD_41,
		GUILD_50,
		GUILD_53,
		GUILD_54,
		GUILD_55,
		GUILD_56,
		GUILD_71,
		GUILD_86,
	}

	/// <summary>
	/// Stage HUD texts (UIPanel_StageHUD.cs).
	/// </summary>
	public enum eTextMessage
	{
		/// <summary> guild race panel name, as UIPanel_TopMenu </summary>
		E_TXT_SYSTEM_GUILD_RACE_TITLE = 12051,
		/// <summary> guild buff toggle while the buffs are hidden </summary>
		E_TXT_SYSTEM_GUILD_SKILL_2 = 20498,
		/// <summary> guild buff toggle while the buffs are shown </summary>
		E_TXT_SYSTEM_GUILD_SKILL_3 = 20499,
		/// <summary> play count suffix of the auto start counter, as UIPanel_StageResultClear </summary>
		E_TXT_SYSTEM_ADVENTURE_START_BUTTON = 20948,
		/// <summary> guild race score suffix, as UIPanel_GuildRaceResult </summary>
		E_TXT_SYSTEM_GUILD_RACE_TITLE_1 = 20267,
	}

	/// <summary>
	/// Client texts (UIPopup_ThreeButton.cs); UIPopup_OneButton and UIPopup_TwoButton pass the
	/// same ids for their title and buttons.
	/// </summary>
	public enum eClientMessage
	{
		Txt_Lobby_GiftMessage,
		Txt_Popup_Button_OK = 1,
		Txt_Popup_Button_Cancel = 2,
		Txt_Popup_TitleSmall = 3,
	}

	/// <summary>
	/// Texts of the continuous adventure check (cContinuousAdventureData.cs); UIManager.CheckMoney
	/// shows the same gold shortage message.
	/// </summary>
	public enum eTxtMessage_Index
	{
		/// <summary> repeat start of a stage not yet cleared </summary>
		Common_Error_ServiceExceed = 20999,
		Shortage_Gold_Desc = 20720,
		Shortage_Go_Shop_Desc = 20769,
	}
}
