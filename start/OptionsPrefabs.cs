// The start: prefab content of the lobby's and the battle's option popups that the code finds in them (prefabs are not written; the
// engine stand-in makes them blank placeholders, shaped here).
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shape of the option popup's prefab that its code counts on: each setting's toggles in a group, one on at a time,
	// as the editor made them.
	public static class OptionsPrefabs
	{
		public static void Register()
		{
			// frame, graphic quality and resolution; camera, don't sleep, vibration and camera shake; push and night push
			Player.RegisterPrefab("UI_Popup_LobbyOption", prefab =>
			{
				foreach (string group in new[] { "Frame", "Graphic" })
					ContentsPrefabs.Group(prefab, "Panel_Popup/Group_Nomal/ToggleGroup_" + group, "Toggle_High", "Toggle_Middle", "Toggle_Low");
				ContentsPrefabs.Group(prefab, "Panel_Popup/Group_Nomal/ToggleGroup_Resolution", "Toggle_High", "Toggle_Low");
				ContentsPrefabs.Group(prefab, "Panel_Popup/Group_Game/ToggleGroup_Camera", "Toggle_High", "Toggle_Low");
				foreach (string group in new[] { "Group_Game/ToggleGroup_ShotDown", "Group_Game/ToggleGroup_Alarm", "Group_Game/ToggleGroup_CameraWork", "Group_Messege/ToggleGroup_SMS", "Group_Messege/ToggleGroup_Night" })
					ContentsPrefabs.Group(prefab, "Panel_Popup/" + group, "Toggle_ON", "Toggle_OFF");
			});
			// the battle's option popup: camera, don't sleep, vibration and camera shake
			Player.RegisterPrefab("UI_Popup_StageOption", prefab =>
			{
				ContentsPrefabs.Group(prefab, "Panel_Popup/Group_Game/ToggleGroup_Camera", "Toggle_High", "Toggle_Low");
				foreach (string group in new[] { "ShotDown", "Alarm", "CameraWork" })
					ContentsPrefabs.Group(prefab, "Panel_Popup/Group_Game/ToggleGroup_" + group, "Toggle_ON", "Toggle_OFF");
			});
		}
	}
}
