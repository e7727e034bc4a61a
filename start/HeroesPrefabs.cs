// The start: prefab content of the hero screens that the code finds in them (prefabs are not written; the
// engine stand-in makes them blank placeholders, shaped here).
using System.Reflection;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the hero screens' prefabs that their code counts on (the toggles of a tab group, a list's sort
	// buttons and scroll, a button's tap sound), as the editor made them.
	public static class HeroesPrefabs
	{
		static void Children<T>(GameObject prefab, string group, int count, string prefix) where T : Component
		{
			for (int i = 1; i <= count; i++)
			{
				string path = group + "/" + prefix + i.ToString("00");
				prefab.transform.Find(path).gameObject.AddComponent<T>();
				if (typeof(T) == typeof(Button))
					Sound(prefab, path);
			}
		}

		// a button's tap sound: the PlaySound of a SoundInfo row
		internal static void Sound(GameObject prefab, string path)
		{
			PlaySound sound = prefab.transform.Find(path).gameObject.AddComponent<PlaySound>();
			typeof(PlaySound).GetField("_soundIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sound, 1);
		}

		// a list's category and sub-category tabs, its two sort buttons and its reuse scroll's cell size
		static void List(GameObject prefab, string list, string scroll, params int[] tabs)
		{
			Children<Toggle>(prefab, list + "/ToggleGroup_Category", tabs[0], "Toggle_Category_");
			string[] groups = scroll == "Mask_MySkillList" ? new[] { "All", "Active", "Passive", "Material" } : new[] { "Weapon", "Armor", "Accessory", "Material", "Costume" };
			for (int i = 0; i < groups.Length; i++)
				Children<Toggle>(prefab, list + "/ToggleGroup_SubCategory_" + groups[i], tabs[i + 1], "Toggle_SubCategory_");
			Children<Button>(prefab, list + "/Group_SortButton", (int)eSortOrderType.Max, "Button_Sort_");
			ReuseScroll reuse = prefab.transform.Find(list + "/" + scroll).gameObject.AddComponent<ReuseScroll>();
			typeof(ReuseScroll).GetField("_cellSize", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reuse, new Vector2(100f, 10f));
		}

		static void SkillList(GameObject prefab, string list)
		{
			List(prefab, list, "Mask_MySkillList", (int)eSkillCategory.Max, (int)eSkillSubCategory_All.Max, (int)eSkillSubCategory_Active.Max, (int)eSkillSubCategory_Passive.Max, (int)eSkillSubCategory_Material.Max);
		}

		static void ItemList(GameObject prefab, string list, string scroll)
		{
			List(prefab, list, scroll, (int)eItemCategory.Max, (int)eItemSubCategory_Weapon.Max, (int)eItemSubCategory_Armor.Max, (int)eItemSubCategory_Accessory.Max, (int)eItemSubCategory_Material.Max, (int)eItemSubCategory_Costume.Max);
		}

		public static void Register()
		{
			Player.RegisterPrefab("UI_Panel_SkillMain", prefab =>
			{
				Children<Toggle>(prefab, "Panel_MySkillSet/ToggleGroup_MySkillSet", 3, "Toggle_Deck");
				SkillList(prefab, "Panel_MySkillList");
				for (int i = 1; i <= 6; i++)
					Sound(prefab, "Panel_MySkillSet/Panel_SkillInformation/Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_" + i.ToString("00") + "/Button");
				for (int i = 1; i <= 3; i++)
					Sound(prefab, "Panel_MySkillSet/Panel_SkillInformation/Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_" + i.ToString("00") + "/Button");
			});
			Player.RegisterPrefab("UI_Panel_SkillUpgrade", prefab =>
			{
				SkillList(prefab, "Panel_SkillMaterialList");
				for (int i = 1; i <= 6; i++)
					Sound(prefab, "Panel_SkillReinforce/Item_SourceSkill_" + i.ToString("00") + "/Button");
			});
			Player.RegisterPrefab("UI_Panel_ItemMain", prefab =>
			{
				Children<Toggle>(prefab, "Panel_MyItemSet/ToggleGroup_MyItemSet", 3, "Toggle_Deck");
				ItemList(prefab, "Panel_MyItemList", "Mask_MyItemList");
			});
			Player.RegisterPrefab("UI_Panel_ItemUpgrade", prefab =>
			{
				ItemList(prefab, "Panel_ItemList", "Mask_ItemList");
				for (int i = 1; i <= 6; i++)
					Sound(prefab, "Panel_ItemReinforceSet/Item_Source_" + i.ToString("00") + "/Button");
			});
			Player.RegisterPrefab("UI_Panel_CharacterCostume", prefab =>
			{
				Children<Toggle>(prefab, "Panel_CharacterPortrait/ToggleGroup_CharacterPortrait", (int)Packet.DataType.eCharacterTarget.Max, "Toggle_Character_");
				Children<Toggle>(prefab, "Panel_List/ToggleGroup_Costume", (int)eCharacterCostumeTab.Having + 1, "Toggle_Costume_");
			});
			// the reinforce, promotion and evolution shows' sounds: the materials' slots, the confirm and the result
			Player.RegisterPrefab("UI_Popup_ItemReinforce", prefab =>
			{
				foreach (string path in new[] { "Group_Confirm", "Group_Result", "Group_Confirm/Item_SourceSkill_01", "Group_Confirm/Item_SourceSkill_02", "Group_Confirm/Item_SourceSkill_03", "Group_Confirm/Item_SourceSkill_04", "Group_Confirm/Item_SourceSkill_05", "Group_Confirm/Item_SourceSkill_06" })
					Sound(prefab, path);
			});
			Player.RegisterPrefab("UI_Popup_SkillReinforce", prefab =>
			{
				foreach (string group in new[] { "Group_Confirm", "Group_Result" })
				{
					Sound(prefab, group);
					for (int i = 1; i <= 6; i++)
						Sound(prefab, group + "/Item_SourceSkill_" + i.ToString("00"));
				}
			});
			// the gambles' shows: the reveal and each card of an eleven
			foreach (string popup in new[] { "UI_Popup_GambleSkillOne", "UI_Popup_GambleItemOne" })
				Player.RegisterPrefab(popup, prefab => Sound(prefab, "Group_GambleEvent"));
			foreach (string kind in new[] { "Skill", "Item" })
				Player.RegisterPrefab("UI_Popup_Gamble" + kind + "Eleven", prefab =>
				{
					Sound(prefab, "Group_GambleEvent");
					for (int i = 1; i <= 11; i++)
						Sound(prefab, "Group_GambleEvent/Group_SkillIconSet/Root_" + kind + "Entity_" + i.ToString("00"));
				});
			foreach (string popup in new[] { "UI_Popup_ItemPromotion", "UI_Popup_SkillCombine", "UI_Popup_ItemEvolution" })
				Player.RegisterPrefab(popup, prefab =>
				{
					Sound(prefab, "Group_Confirm");
					Sound(prefab, "Group_Result");
				});
			foreach (string entry in new[] { "UI_Entry_SkillEntity", "UI_Entry_ItemEntity", "UI_Entry_ItemSlot" })
				Player.RegisterPrefab(entry, prefab => Sound(prefab, "Button"));
			// the item detail's windows each hold an item entity, with its button's tap sound
			Player.RegisterPrefab("UI_Panel_ItemDetail", prefab =>
			{
				Sound(prefab, "ItemInfo_Left/UI_Entry_ItemEntity/Button");
				Sound(prefab, "ItemInfo_Right/UI_Entry_ItemEntity/Button");
			});
		}
	}
}
