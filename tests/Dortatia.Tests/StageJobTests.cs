using System;
using System.IO;
using System.Linq;
using Dortatia.Start;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The stage jobs, from the start's walk to the lobby, driven by the start's own commands: the adventure
	// screen, a stage's start and its battle to the result, and the stage start's shortage message.
	[Collection("Player")]
	public class StageJobTests : IDisposable
	{
		readonly StringWriter _out = new StringWriter();
		readonly Commands _commands;
		readonly GameServer.Server _server;
		static readonly char[] Lines = { '\r', '\n' };

		public StageJobTests()
		{
			_commands = new Commands(_out);
			string data = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(data, "data", "Bundles")))
				data = Path.GetDirectoryName(data);
			_server = new GameServer.Server(Path.Combine(data, "data"));
			foreach (GameObject root in Player.Roots)
				UnityEngine.Object.DestroyImmediate(root);
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-stage-" + Guid.NewGuid().ToString("N"));
			Program.Setup(_server.DataRoot, "127.0.0.1:" + _server.Start());
		}

		public void Dispose()
		{
			_server.Stop();
			if (Directory.Exists(Player.PlayerFolder))
				Directory.Delete(Player.PlayerFolder, true);
		}

		string Run(string command)
		{
			_out.GetStringBuilder().Clear();
			_commands.Run(command);
			return _out.ToString();
		}

		// the screen once it holds a line that matches, waiting up to seconds of game time for it
		string WaitFor(Func<string, bool> match, string what, int seconds = 60)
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

		// the start's walk of a new user to the lobby (as StartWalkTests makes it)
		void WalkToTheLobby()
		{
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
	}
}
