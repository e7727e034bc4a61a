using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using DORTATIA;
using Packet;
using Packet.Base;
using Packet.DataType;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// NetworkManager as the game sets it up after the version check, against the servers' stand-in:
	// web requests with their callbacks (the key exchange, then a packet under the session key), and
	// the chat peer's log-in and messages that reach DataManager.
	[Collection("Player")]
	public class NetworkManagerTests : IDisposable
	{
		readonly GameServer.Server _server = new GameServer.Server(DataRoot());

		static string DataRoot([CallerFilePath] string file = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "data"));
		}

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

		[Fact]
		public void RequestsGetTheirResultsAndChatReachesDataManager()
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

			var key = Assert.IsType<PKTCryptoKeyCreateResult>(Send(network, new PKTCryptoKeyCreate { PlatformType = ePlatformType.Guest, AccountId = "guest-network" }));
			Assert.Equal(PKTCryptoKeyCreateResult.eResultCode.SUCCEED, key.ResultCode);
			network.SetWebPeerId(key.AccountSN);
			network.SetWebPeerCryptokey(key.CryptoKey);
			var login = Assert.IsType<PKTGameLoginResult>(Send(network, new PKTGameLogin { AccountSN = key.AccountSN, PlatformType = ePlatformType.Guest, AccountId = "guest-network" }));
			Assert.Equal(PKTGameLoginResult.eResultCode.SUCCEED, login.ResultCode);
			data.AuthKey = login.AuthKey;

			// The chat peer's key exchange and log-in run from its connection (ChatPostConnect).
			network.ActivateChatPeer();
			Assert.True(RunUntil(() => data.IsChatLogin));
			data.SendPkt_Say("hello", eChatMessageType.Normal);
			Assert.True(RunUntil(() => data.DIC_CHAT_MSG[eChatGroup.Normal].Exists(m => m.Message == "hello")));
		}
	}
}
