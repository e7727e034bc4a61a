using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dortatia.Start;
using DORTATIA;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The sign-in variants, a new account, the update check's other answers, the terms and notices, and the
	// withdrawal of a drop-out. Each starts as Walk does, up to the sign-in buttons, on a servers' stand-in that the
	// test may set first; Walk's own sign-in is the guest button.
	[Collection("Player")]
	public class SignInJobTests : IDisposable
	{
		const string Start = "UI_Panel_StartMain/Group_Start/";
		const string NickName = "UI_Popup_NickNameCreate/Group_NickName/";
		static readonly char[] Lines = { '\r', '\n' };
		readonly StringWriter _out = new StringWriter();
		readonly Commands _commands;
		readonly GameServer.Server _server;

		public SignInJobTests()
		{
			_commands = new Commands(_out);
			_server = new GameServer.Server(Walk.DataRoot());
			foreach (GameObject root in Player.Roots)
				UnityEngine.Object.DestroyImmediate(root);
			Player.QuitRequested = false;
			Time.timeScale = 1f;
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-signin-" + Guid.NewGuid().ToString("N"));
		}

		public void Dispose()
		{
			_server.Stop();
			Player.QuitRequested = false;
			if (Directory.Exists(Player.PlayerFolder))
				Directory.Delete(Player.PlayerFolder, true);
		}

		// starts the game on the servers' stand-in
		void Launch()
		{
			Program.Setup(_server.DataRoot, "127.0.0.1:" + _server.Start());
		}

		// starts the game and walks to the sign-in buttons: the permission popup, the patch and the terms
		void ToSignIn()
		{
			Launch();
			string permission = "UI_Popup_AndroidPermission/Panel_Popup/Button_Next";
			if (WaitFor(line => line.EndsWith(permission + " [button]") || line == "scene WM_Start", "the permission popup or WM_Start").Contains(permission))
				Click(permission);
			Click("UI_Popup_UpdatePatch/Panel_Popup/Button_Confirm");
			Click("UI_Popup_UserPolicy/Button_Enter");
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

		void Type(string tail, string text)
		{
			Assert.Equal("", Run("type " + WaitFor(tail) + " " + text));
		}

		// the one-button popup's text, then its confirm
		string Confirm()
		{
			string body = WaitFor(line => line.Contains("UI_Popup_OneButton/Panel_Popup/Text_Body "), "a one-button popup").Split(Lines).First(line => line.Contains("UI_Popup_OneButton/Panel_Popup/Text_Body "));
			Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			return body.Substring(body.IndexOf(' ') + 1);
		}

		[Fact]
		public void GoogleSignInMakesANewAccountWithItsNickNameAndClass()
		{
			ToSignIn();
			Click(Start + "Button_Google");
			// an empty name and a refused word get the popup's messages, and nothing is sent
			Click(NickName + "Button_Enter");
			Assert.Equal("\"닉네임을 입력 해주세요.\"", Confirm());
			Type(NickName + "InputField_AcountName", "bad");
			Click(NickName + "Button_Enter");
			Assert.Equal("\"" + TableManager.inst.GetTxtMessage(20814) + "\"", Confirm());
			Assert.Equal("", _server.Game.FindAccount(DataManager.inst.AccountSN).Data.AccountInfoData.NickName);
			Type(NickName + "InputField_AcountName", "Googler");
			Click(NickName + "Button_Enter");
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			Confirm();
			Assert.Equal("", Run("toggle " + WaitFor("ToggleGroup_CharacterPortrait/Toggle_Siren")));
			WaitFor(line => line.EndsWith("Panel_CharacterName/Text_CharacterName \"Siren\""), "the picked class");
			Click("Panel_CharacterInformation/Button_ConfirmSelect");
			WaitFor(line => line.StartsWith("UI_Canvas_Lobby/") && line.EndsWith(" \"Googler\""), "the nickname in the lobby");
			var account = _server.Game.FindAccount(DataManager.inst.AccountSN);
			Assert.Equal(Packet.DataType.ePlatformType.GooglePlus, account.PlatformType);
			Assert.Equal(Device.TestAccountId, account.AccountId);
			Assert.Equal(DataManager.inst.GetCharacterIndex(eCharacterType.Siren), account.Data.CharacterDataList.Single().CharacterIndex);
		}

		[Fact]
		public void FacebookSignInSignsInItsTestAccount()
		{
			ToSignIn();
			Click(Start + "Button_Facebook");
			WaitFor(NickName + "InputField_AcountName");
			var account = _server.Game.FindAccount(DataManager.inst.AccountSN);
			Assert.Equal(Packet.DataType.ePlatformType.Facebook, account.PlatformType);
			Assert.Equal(FB.UserId, account.AccountId);
		}

		[Fact]
		public void MaintenanceShowsTheServersMessageAndQuits()
		{
			_server.Game.UpdateCode = 1;
			_server.Game.UpdateMessage = "Back at six";
			Launch();
			Assert.Equal("\"Back at six\"", Confirm());
			Assert.True(Player.QuitRequested);
		}

		[Fact]
		public void ForcedUpdateShowsTheServersMessageAndQuits()
		{
			_server.Game.UpdateCode = 2;
			_server.Game.UpdateMessage = "Update";
			Launch();
			Assert.Equal("\"Update\"", Confirm());
			Assert.True(Player.QuitRequested);
			Assert.Equal(eUDWState.Update, GameMain.inst.UDW_CONNET.UDWState);
		}

		// The update check, whose answer can stop the game or open a page, goes over HTTPS
		[Fact]
		public void UpdateCheckGoesOverHttps()
		{
			Launch();
			var urls = new List<string>();
			WWW_UDW.instace.OnHttpRequest += (id, www) => urls.Add(www.url);
			WaitFor("UI_Popup_UpdatePatch/Panel_Popup/Button_Confirm");
			Assert.StartsWith("https://udw.example:", Assert.Single(urls));
		}

		// Back during the patch download asks to quit; its cancel shows the loading view again
		[Fact]
		public void CancelOfTheQuitDuringThePatchShowsTheLoadingViewAgain()
		{
			Launch();
			Click("UI_Popup_UpdatePatch/Panel_Popup/Button_Confirm");
			for (int frame = 0; frame < 30 && Run("screen").Contains("UI_Popup_TwoButton/") == false; frame++)
				Run("key Escape");
			Func<int> visibles = () => Device.Calls.Count(call => call.EndsWith(".LoadingImageVisible"));
			int hidden = visibles();
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Cancel");
			Assert.Equal(hidden + 1, visibles());
		}

		// A request that failed while the servers were down is what its popup's retry sends once they are back
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void RetryOfAFailedRequestSendsThatRequest(bool post)
		{
			ToSignIn();
			WaitFor(Start + "Button_Guest");
			var answered = new List<int>();
			WWW_UDW.instace.OnHttpRequest += (id, www) => answered.Add(id);
			string url = _server.BaseUrl + "/1/updatechecker.aspx";
			int port = _server.Port;
			_server.Stop();
			if (post)
				WWW_UDW.instace.post(7, url, new Dictionary<string, string> { { "ssn", "49" } });
			else
				WWW_UDW.instace.GET(7, url);
			WaitFor("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			_server.Start(port);
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			Run("wait 1");
			Assert.Equal(new[] { 7 }, answered);
		}

		[Fact]
		public void TermsThenTheNoticesOpenAndCloseBeforeSignIn()
		{
			_server.Game.NoticePage = "{\"Event\":{\"Count\":\"1\",\"List\":[{\"URL\":\"http://notice.portal.example/e.png\",\"Link\":\"\"}]},\"Notice2\":\"\",\"Notice\":{\"Count\":\"1\",\"List\":[{\"URL\":\"http://notice.portal.example/n.html\",\"Link\":\"\"}]}}";
			ToSignIn();
			Click("UI_Popup_NoticeGame/Group_Board/Button_Enter");
			Assert.Equal("", Run("toggle " + WaitFor("UI_Popup_NoticeEvent/Group_Board/Toggle_CheakBox")));
			Click("UI_Popup_NoticeEvent/Group_Board/Button_Close");
			Assert.DoesNotContain("UI_Popup_Notice", WaitFor(line => line.EndsWith(Start + "Button_Guest [button]"), "the sign-in buttons"));
			// the event notice the player checked is not shown again
			Assert.Equal("http://notice.portal.example/e.png", GameConfig.GameSystem_DontShowNotiUrls);
		}

		[Fact]
		public void ADropOutWithdrawnAtSignInGoesBackToTheStart()
		{
			ToSignIn();
			Click(Start + "Button_Google");
			WaitFor(NickName + "InputField_AcountName");
			// the account drops out (as the lobby's option popup sends it), and the game starts again
			NetworkManager.inst.SendPacket(new Packet.PKTGameDropOut() { AccountSN = DataManager.inst.AccountSN, AuthKey = DataManager.inst.AuthKey }, null);
			Run("wait 2");
			SceneManager.inst.Restart();
			WaitFor(line => line == "scene WM_Logo", "the logo");
			Click(Start + "Button_Google");
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			Assert.Equal("\"" + TableManager.inst.GetTxtMessage(20907) + "\"", Confirm());
			WaitFor(line => line == "scene WM_Logo", "the logo");
			WaitFor(line => line.EndsWith(Start + "Button_Google [button]"), "the sign-in buttons");
			// signed in again, the account is back
			Click(Start + "Button_Google");
			WaitFor(NickName + "InputField_AcountName");
		}

		// A new user's first lobby: the tutorial's first step is sent at its waypoint, then its second step shows
		[Fact]
		public void TheTutorialsSecondStepShowsAfterTheFirst()
		{
			const string Tutorial = "UI_Popup_TutorialMain/Group_Message/";
			using (var walk = new Walk())
			{
				ChatJobTests.ClosePopups(walk);
				walk.WaitFor(line => line.EndsWith(Tutorial + "Group_Messege/Text_Tutorial \"Welcome to the lobby!\""), "the tutorial");
				Assert.Empty(walk.Account.Load.TutorialDataList.DataList);
				walk.Click(Tutorial + "Button_WayPoint");
				walk.WaitFor(line => line.EndsWith(Tutorial + "Group_Messege/Text_Tutorial \"Tap the adventure button to begin.\""), "the second step");
				Assert.Equal(new[] { 1 }, walk.Account.Load.TutorialDataList.DataList);
				// The adventure tutorial's seven steps followed by their waypoint open the dungeons and the arena
				walk.Click(Tutorial + "Button_WayPoint");
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				for (int step = 0; step < 7; step++, walk.Run("wait 1"))
					walk.Click(Tutorial + "Button_WayPoint");
				foreach (string menu in new[] { "Button_Dungeon", "Button_Pvp" })
				{
					walk.Run("key Escape");
					walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/" + menu);
					walk.Run("wait 2");
					Assert.DoesNotContain("Unlocks as you progress.", walk.WaitFor(line => line.Contains("/Grid/UI_Entry_PvpDungeon_01/"), "the entries of " + menu));
				}
			}
		}

		// A Google user's logout from the options restarts at the sign-in; the lobby's last frame before the
		// logo still reads its account
		[Fact]
		public void LogoutGoesBackToTheSignInWithoutAnError()
		{
			ToSignIn();
			Click(Start + "Button_Google");
			Type(NickName + "InputField_AcountName", "Googler");
			Click(NickName + "Button_Enter");
			Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			Confirm();
			Click("Panel_CharacterInformation/Button_ConfirmSelect");
			WaitFor(line => line.StartsWith("UI_Canvas_Lobby/") && line.EndsWith(" \"Googler\""), "the nickname in the lobby");
			// the lobby's first popups closed as they come
			Run("wait 2");
			for (string close; (close = Run("screen").Split('\n').FirstOrDefault(line => line.StartsWith("UI_Canvas_Lobby/Layer_Popup/") && line.EndsWith("/Button_Close [button]"))) != null; Run("wait 2"))
				Run("click " + close.Split(' ')[0]);
			var log = Player.Log;
			var written = new StringWriter();
			Player.Log = written;
			try
			{
				Click("UI_Panel_TopMenu/Panel_Main/Button_Setting");
				Click("Panel_Popup/Group_Join/Button_Logout");
				Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				WaitFor(Start + "Button_Google");
			}
			finally
			{
				Player.Log = log;
			}
			Assert.DoesNotContain("Exception", written.ToString());
		}
	}
}
