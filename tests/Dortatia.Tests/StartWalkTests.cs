using System;
using System.IO;
using System.Linq;
using Dortatia.Start;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The start's walk as a new user makes it, in-process and driven by the start's own commands: the logo and its
	// permission popup, the start screen (version check, patch, bundles, tables, terms), a guest sign-in, the new
	// account's nickname and character, then the lobby showing the account's nickname and goods.
	[Collection("Player")]
	public class StartWalkTests
	{
		readonly StringWriter _out = new StringWriter();
		readonly Commands _commands;
		static readonly char[] Lines = { '\r', '\n' };

		public StartWalkTests()
		{
			_commands = new Commands(_out);
		}

		string Run(string command)
		{
			_out.GetStringBuilder().Clear();
			_commands.Run(command);
			return _out.ToString();
		}

		// the screen once it holds a line that matches, waiting up to a minute of game time for it
		string WaitFor(Func<string, bool> match, string what)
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
		string WaitFor(string tail)
		{
			Func<string, string> path = line => line.Split(' ')[0];
			return WaitFor(line => path(line).EndsWith(tail), tail).Split(Lines, StringSplitOptions.RemoveEmptyEntries).Select(path).First(p => p.EndsWith(tail));
		}

		void Click(string tail)
		{
			Assert.Equal("", Run("click " + WaitFor(tail)));
		}

		[Fact]
		public void NewUserWalksFromTheLogoToTheLobby()
		{
			string data = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(data, "data", "Bundles")))
				data = Path.GetDirectoryName(data);
			var server = new GameServer.Server(Path.Combine(data, "data"));
			// a new user on a new device: nothing kept from an earlier run in this process
			foreach (GameObject root in Player.Roots)
				UnityEngine.Object.DestroyImmediate(root);
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-walk-" + Guid.NewGuid().ToString("N"));
			try
			{
				Program.Setup(server.DataRoot, "127.0.0.1:" + server.Start());
				Assert.StartsWith("scene WM_Logo", Run("screen"));
				// the permission popup shows when the device has not granted the permissions yet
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
				string lobby = WaitFor(line => line.EndsWith(" \"Tester\"") && line.StartsWith("UI_Canvas_Lobby/"), "the nickname in the lobby");
				Assert.StartsWith("scene WM_Lobby", lobby);
				Assert.Contains("/UI_Panel_LobbyMain", lobby);
				Assert.Matches("/UI_Panel_TopMenu/Panel_Main/Panel_GoodsGold/Text_Value \"[1-9]", lobby);
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(Player.PlayerFolder))
					Directory.Delete(Player.PlayerFolder, true);
			}
		}
	}
}
