// The start: prefab content of the guild screens that their code counts on (prefabs are not written; the engine
// stand-in makes them blank placeholders, shaped here).
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the guild screens' prefabs, as the editor made them.
	public static class GuildPrefabs
	{
		public static void Register()
		{
			// the history's first tab (all of it) is the one on when the screen opens
			Player.RegisterPrefab("UI_Panel_GuildMain", prefab =>
				prefab.transform.Find("Panel_GuildMain/Panel_Guild_History/ToggleGroup_Talk/Toggle_GuildTab_01").gameObject.AddComponent<Toggle>().isOn = true);
			// the match-up history's prefab is named apart from its script
			Player.RegisterPrefab("UI_Popup_GuildMatchHistory", prefab => prefab.AddComponent<UIPopup_GuildMatchUpHistory>());
			// the match-up rewards open on the day's results
			Player.RegisterPrefab("UI_Popup_GuildMatchUpReward", prefab =>
				prefab.transform.Find("Panel_Popup/ToggleGroup_Main/Toggle_Rank").gameObject.AddComponent<Toggle>().isOn = true);
		}
	}
}
