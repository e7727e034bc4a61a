// The start: prefab content of the adventure's stages, the stage start's popups and the story cut scene that the code
// finds in them (prefabs are not written; the engine stand-in makes them blank placeholders, shaped here).
using System.IO;
using System.Reflection;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	// The shapes of the stage screens' prefabs that their code counts on, as the editor made them.
	public static class StagePrefabs
	{
		public static void Register()
		{
			// an adventure stage's lock is an image over the stage
			Player.RegisterPrefab("UI_Entry_AdventureStage", prefab => prefab.transform.Find("Panel_Lock").gameObject.AddComponent<Image>());
			// the re-challenge's confirm button and a recommended skill's button have their tap sounds
			Player.RegisterPrefab("UI_Popup_StageStartCheck", prefab => HeroesPrefabs.Sound(prefab, "Panel_Popup/Button_Confirm"));
			Player.RegisterPrefab("UI_Entry_SkillSlot", prefab => HeroesPrefabs.Sound(prefab, "Button"));
			// a story act's cut scene (StoryInfo's CutScene_Act) holds its first chapter's pages: four of blank art
			foreach (string act in Program.Cells(Path.Combine(Player.DataRoot, "Bundles/Data/BaseLoadInfo/StoryInfo.csv"), "CutScene_Act"))
				Player.RegisterPrefab(act, prefab =>
				{
					Texture2D[] pages = new Texture2D[4];
					for (int i = 0; i < pages.Length; i++)
						pages[i] = Resources.Load<Texture2D>("CutScene/Textures/" + prefab.name + "_" + (i + 1).ToString("00"));
					CutScene_ChapterPageData chapter = prefab.transform.Find("Chapter_01").gameObject.AddComponent<CutScene_ChapterPageData>();
					typeof(CutScene_ChapterPageData).GetField("tCutSceneTexture", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(chapter, pages);
				});
		}
	}
}
