// The start: prefab content of the guild screens that their code counts on (prefabs are not written; the engine
// stand-in makes them blank placeholders, shaped here).
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the guild and friends screens' prefabs, as the editor made them.
	public static class GuildPrefabs
	{
		// the toggles of a tab group, one on at a time
		static void Group(GameObject prefab, string group, string prefix, int count)
		{
			ToggleGroup toggleGroup = prefab.transform.Find(group).gameObject.AddComponent<ToggleGroup>();
			for (int i = 1; i <= count; i++)
				prefab.transform.Find(group + "/" + prefix + i.ToString("00")).gameObject.AddComponent<Toggle>().group = toggleGroup;
		}

		public static void Register()
		{
			// the guild's tabs, its info's and its request's tabs; the history's first tab (all of it) is the one on when the screen opens
			Player.RegisterPrefab("UI_Panel_GuildMain", prefab =>
			{
				Group(prefab, "Panel_GuildMain/ToggleGroup_Guild", "Toggle_GuildTab_", 5);
				Group(prefab, "Panel_GuildMain/Panel_Guild_Main/Panel_Guild_Info/ToggleGroup_Info", "Toggle_Tab_", 3);
				Group(prefab, "Panel_GuildRequest/Panel_Request/ToggleGroup_Menu", "Toggle_GuildTab_", 2);
				Group(prefab, "Panel_GuildMain/Panel_Guild_History/ToggleGroup_Talk", "Toggle_GuildTab_", 3);
				prefab.transform.Find("Panel_GuildMain/Panel_Guild_History/ToggleGroup_Talk/Toggle_GuildTab_01").gameObject.GetComponent<Toggle>().isOn = true;
			});
			// a visited guild's tabs and its info's tabs
			Player.RegisterPrefab("UI_Panel_GuildVisit", prefab =>
			{
				Group(prefab, "ToggleGroup_Guild", "Toggle_GuildTab_", 2);
				Group(prefab, "Panel_Guild_Main/Panel_Guild_Info/ToggleGroup_Info", "Toggle_Tab_", 2);
			});
			// the friends' tabs (friends, outside friends, requests, invitations)
			Player.RegisterPrefab("UI_Panel_FriendMain", prefab => Group(prefab, "ToggleGroup_FriendTab", "Toggle_FriendTab_", 4));
			// the match-up history's prefab is named apart from its script
			Player.RegisterPrefab("UI_Popup_GuildMatchHistory", prefab => prefab.AddComponent<UIPopup_GuildMatchUpHistory>());
			// the match-up rewards' tabs (the day's results, the season's) and their season list's (ranks, honor): they open
			// on the day's results and the ranks
			Player.RegisterPrefab("UI_Popup_GuildMatchUpReward", prefab =>
			{
				ToggleGroup main = prefab.transform.Find("Panel_Popup/ToggleGroup_Main").gameObject.AddComponent<ToggleGroup>();
				ToggleGroup list = prefab.transform.Find("Panel_Popup/Group_Reward_List/ToggleGroup_List").gameObject.AddComponent<ToggleGroup>();
				foreach (string tab in new[] { "Toggle_Rank", "Toggle_Friend" })
					prefab.transform.Find("Panel_Popup/ToggleGroup_Main/" + tab).gameObject.AddComponent<Toggle>().group = main;
				foreach (string tab in new[] { "Toggle_Rank", "Toggle_Honor" })
					prefab.transform.Find("Panel_Popup/Group_Reward_List/ToggleGroup_List/" + tab).gameObject.AddComponent<Toggle>().group = list;
				main.transform.Find("Toggle_Rank").GetComponent<Toggle>().isOn = true;
				list.transform.Find("Toggle_Rank").GetComponent<Toggle>().isOn = true;
			});
		}
	}
}
