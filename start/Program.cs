// The start: does the Unity player's part. It sets the engine stand-in's data root and host map, starts the
// servers' stand-in on 127.0.0.1 (unless given a server address), registers for each scene that the code loads
// the root objects that the code finds in it, loads WM_Logo and runs the loop by typed commands (Commands.cs).
//   dotnet run --project start [-- --server HOST:PORT] [--data DATA_FOLDER] [--player PLAYER_FOLDER]
// (the player folder holds the device's PlayerPrefs and bundle cache; give each run that must not share them its own)
using System;
using System.Collections.Generic;
using System.IO;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	public static class Program
	{
		static readonly List<GameObject> s_roots = new List<GameObject>();

		public static int Main(string[] args)
		{
			string address = null, dataRoot = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--server")
					address = args[i + 1];
				else if (args[i] == "--data")
					dataRoot = args[i + 1];
				else if (args[i] == "--player")
					Player.PlayerFolder = Path.GetFullPath(args[i + 1]);
			}
			dataRoot = dataRoot ?? GameServer.Program.FindDataRoot();
			if (dataRoot == null)
			{
				Console.Error.WriteLine("start: no data folder found; run it from the checkout or give --data DATA_FOLDER.");
				return 1;
			}
			GameServer.Server server = null;
			if (address == null)
			{
				server = new GameServer.Server(dataRoot);
				address = "127.0.0.1:" + server.Start();
				// stage power refills in the game's time, as the client counts it
				DateTime started = DateTime.Now;
				GameServer.GameService.PowerClock = () => started.AddSeconds(Time.realtimeSinceStartup);
			}
			Setup(dataRoot, address);
			Console.WriteLine("WM_Logo loaded; servers at " + address + ". Commands: screen, click PATH, toggle PATH, type PATH TEXT, slide PATH VALUE, key NAME, wait SECONDS, quit.");
			Commands commands = new Commands(Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null && commands.Run(line))
			{
			}
			if (!Player.QuitRequested)
				Player.Quit();
			if (server != null)
				server.Stop();
			return 0;
		}

		// each skill button of a battle HUD holds its cool time, with the time text and the blocking image it shows;
		// its editor listener hands a tap to the cool time with its slot
		internal static void SkillButtons(GameObject prefab)
		{
			for (int i = 0; i < 6; i++)
			{
				Transform button = prefab.transform.Find("Panel_SkillBtn/Button_" + i);
				CoolTime coolTime = button.gameObject.AddComponent<CoolTime>();
				coolTime._TextCoolTime = button.Find("Text_CoolTime").gameObject;
				coolTime._Block_UI = button.Find("Image_Block").gameObject;
				Player.AddPersistentListener(button.GetComponent<Button>().onClick, coolTime, "ButtonClick", i);
			}
		}

		/// <summary>Sets up the player as the device would be at launch and loads the first scene, WM_Logo.</summary>
		public static void Setup(string dataRoot, string serverAddress)
		{
			Player.DataRoot = dataRoot;
			Player.HostMap["*.example"] = serverAddress;
			Player.RegisterScene("WM_Logo", () =>
			{
				GameObject canvas = Root("UI_Canvas_Logo", typeof(UICanvas_Logo));
				Child(canvas, "UI_Panel_Logo", typeof(UIPanel_Logo));
				Child(canvas, "UI_Popup_AndroidPermission", typeof(UIPopup_AndroidPermission)).SetActive(false);
				Wake();
			});
			Player.RegisterScene("WM_Start", () =>
			{
				GameObject canvas = Root("UI_Canvas_Start", typeof(UICanvas_Start));
				Child(canvas, "UI_Panel_StartMain", typeof(UIPanel_StartMain));
				Child(canvas, "UI_Popup_UpdatePatch", typeof(UIPopup_UpdatePatch)).SetActive(false);
				Wake();
			});
			Player.RegisterScene("WM_Loading", () =>
			{
				GameObject canvas = Root("UI_Canvas_Loading", typeof(UICanvas_Loading));
				Child(canvas, "UI_Panel_Loading", typeof(UIPanel_Loading));
				Wake();
			});
			Player.RegisterScene("WM_CharacterCreate", () =>
			{
				Root("UI_Canvas_CharacterCreate", typeof(UICanvas_CharacterCreate));
				Root("World_Canvas_CharacterCreate", typeof(WorldCanvas_CharacterCreate));
				Wake();
			});
			HeroesPrefabs.Register();
			RecordsPrefabs.Register();
			ContentsPrefabs.Register();
			GuildPrefabs.Register();
			BattlePrefabs.Register();
			OptionsPrefabs.Register();
			StagePrefabs.Register();
			// the character panel's prefab holds a toggle for each hero and each costume, in their enums' order, each kind in its group
			Player.RegisterPrefab("UI/Prefab/CharacterCreate/UI_Panel_CharacterCreate", prefab =>
			{
				Transform info = prefab.transform.Find("Panel_CharacterInformation");
				ToggleGroup heroes = info.Find("Panel_CharacterPortrait/ToggleGroup_CharacterPortrait").gameObject.AddComponent<ToggleGroup>();
				ToggleGroup costumes = info.Find("Panel_CharacterCostume/ToggleGroup_CharacterCostume").gameObject.AddComponent<ToggleGroup>();
				for (eCharacterType hero = eCharacterType.Ed; hero < eCharacterType.Max; hero++)
					info.Find("Panel_CharacterPortrait/ToggleGroup_CharacterPortrait/Toggle_" + hero).gameObject.AddComponent<Toggle>().group = heroes;
				for (eCharacterCreateCostume costume = eCharacterCreateCostume.Kingdom; costume < eCharacterCreateCostume.Max; costume++)
				{
					Transform toggle = info.Find("Panel_CharacterCostume/ToggleGroup_CharacterCostume/Toggle_" + costume);
					toggle.gameObject.AddComponent<Toggle>().group = costumes;
					toggle.Find("Background").gameObject.AddComponent<Image>();
					toggle.Find("Background/Checkmark").gameObject.AddComponent<Image>();
				}
			});
			Player.RegisterScene("WM_Lobby", () =>
			{
				Root("UI_Canvas_Lobby", typeof(UICanvas_Lobby));
				GameObject world = Root("World_Canvas_Lobby", typeof(WorldCanvas_Lobby));
				Child(world, "Node_MainLobby/CameraRoot/Camera_Lobby", typeof(Camera)).tag = "MainCamera";
				Wake();
			});
			Player.RegisterScene("WM_CutScene", () =>
			{
				GameObject canvas = Root("UI_Canvas_CutScene", typeof(UICanvas_CutScene));
				Child(canvas, "UI_Panel_CutScene", typeof(UIPanel_CutScene));
				GameObject world = Root("World_Canvas_CutScene", typeof(WorldCanvas_CutScene));
				Child(world, "World_Node_CutSceneBook", typeof(WorldNode_CutSceneBook));
				Wake();
			});
			// the stage scenes are the StageInfo table's Stage_Resource names that hold "WM_" (as SceneManager takes them)
			string[] stageInfo = File.ReadAllLines(Path.Combine(dataRoot, "Bundles/Data/BaseLoadInfo/StageInfo.csv"));
			int column = Array.IndexOf(stageInfo[0].Split(','), "Stage_Resource");
			for (int i = 1; i < stageInfo.Length && column >= 0; i++)
			{
				string[] cells = stageInfo[i].Split(',');
				if (cells.Length > column && cells[column].Contains("WM_"))
					Player.RegisterScene(cells[column], Stage);
			}
			// the lobby's new marks are images on its menu buttons
			Player.RegisterPrefab("UI_Panel_LobbyMain", prefab =>
			{
				foreach (string button in new[] { "Notice", "Hero", "Shop", "Costume", "Dungeon", "Pvp", "HotTime" })
					prefab.transform.Find("Panel_BottomButtonSet/Button_" + button + "/Image_New").gameObject.AddComponent<Image>();
				prefab.transform.Find("Panel_SideButtonSet/Button_SideMenu/Image_New").gameObject.AddComponent<Image>();
				foreach (string button in new[] { "Friends", "Guild", "Mission", "Dictionary", "Attendance", "Attendance_Event" })
					prefab.transform.Find("Panel_SideButtonSet/Group_Side/Group_Menu/Button_" + button + "/Image_New").gameObject.AddComponent<Image>();
			});
			// the top menu's mail mark, an image on its mail button of both bars
			Player.RegisterPrefab("UI_Panel_TopMenu", prefab =>
			{
				foreach (string panel in new[] { "Panel_Main", "Panel_Sub" })
					prefab.transform.Find(panel + "/Button_Mail/Image_New").gameObject.AddComponent<Image>();
			});
			// help's category tabs, one on at a time, and each category's sub-tabs (Tab_Sub_Hero_001...), one on at a time
			Player.RegisterPrefab("UI_Panel_HelpMain", prefab =>
			{
				Transform grid = prefab.transform.Find("Panel_Help/Group_List/Mask/Grid");
				ToggleGroup categories = grid.gameObject.AddComponent<ToggleGroup>();
				string[] tabs = { "Hero", "Skill", "Equipment", "Content", "Friend" };
				int[] subs = { 7, 7, 3, 10, 6 };
				for (int i = 0; i < tabs.Length; i++)
				{
					grid.Find("Tab_Master_" + tabs[i]).gameObject.AddComponent<Toggle>().group = categories;
					ToggleGroup group = grid.gameObject.AddComponent<ToggleGroup>();
					for (int sub = 1; sub <= subs[i]; sub++)
						grid.Find("Tab_Sub_" + tabs[i] + "_" + sub.ToString("000")).gameObject.AddComponent<Toggle>().group = group;
				}
			});
			// the shop's category tabs, one on at a time
			Player.RegisterPrefab("UI_Panel_ShopMain", prefab => ContentsPrefabs.Group(prefab, "ToggleGroup_Mission", "Toggle_Special", "Toggle_Skill", "Toggle_Gem", "Toggle_Equip", "Toggle_Stamina", "Toggle_Gold", "Toggle_Contribution"));
			// the adventure screen's prefab holds a toggle for each difficulty, in the enum's order, in one group
			Player.RegisterPrefab("UI_Panel_AdventureMain", prefab =>
			{
				ToggleGroup group = prefab.transform.Find("ToggleGroup_Diffuculty").gameObject.AddComponent<ToggleGroup>();
				for (eAdventureZoneDifficulty difficulty = eAdventureZoneDifficulty.Easy; difficulty < eAdventureZoneDifficulty.Max; difficulty++)
					prefab.transform.Find("ToggleGroup_Diffuculty/Toggle_" + difficulty).gameObject.AddComponent<Toggle>().group = group;
			});
			Player.RegisterPrefab("UI_Panel_StageHUD", prefab =>
			{
				SkillButtons(prefab);
				// the auto battle and auto skill toggles (their FX child tells which), whose editor listeners hand each
				// value to their tempAutoBattle; the auto skill toggle turns the auto battle toggle on with it
				Transform autoBattle = prefab.transform.Find("Panel_RT/Toggle_AutoBattle"), autoSkill = prefab.transform.Find("Panel_RT/Toggle_AutoSkill");
				autoBattle.Find("AutoBattle_On_FX").gameObject.SetActive(false);
				autoSkill.Find("AutoSkill_On_FX").gameObject.SetActive(false);
				Player.AddPersistentListener(autoBattle.gameObject.AddComponent<Toggle>().onValueChanged, autoBattle.gameObject.AddComponent<tempAutoBattle>(), "SetAutoBattle");
				Player.AddPersistentListener(autoSkill.gameObject.AddComponent<Toggle>().onValueChanged, autoSkill.gameObject.AddComponent<tempAutoBattle>(), "SetAutoSkillBattle");
				autoSkill.GetComponent<tempAutoBattle>().autoBattleToggleObj = autoBattle.gameObject;
				// the friend button of a stage started with a friend's help: its cool time, with the time text and the fill
				// image it shows, and its editor listener that calls the friend in
				Transform friend = prefab.transform.Find("Panel_SkillBtn/Button_Friend");
				FriendBtnCoolTime friendCoolTime = friend.gameObject.AddComponent<FriendBtnCoolTime>();
				friendCoolTime.friendBtnObj = friend.gameObject.AddComponent<Button>();
				friendCoolTime.mainImg = friend.Find("Image_Block").gameObject.AddComponent<Image>();
				friendCoolTime.timeText = friend.Find("Text_CoolTime").gameObject.AddComponent<Text>();
				Player.AddPersistentListener(friendCoolTime.friendBtnObj.onClick, friendCoolTime, "Call_Friend_Character");
			});
			// a battle object's info panel holds its eight spell icons
			Player.RegisterPrefab("Panel_BattleInfoRoot", prefab =>
			{
				for (int i = 0; i < 8; i++)
					prefab.transform.Find("Panel_SpellIconList/Image_Icon_" + i).gameObject.AddComponent<Image>();
			});
			// a hero's model (CostumeInfo's Modeling) is a "Player" body, which sets off the battle fields it enters, with
			// the trigger sphere of its attack range; a monster's model (its MonsterInfo table's Resource) is a "Monster" body;
			// each one's animator plays the clips whose lengths the battle reads
			string[] clips = { "Attack_001", "Attack_002", "Attack_003", "KBLoop_001", "KBBounce_001", "KBStand_001", "Death_001" };
			foreach (string model in Cells(Path.Combine(dataRoot, "Bundles/Data/BaseLoadInfo/CostumeInfo.csv"), "Modeling"))
				Player.RegisterPrefab(model, prefab =>
				{
					prefab.tag = "Player";
					prefab.AddComponent<Animator>().runtimeAnimatorController = Player.AnimatorController(clips);
					prefab.AddComponent<CapsuleCollider>();
					prefab.AddComponent<Rigidbody>();
					GameObject range = prefab.transform.Find("AttackRange").gameObject;
					SphereCollider sphere = range.AddComponent<SphereCollider>();
					sphere.isTrigger = true;
					sphere.radius = 20f;
					range.AddComponent<ObjectAttackable>();
				});
			foreach (string file in Directory.GetFiles(Path.Combine(dataRoot, "Bundles/Data/BattleLoadInfo"), "*.csv"))
				foreach (string model in Cells(file, "Resource"))
					Player.RegisterPrefab(model, prefab =>
					{
						prefab.tag = "Monster";
						prefab.AddComponent<Animator>().runtimeAnimatorController = Player.AnimatorController(clips);
						prefab.AddComponent<CapsuleCollider>();
					});
			Player.LoadFirstScene("WM_Logo");
		}

		// the cells of a table's column, below its header
		internal static IEnumerable<string> Cells(string file, string column)
		{
			string[] lines = File.ReadAllLines(file);
			int index = Array.IndexOf(lines[0].Split(','), column);
			for (int i = 1; i < lines.Length && index >= 0; i++)
			{
				string[] cells = lines[i].Split(',');
				if (cells.Length > index && cells[index].Length > 0)
					yield return cells[index];
			}
		}

		// a stage: the loaders on "StageSceneLoader" (in the usual mode, the current stage's data), the battle canvas,
		// the main camera under its CameraMove root, the touch target and the navigation helper; active in this order,
		// as each one's Awake finds the ones before
		static void Stage()
		{
			Root("StageSceneLoader", typeof(StageSceneLoader), typeof(StageController), typeof(MapLoader), typeof(BattleFieldLoader),
				typeof(WayPointLoader), typeof(SpawnLoader), typeof(SpawnGroupLoader), typeof(MonsterLoader))
				.GetComponent<StageSceneLoader>().sceneLoaderMode = STAGE_SCENE_LOADER_MODE.STAGE_DATA;
			GameObject camera = Root("MainCameraRoot", typeof(CameraMove));
			Child(camera, "CameraAnim/MainCamera", typeof(Camera)).tag = "MainCamera";
			Root("UI_Canvas_Battle", typeof(UICanvas_Battle));
			Root("TouchTargetController", typeof(WM_TouchTarget));
			Root("NavHelper", typeof(NavHelpController));
			Wake();
		}

		// a scene's root object (a placeholder), inactive until Wake, so that a scene's objects all exist before their Awake
		static GameObject Root(string name, params Type[] components)
		{
			GameObject root = Player.SceneObject(name);
			root.SetActive(false);
			s_roots.Add(root);
			foreach (Type component in components)
				root.AddComponent(component);
			return root;
		}

		static GameObject Child(GameObject root, string path, Type component)
		{
			GameObject child = root.transform.Find(path).gameObject;
			child.AddComponent(component);
			return child;
		}

		// wakes the scene's roots in the order they were made, as the player does once a scene is loaded
		static void Wake()
		{
			foreach (GameObject root in s_roots)
				root.SetActive(true);
			s_roots.Clear();
		}
	}
}
