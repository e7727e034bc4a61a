using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Dortatia.Start;
using DORTATIA;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The walk to the lobby that the tests share, as a new user on a new device makes it with the start's own
	// commands, on a new servers' stand-in and in a new player folder: the logo and its permission popup, the start
	// screen (version check, patch, bundles, tables, terms), a guest sign-in, the new account's nickname and
	// character, then the lobby showing the nickname. `using (var walk = new Walk()) { walk.Click(...); }`
	public sealed class Walk : IDisposable
	{
		readonly StringWriter _out = new StringWriter();
		readonly Commands _commands;
		static readonly char[] Lines = { '\r', '\n' };
		public readonly GameServer.Server Server;

		/// <summary>The checkout's data/ folder.</summary>
		public static string DataRoot([CallerFilePath] string file = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "data"));
		}

		public Walk(string nickName = "Tester")
		{
			_commands = new Commands(_out);
			Server = new GameServer.Server(DataRoot());
			// as the start does: stage power refills in the game's time
			DateTime started = DateTime.Now;
			GameServer.GameService.PowerClock = () => started.AddSeconds(Time.realtimeSinceStartup);
			// nothing kept from an earlier run in this process
			foreach (GameObject root in Player.Roots)
				UnityEngine.Object.DestroyImmediate(root);
			Player.QuitRequested = false;
			Time.timeScale = 1f;
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-walk-" + Guid.NewGuid().ToString("N"));
			Program.Setup(Server.DataRoot, "127.0.0.1:" + Server.Start());
			Assert.StartsWith("scene WM_Logo", Run("screen"));
			// the permission popup shows when the device has not granted the permissions yet
			string permission = "UI_Popup_AndroidPermission/Panel_Popup/Button_Next";
			if (WaitFor(line => line.EndsWith(permission + " [button]") || line == "scene WM_Start", "the permission popup or WM_Start").Contains(permission))
				Click(permission);
			Click("UI_Popup_UpdatePatch/Panel_Popup/Button_Confirm");
			Click("UI_Popup_UserPolicy/Button_Enter");
			Click("UI_Panel_StartMain/Group_Start/Button_Guest");
			Assert.Equal("", Run("type " + WaitFor("UI_Popup_NickNameCreate/Group_NickName/InputField_AcountName") + " " + nickName));
			Click("UI_Popup_NickNameCreate/Group_NickName/Button_Enter");
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			Click("UI_Panel_CharacterCreate/Panel_CharacterInformation/Button_ConfirmSelect");
			WaitFor(line => line.EndsWith(" \"" + nickName + "\"") && line.StartsWith("UI_Canvas_Lobby/"), "the nickname in the lobby");
		}

		/// <summary>The account on the servers' stand-in.</summary>
		public GameServer.Account Account
		{
			get { return Server.Game.FindAccount(DataManager.inst.AccountSN); }
		}

		/// <summary>Runs one of the start's commands and gives what it wrote.</summary>
		public string Run(string command)
		{
			_out.GetStringBuilder().Clear();
			_commands.Run(command);
			return _out.ToString();
		}

		/// <summary>The screen once it holds a line that matches, waiting up to seconds of game time for it.</summary>
		public string WaitFor(Func<string, bool> match, string what, int seconds = 60)
		{
			for (int second = 0; second < seconds; second++)
			{
				string screen = Run("screen");
				if (screen.Split(Lines, StringSplitOptions.RemoveEmptyEntries).Any(match))
					return screen;
				Run("wait 1");
			}
			throw new Exception("the screen never showed " + what + ":\n" + Run("screen"));
		}

		/// <summary>The path of the object on the screen whose path ends with tail.</summary>
		public string WaitFor(string tail)
		{
			Func<string, string> path = line => line.Split(' ')[0];
			return WaitFor(line => path(line).EndsWith(tail), tail).Split(Lines, StringSplitOptions.RemoveEmptyEntries).Select(path).First(p => p.EndsWith(tail));
		}

		/// <summary>The line on the screen of the object whose path ends with tail.</summary>
		public string Line(string tail)
		{
			WaitFor(tail);
			return Run("screen").Split(Lines, StringSplitOptions.RemoveEmptyEntries).First(line => line.Split(' ')[0].EndsWith(tail));
		}

		public void Click(string tail)
		{
			Assert.Equal("", Run("click " + WaitFor(tail)));
		}

		public void Dispose()
		{
			Server.Stop();
			if (Directory.Exists(Player.PlayerFolder))
				Directory.Delete(Player.PlayerFolder, true);
		}
	}
}
