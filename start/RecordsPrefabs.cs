// The start: prefab content of the record screens that the code finds in them (prefabs are not written; the
// engine stand-in makes them blank placeholders, shaped here).
using System.Reflection;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the record, mission and mail screens' prefabs that their code counts on (the toggles of each tab group, the
	// reward panel's background parts), as the editor made them.
	public static class RecordsPrefabs
	{
		static void Toggles(GameObject prefab, string group, params int[] counts)
		{
			string[] groups = group.Split(',');
			for (int g = 0; g < groups.Length; g++)
			{
				ToggleGroup toggleGroup = prefab.transform.Find(groups[g]).gameObject.AddComponent<ToggleGroup>();
				for (int i = 1; i <= counts[g]; i++)
					prefab.transform.Find(groups[g] + "/Toggle_" + i.ToString("00")).gameObject.AddComponent<Toggle>().group = toggleGroup;
			}
		}

		// a list's reuse scroll and its cell size
		static void Scroll(GameObject prefab, string path)
		{
			ReuseScroll reuse = prefab.transform.Find(path).gameObject.AddComponent<ReuseScroll>();
			typeof(ReuseScroll).GetField("_cellSize", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reuse, new Vector2(100f, 100f));
		}

		public static void Register()
		{
			Player.RegisterPrefab("UI_Panel_RecordSkill", prefab =>
			{
				Toggles(prefab, "ToggleGroup_SkillClass,ToggleGroup_Special1,ToggleGroup_Special2,ToggleGroup_Normal1,ToggleGroup_Normal2,ToggleGroup_Normal3", (int)eRecordSkillCategory.Max, 7, 7, 6, 7, 3);
				Scroll(prefab, "Panel_SkillList/Mask_SkillList");
			});
			Player.RegisterPrefab("UI_Panel_RecordItem", prefab =>
			{
				Toggles(prefab, "ToggleGroup_EquipClass,ToggleGroup_Special1,ToggleGroup_Special2,ToggleGroup_Weapon,ToggleGroup_Armor,ToggleGroup_Accessory,ToggleGroup_Material", (int)eRecordItemCategory.Max, 4, 4, 6, 3, 4, 2);
				Scroll(prefab, "Panel_EquipList/Mask_EquipList");
			});
			// a reward slot's board has its art (the code renames its sprite)
			Player.RegisterPrefab("UI_Entry_RecordRewardSlot", prefab => prefab.transform.Find("Image_Board").gameObject.AddComponent<Image>().sprite = Sprite.Create(null, new Rect(0f, 0f, 2f, 2f), Vector2.zero));
			Player.RegisterPrefab("UI_Popup_RecordGroupReward", prefab => Scroll(prefab, "Panel_Popup/Group_Reward_List/Mask"));
			Player.RegisterPrefab("UI_Panel_RecordReward", prefab =>
			{
				Toggles(prefab, "Panel_Popup/ToggleGroup_01", (int)eRecordRewardCategory.Max);
				Scroll(prefab, "Panel_Popup/Panel_List/Mask");
				for (int i = 0; i < 4; i++)
					prefab.transform.Find("Panel_Popup/Group_Background/Image_" + i).gameObject.AddComponent<Image>();
			});
			// the missions' tabs and the mails' tabs, one on at a time
			Player.RegisterPrefab("UI_Panel_MissionMain", prefab =>
			{
				ToggleGroup group = prefab.transform.Find("ToggleGroup_Mission").gameObject.AddComponent<ToggleGroup>();
				for (int i = 0; i < 6; i++)
					prefab.transform.Find("ToggleGroup_Mission/Toggle_Tab_" + i).gameObject.AddComponent<Toggle>().group = group;
			});
			Player.RegisterPrefab("UI_Panel_MailMain", prefab =>
			{
				ToggleGroup group = prefab.transform.Find("ToggleGroup_Post").gameObject.AddComponent<ToggleGroup>();
				foreach (string tab in new[] { "Toggle_Nomal", "Toggle_Goods", "Toggle_Point", "Toggle_Gacha" })
					prefab.transform.Find("ToggleGroup_Post/" + tab).gameObject.AddComponent<Toggle>().group = group;
			});
		}
	}
}
