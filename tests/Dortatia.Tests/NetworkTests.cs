using System;
using System.Collections.Generic;
using ClientNetworkLib.Network;
using Network.Base;
using Network.Packet;
using Network.Utility;
using Packet;
using Packet.Base;
using Packet.DataType;
using Packet.Define;
using Packet.Utility;
using Xunit;

namespace Dortatia.Tests
{
	// The packet wire path as NetworkManager joins it: a web peer with a JSONMarshaller and the
	// TripleDESConverter on the client, PacketUtility and PacketManager.Allocate on the other end.
	public class NetworkTests
	{
		const string SessionKey = "session-key";

		class Recorder : IPacketHandler
		{
			public List<IPacket> Packets = new List<IPacket>();
			public void Execute(IPeer peer, IPacket packet) { Packets.Add(packet); }
		}

		IPacketManager packetManager = new PacketManager();
		IPacketHandlerManager handlerManager = new PacketHandlerManager();
		Recorder recorder = new Recorder();
		WebClientPeerBase peer;

		public NetworkTests()
		{
			PacketManagerUtility.Initialize(ref packetManager);
			handlerManager.Add(ePacketId.PKTGameLoginResult, recorder);
			peer = new WebPeerForPost(Marshaller(), packetManager, handlerManager, "http://127.0.0.1/PacketHandler");
			peer.PeerId = "12345";
			peer.CryptoKey = SessionKey;
		}

		static IMarshaller Marshaller()
		{
			IMarshaller marshaller = new JSONMarshaller();
			marshaller.SetCryptoConverter(new TripleDESConverter());
			return marshaller;
		}

		// What the server end does with the posted "param".
		IPacket ServerRead(string parameter, string sessionKey)
		{
			var requestParameter = new RequestParameter();
			Assert.True(PacketUtility.ExtractPacketHeader(parameter, ref requestParameter));
			Assert.Equal(peer.PeerId, requestParameter.AccountSN);
			return PacketUtility.Unmarshal(Marshaller(), packetManager, requestParameter, sessionKey);
		}

		[Fact]
		public void RequestGoesOutAndComesBackEqual()
		{
			var login = new PKTGameLogin { AccountSN = 12345, AuthKey = "auth", DeviceType = eDeviceType.AOS, PlatformType = ePlatformType.Guest, AccountId = "guest, \"1\"", MarketType = eMarketType.GoogleStore, PushAlarm = ePushAlarm.OnlyNight, OSInfo = "한국어" };

			Assert.Equal("http://127.0.0.1/PacketHandler", peer.GetURL(login));
			Assert.DoesNotContain("guest", peer.Parameter);

			var read = Assert.IsType<PKTGameLogin>(ServerRead(peer.Parameter, SessionKey));
			Assert.Equal(12345, read.AccountSN);
			Assert.Equal("auth", read.AuthKey);
			Assert.Equal(1, read.PacketSequenceNo);
			Assert.Equal(eDeviceType.AOS, read.DeviceType);
			Assert.Equal(ePlatformType.Guest, read.PlatformType);
			Assert.Equal("guest, \"1\"", read.AccountId);
			Assert.Equal(eMarketType.GoogleStore, read.MarketType);
			Assert.Equal(ePushAlarm.OnlyNight, read.PushAlarm);
			Assert.Equal("한국어", read.OSInfo);
			Assert.Equal(string.Empty, read.PushToken);
		}

		[Fact]
		public void ReplyReachesItsHandlerEqual()
		{
			var sanction = new DateTime(2016, 5, 4, 3, 2, 1);
			var reply = new PKTGameLoginResult { ResultCode = PKTGameLoginResult.eResultCode.SANCTIONS, AuthKey = "AUTH", accountSN = 7, PlaySanctionDateTime = sanction, RestrictMsg = "msg" };

			Assert.True(peer.OnCompletedRequest(PacketUtility.Marshal(Marshaller(), packetManager, reply, "12345", SessionKey)));

			var read = Assert.IsType<PKTGameLoginResult>(Assert.Single(recorder.Packets));
			Assert.Equal(PKTGameLoginResult.eResultCode.SANCTIONS, read.ResultCode);
			Assert.Equal("AUTH", read.AuthKey);
			Assert.Equal(7, read.accountSN);
			Assert.Equal(sanction, read.PlaySanctionDateTime);
			Assert.Equal(DateTime.MinValue, read.DropOutDateTime);
			Assert.Equal("msg", read.RestrictMsg);
		}

