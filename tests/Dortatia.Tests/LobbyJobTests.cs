using System;
using System.IO;
using System.Linq;
using Dortatia.Start;
using DORTATIA;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The walk of StartWalkTests to the lobby, as a new user on a new device makes it with the start's own commands,
	// on a new servers' stand-in; the lobby's jobs go on from there.
	sealed class LobbyWalk : IDisposable
	{
		readonly StringWriter _out = new StringWriter();
		readonly Commands _commands;
		static readonly char[] Lines = { '\r', '\n' };
		public readonly GameServer.Server Server;

		public LobbyWalk()
		{
			_commands = new Commands(_out);
			string data = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(data, "data", "Bundles")))
				data = Path.GetDirectoryName(data);
			Server = new GameServer.Server(Path.Combine(data, "data"));
			foreach (GameObject root in Player.Roots)
				UnityEngine.Object.DestroyImmediate(root);
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-lobby-" + Guid.NewGuid().ToString("N"));
			Program.Setup(Server.DataRoot, "127.0.0.1:" + Server.Start());
			string permission = "UI_Popup_AndroidPermission/Panel_Popup/Button_Next";
			if (WaitFor(line => line.EndsWith(permission + " [button]") || line == "scene WM_Start", "the permission popup or WM_Start").Contains(permission))
				Click(permission);
			Click("UI_Popup_UpdatePatch/Panel_Popup/Button_Confirm");
			Click("UI_Popup_UserPolicy/Button_Enter");
			Click("UI_Panel_StartMain/Group_Start/Button_Guest");
			Assert.Equal("", Run("type " + WaitFor("UI_Popup_NickNameCreate/Group_NickName/InputField_AcountName") + " Tester"));
			Click("UI_Popup_NickNameCreate/Group_NickName/Button_Enter");
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			Click("UI_Panel_CharacterCreate/Panel_CharacterInformation/Button_ConfirmSelect");
			WaitFor(line => line.EndsWith(" \"Tester\"") && line.StartsWith("UI_Canvas_Lobby/"), "the nickname in the lobby");
		}

		/// <summary>The account on the servers' stand-in.</summary>
		public GameServer.Account Account
		{
			get { return Server.Game.FindAccount(DataManager.inst.AccountSN); }
		}

		public string Run(string command)
		{
			_out.GetStringBuilder().Clear();
			_commands.Run(command);
			return _out.ToString();
		}

		// the screen once it holds a line that matches, waiting up to a minute of game time for it
		public string WaitFor(Func<string, bool> match, string what)
		{
			for (int second = 0; second < 60; second++)
			{
				string screen = Run("screen");
				if (screen.Split(Lines, StringSplitOptions.RemoveEmptyEntries).Any(match))
					return screen;
				Run("wait 1");
			}
			throw new Exception("the screen never showed " + what + ":\n" + Run("screen"));
		}

		// the path of the object on the screen whose path ends with tail
		public string WaitFor(string tail)
		{
			Func<string, string> path = line => line.Split(' ')[0];
			return WaitFor(line => path(line).EndsWith(tail), tail).Split(Lines, StringSplitOptions.RemoveEmptyEntries).Select(path).First(p => p.EndsWith(tail));
		}

		// the line on the screen of the object whose path ends with tail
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

	// Issue 12: the lobby and its popups.
	[Collection("Player")]
	public class LobbyJobTests
	{
	}
}
