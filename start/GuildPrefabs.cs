// The start: prefab content of the guild screen that its code counts on (prefabs are not written; the engine
// stand-in makes them blank placeholders, shaped here).
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the guild screen's prefab, as the editor made them.
	public static class GuildPrefabs
	{
		public static void Register()
		{
			// the history's first tab (all of it) is the one on when the screen opens
			Player.RegisterPrefab("UI_Panel_GuildMain", prefab =>
				prefab.transform.Find("Panel_GuildMain/Panel_Guild_History/ToggleGroup_Talk/Toggle_GuildTab_01").gameObject.AddComponent<Toggle>().isOn = true);
		}
	}
}