		// Packets that PacketManagerUtility marks unencrypted (the key exchange) go with the fixed
		// default key; all others need the session key.
		[Fact]
		public void KeyExchangeUsesDefaultKeyOtherPacketsTheSessionKey()
		{
			peer.GetURL(new PKTCryptoKeyCreate { AccountId = "guest-1" });
			Assert.Equal("guest-1", Assert.IsType<PKTCryptoKeyCreate>(ServerRead(peer.Parameter, "no session yet")).AccountId);

			peer.GetURL(new PKTGameLogin { AccountId = "guest-1" });
			Assert.ThrowsAny<Exception>(() => ServerRead(peer.Parameter, "another session"));
		}

		[Theory]
		[InlineData("9999,12345,{}")]		// unknown packet id
		[InlineData("Max,12345,{}")]		// id that is not a number
		[InlineData("9;12345;{}")]			// no header
		[InlineData("9,12345,bm90IDNERVM=")]	// body that does not decrypt
		public void BrokenReplyReachesNoHandler(string reply)
		{
			Assert.False(peer.OnCompletedRequest(reply));
			Assert.Empty(recorder.Packets);
		}

		[Fact]
		public void UnknownResultCodeReadsAsMax()
		{
			var read = (PKTGameLoginResult)packetManager.Allocate(ePacketId.PKTGameLoginResult, "{\"ResultCode\":77}");
			Assert.Equal(PKTGameLoginResult.eResultCode.MAX, read.ResultCode);
			Assert.False(read.IsRestart());
		}

		// The server checks PacketSequenceNo: each new request takes the next number, a resent one
		// keeps its own, and a new session starts again from 1.
		[Fact]
		public void SequenceNumbers()
		{
			var first = new PKTAccountCheck();
			var second = new PKTAccountCheck();
			peer.GetURL(first);
			peer.GetURL(second);
			peer.GetURL(second);
			Assert.Equal(new[] { 1, 2 }, new[] { first.PacketSequenceNo, second.PacketSequenceNo });

			peer.InitializePacketSequenceNo();
			var third = new PKTAccountCheck();
			peer.GetURL(third);
			Assert.Equal(1, third.PacketSequenceNo);
		}

		class Worker : IPacketWorker
		{
			public IPacketWorker Create() { return new Worker(); }
		}

		// A worker given back to the pool is handed out again once; only then is a new one made.
		[Fact]
		public void PacketWorkerPoolHandsBackAReturnedWorker()
		{
			var workers = new PacketWorkerManager();
			workers.AddPacketWorkerFactory(ePacketId.PKTGameLoginResult, new Worker());
			var first = workers.Allocate(ePacketId.PKTGameLoginResult);
			workers.Deallocate(ePacketId.PKTGameLoginResult, first);

			Assert.Same(first, workers.Allocate(ePacketId.PKTGameLoginResult));
			Assert.NotSame(first, workers.Allocate(ePacketId.PKTGameLoginResult));
		}

		// NetworkManager recreates the chat peer when Send throws, and reconnects on PostErrorFunc.
		[Fact]
		public void ChatPeerReportsConnectFailureAndRefusesToSend()
		{
			var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			var chat = new ChatPeer(Marshaller(), "ws://127.0.0.1:" + port + "/api/PacketReceiver");
			int errors = 0;
			chat.PostErrorFunc += () => errors++;
			Assert.ThrowsAny<Exception>(() => chat.Send(new PKTChatPing()));

			chat.Connect();
			var until = DateTime.Now.AddSeconds(10);
			while (errors == 0 && DateTime.Now < until)
			{
				chat.Receive(packetManager, handlerManager);
				System.Threading.Thread.Sleep(10);
			}
			Assert.Equal(1, errors);
		}
	}
}
