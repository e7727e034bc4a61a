using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DORTATIA;
using Packet;
using Packet.Base;
using Packet.DataType;
using Packet.Utility;
using Network.Base;
using Network.Packet;
using Network.Utility;
using ClientNetworkLib.Network;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// NetworkManager as the game sets it up after the version check, against the servers' stand-in:
	// the login chain's requests with their callbacks, the chat peer's log-in and messages that reach
	// DataManager, and the replies that end the session.
	[Collection("Player")]
	public class NetworkManagerTests : IDisposable
	{
		readonly GameServer.Server _server = new GameServer.Server(Walk.DataRoot());

		public NetworkManagerTests()
		{
			_server.Start(0);
			Player.DataRoot = _server.DataRoot;
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-network-" + Guid.NewGuid().ToString("N"));
			Player.HostMap["*.example"] = "127.0.0.1:" + _server.Port;
		}

		public void Dispose()
		{
			MonoSingleton<NetworkManager, DontDestroyable>.inst.TerminateChatPeer();
			_server.Stop();
		}

		// Frames until the condition holds; chat frames come in on their own time, so this waits in real time.
		static bool RunUntil(Func<bool> condition)
		{
			var clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.Elapsed.TotalSeconds > 20)
					return false;
				Player.Step();
				Thread.Sleep(2);
			}
			return true;
		}

		static IEnumerator Then(IEnumerator first, Action done)
		{
			yield return first;
			done();
		}

		static IPacket Send(NetworkManager network, IPacket packet)
		{
			IPacket reply = null;
			network.SendPacket(packet, p => reply = p);
			Assert.True(RunUntil(() => reply != null));
			Assert.False(network.IsSendingPacket);
			return reply;
		}

		// The login chain as UIPanel_Start sends it, each request with the fields and keys the one before gave, then
		// the chat peer's log-in (ChatPostConnect) and a message that reaches DataManager.
		[Fact]
		public void LoginChainGetsItsResultsAndChatReachesDataManager()
		{
			MonoSingleton<NetworkManager, DontDestroyable>.DestroyThis();
			MonoSingleton<GameMain, DontDestroyable>.DestroyThis();
			MonoSingleton<DataManager, DontDestroyable>.DestroyThis();
			Player.Step();
			var gameMain = MonoSingleton<GameMain, DontDestroyable>.inst;
			var data = MonoSingleton<DataManager, DontDestroyable>.inst;
			data.Initialize();
			bool checkedVersion = false;
			gameMain.StartCoroutine(Then(gameMain.FirstConnection_UDW(), () => checkedVersion = true));
			Assert.True(RunUntil(() => checkedVersion));
			var network = MonoSingleton<NetworkManager, DontDestroyable>.inst;
			network.Initialize();

			var platform = Assert.IsType<PKTPlatformAuthenticateResult>(Send(network, new PKTPlatformAuthenticate { PlatformType = ePlatformType.Guest, AccountId = "guest-network", AccessToken = "token" }));
			Assert.Equal(PKTPlatformAuthenticateResult.eResultCode.SUCCEED, platform.ResultCode);
			var key = Assert.IsType<PKTCryptoKeyCreateResult>(Send(network, new PKTCryptoKeyCreate { PlatformType = ePlatformType.Guest, AccountId = "guest-network" }));
			Assert.Equal(PKTCryptoKeyCreateResult.eResultCode.SUCCEED, key.ResultCode);
			network.SetWebPeerCryptokey(key.CryptoKey);
			network.SetWebPeerId(key.AccountSN);
			Assert.Equal(key.AccountSN, data.AccountSN);
			var login = Assert.IsType<PKTGameLoginResult>(Send(network, new PKTGameLogin { AccountSN = key.AccountSN, PlatformType = ePlatformType.Guest, AccountId = "guest-network" }));
			Assert.Equal(PKTGameLoginResult.eResultCode.SUCCEED, login.ResultCode);
			data.AuthKey = login.AuthKey;
			// A new account has no nickname and no character yet: the game opens the nickname popup.
			var check = Assert.IsType<PKTAccountCheckResult>(Send(network, new PKTAccountCheck { AccountSN = data.AccountSN, AuthKey = data.AuthKey }));
			Assert.Equal(PKTAccountCheckResult.eResultCode.SUCCEED, check.ResultCode);
			Assert.Equal(string.Empty, check.NickName);
			Assert.False(check.CharacterEnabled);
			var load = Assert.IsType<PKTAccountDataLoadResult>(Send(network, new PKTAccountDataLoad { AccountSN = data.AccountSN, AuthKey = data.AuthKey, MarketType = eMarketType.GoogleStore }));
			Assert.Equal(PKTAccountDataLoadResult.eResultCode.SUCCEED, load.ResultCode);
			Assert.Empty(load.AccountData.CharacterDataList);

			network.ActivateChatPeer();
			Assert.True(RunUntil(() => data.IsChatLogin));
			data.SendPkt_Say("hello", eChatMessageType.Normal);
			Assert.True(RunUntil(() => data.DIC_CHAT_MSG[eChatGroup.Normal].Exists(m => m.Message == "hello")));
		}

		// A reply whose result code says the session is gone reaches no callback: NetworkManager shows its own popup,
		// whose button quits the game (an invalid auth key) or restarts it from the logo (a packet out of sequence).
		[Fact]
		public void SessionFailureCodesShowTheirPopupInsteadOfTheCallback()
		{
			using (var walk = new Walk())
			{
				var network = MonoSingleton<NetworkManager, DontDestroyable>.inst;
				var peer = network.WebServerRequest.Peer;
				IMarshaller marshaller = new JSONMarshaller();
				marshaller.SetCryptoConverter(new TripleDESConverter());
				IPacketManager packetManager = new PacketManager();
				PacketManagerUtility.Initialize(ref packetManager);
				// a game server's reply, handed to the web peer as WebServerRequest hands it a finished request
				Func<PKTAccountCheckResult.eResultCode, bool> reply = code => peer.OnCompletedRequest(PacketUtility.Marshal(marshaller, packetManager,
					new PKTAccountCheckResult { ResultCode = code }, peer.PeerId, peer.CryptoKey));
				var reached = new List<PKTAccountCheckResult.eResultCode>();
				var check = new PKTAccountCheck { AccountSN = DataManager.inst.AccountSN, AuthKey = DataManager.inst.AuthKey };

				network.SendPacket(check, p => reached.Add(((PKTAccountCheckResult)p).ResultCode));
				Assert.True(reply(PKTAccountCheckResult.eResultCode.INVALID_AUTH_KEY));
				Assert.Contains("\"" + TableManager.inst.GetTxtMessage(102) + "\"", walk.Run("screen"));
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.True(Player.QuitRequested);
				Player.QuitRequested = false;

				Assert.True(reply(PKTAccountCheckResult.eResultCode.INVALID_PACKET_SEQUENCE_NO));
				Assert.Contains("\"" + TableManager.inst.GetTxtMessage(103) + "\"", walk.Run("screen"));
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.WaitFor(line => line == "scene WM_Logo", "the logo after the restart");
				// only the server's own answer to the request may reach its callback
				Assert.All(reached, code => Assert.Equal(PKTAccountCheckResult.eResultCode.SUCCEED, code));
			}
		}

		// An invalid auth key quits the game after its popup, whichever request the reply answers.
		[Fact]
		public void InvalidAuthKeyQuitsFromEveryReply()
		{
			using (var walk = new Walk())
			{
				var peer = MonoSingleton<NetworkManager, DontDestroyable>.inst.WebServerRequest.Peer;
				IMarshaller marshaller = new JSONMarshaller();
				marshaller.SetCryptoConverter(new TripleDESConverter());
				IPacketManager packetManager = new PacketManager();
				PacketManagerUtility.Initialize(ref packetManager);
				foreach (var result in new JSONResultPacketBase[] { new PKTItemAllUnequipResult(), new PKTSkillAllUnequipResult(), new PKTGuildVisitGuildSkillDataLoadResult() })
				{
					result.SetResultCodeToInvalidAuthKey();
					Assert.True(peer.OnCompletedRequest(PacketUtility.Marshal(marshaller, packetManager, result, peer.PeerId, peer.CryptoKey)));
					Assert.Contains("\"" + TableManager.inst.GetTxtMessage(102) + "\"", walk.Run("screen"));
					walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
					Assert.True(Player.QuitRequested);
					Player.QuitRequested = false;
				}
			}
		}
	}
}
