// The start: prefab content of the dungeon, arena and guild race screens that the code finds in them (prefabs are not written;
// the engine stand-in makes them blank placeholders, shaped here).
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the dungeon, arena and guild race screens' prefabs that their code counts on, as the editor made them.
	public static class ContentsPrefabs
	{
		// the toggles of a group, one on at a time (the other prefab shapes use it too)
		internal static void Group(GameObject prefab, string group, params string[] toggles)
		{
			ToggleGroup toggleGroup = prefab.transform.Find(group).gameObject.AddComponent<ToggleGroup>();
			foreach (string toggle in toggles)
				prefab.transform.Find(group + "/" + toggle).gameObject.AddComponent<Toggle>().group = toggleGroup;
		}

		// a button's editor listener: the target's public handler of that name
		static void Listen(GameObject prefab, string button, Object target, string method)
		{
			Player.AddPersistentListener(prefab.transform.Find(button).GetComponent<Button>().onClick, target, method);
		}

		public static void Register()
		{
			// the arena's tabs (rank, friends, hall of fame) and the sub-tabs of its rank and hall of fame lists
			Player.RegisterPrefab("UI_Panel_Arena", prefab =>
			{
				Group(prefab, "ToggleGroup_Arena", "Toggle_Rank", "Toggle_Friend", "Toggle_Honor");
				Group(prefab, "Panel_RankList/Group_Battle", "Button_Rank", "Button_Successive");
				Group(prefab, "Panel_RankList/Group_HOF", "Button_HOFPrevious", "Button_HOF");
				// the season rewards' claim buttons, wired to the panel's handlers
				UIPanel_Arena arena = prefab.AddComponent<UIPanel_Arena>();
				Listen(prefab, "Panel_MyInfo/Button_WinReward", arena, "OnClick_BtnWinReward");
				Listen(prefab, "Panel_MyInfo/Button_CompeteReward", arena, "OnClick_BtnCompeteReward");
			});
			// the arena rewards' tabs (the ranks', the plays') and close button, wired to the popup's handlers
			Player.RegisterPrefab("UI_Popup_ArenaReward", prefab =>
			{
				UIPopup_ArenaReward popup = prefab.AddComponent<UIPopup_ArenaReward>();
				Listen(prefab, "Panel_Popup/Button_BattleRank", popup, "OnClick_BtnBattleRank");
				Listen(prefab, "Panel_Popup/Button_PlayRank", popup, "OnClick_BtnPlayRank");
				Listen(prefab, "Panel_Popup/Button_Close", popup, "OnClick_BtnClose");
			});
			// a stage's skill ranking: its stage info, active and passive tabs
			Player.RegisterPrefab("UI_Panel_StageSkillRank", prefab => Group(prefab, "Panel_Popup/ToggleGroup_Position", "Toggle_Notice", "Toggle_Active", "Toggle_Passive"));
			// the guild race's tabs: the guilds' ranking, the members' and the last season's
			Player.RegisterPrefab("UI_Panel_GuildRaceDetail", prefab => Group(prefab, "Panel_List/ToggleGroup_Menu", "Toggle_Rank", "Toggle_Member", "Toggle_Before"));
			// the story dungeon's difficulty tabs
			Player.RegisterPrefab("UI_Panel_StoryDungeon", prefab => Group(prefab, "ToggleGroup_StoryDungeonDifficulty", "Toggle_Easy", "Toggle_Normal", "Toggle_Hard", "Toggle_Hell"));
			// the collecting dungeon's tabs: a toggle a weekday, Monday's first, and one a difficulty up to the very hard
			Player.RegisterPrefab("UI_Panel_CollectingDungeon", prefab =>
			{
				ToggleGroup days = prefab.transform.Find("ToggleGroup_DailyTab").gameObject.AddComponent<ToggleGroup>();
				for (eWeekType day = eWeekType.Monday; day < eWeekType.Max; day++)
					prefab.transform.Find("ToggleGroup_DailyTab/Toggle_" + day).gameObject.AddComponent<Toggle>().group = days;
				ToggleGroup difficulties = prefab.transform.Find("ToggleGroup_Diffuculty").gameObject.AddComponent<ToggleGroup>();
				for (STAGE_DIFFICULTY difficulty = STAGE_DIFFICULTY.Easy; difficulty <= STAGE_DIFFICULTY.VeryHard; difficulty++)
					prefab.transform.Find("ToggleGroup_Diffuculty/Toggle_" + difficulty).gameObject.AddComponent<Toggle>().group = difficulties;
			});
			// each skill button of the arena HUD holds its cool time, as the stage HUD's does
			Player.RegisterPrefab("UI_Panel_ArenaHUD", Program.SkillButtons);
		}
	}
}
