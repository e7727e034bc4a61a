// Stand-in for the chat server: WebSocket text frames in the game server's "id,accountSN,payload"
// form; each PKTSay is passed to every client in the sender's channel (the chat login's "1", or the
// room PKTChatRoomChange names) as a PKTSayNotifyResult, one of the guild types to every client in
// the sender's guild room (the guild name PKTGuildChatLogin names). As the client's
// ChatPeer does, each connection uses one key for every packet: the default key until
// PKTChatCryptoKeyCreate is answered, then the account's session key.
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Packet;
using Packet.Base;
using Packet.DataType;

namespace GameServer
{
	public class ChatService
	{
		/// <summary>
		/// The key NetworkManager gives a new chat peer.
		/// </summary>
		public const string DefaultCryptoKey = "YOUR_DEFAULT_ENCRYPTION_KEY";

		private class Client
		{
			public WebSocket Socket;
			public Account Account;
			public IPacket Login;
			public string ChatRoomName;
			public string GuildChatRoomName;
			public string CryptoKey = DefaultCryptoKey;
			public readonly SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);
		}

		private readonly GameService _game;
		private readonly List<Client> _clients = new List<Client>();

		public ChatService(GameService game)
		{
			_game = game;
		}

		public int ClientCount
		{
			get { lock (_clients) { return _clients.Count; } }
		}

		/// <summary>
		/// Serves one connection until it closes.
		/// </summary>
		public async Task Run(WebSocket socket)
		{
			var client = new Client() { Socket = socket };
			lock (_clients)
			{
				_clients.Add(client);
			}
			try
			{
				var buffer = new byte[64 * 1024];
				var message = new StringBuilder();
				while (socket.State == WebSocketState.Open)
				{
					var received = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (received.MessageType == WebSocketMessageType.Close)
					{
						break;
					}
					message.Append(Encoding.UTF8.GetString(buffer, 0, received.Count));
					if (received.EndOfMessage)
					{
						await Receive(client, message.ToString());
						message.Clear();
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				lock (_clients)
				{
					_clients.Remove(client);
				}
				if (socket.State == WebSocketState.Open || socket.State == WebSocketState.CloseReceived)
				{
					try
					{
						await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private async Task Receive(Client client, string text)
		{
			IPacket request;
			Account account;
			if (_game.Read(text, out request, out account, client.CryptoKey) == false)
			{
				return;
			}
			if (account != null)
			{
				client.Account = account;
			}
			var result = _game.NewResult(request, client.Account);
			switch (request.GetPacketId())
			{
				case ePacketId.PKTChatLogin:
					client.Login = request;
					client.ChatRoomName = "1";
					GameService.SetMember(result, "ChatRoomName", client.ChatRoomName);
					break;
				case ePacketId.PKTChatRoomChange:
					client.ChatRoomName = ((PKTChatRoomChange)request).NewChatRoomName;
					break;
				case ePacketId.PKTGuildChatLogin:
					client.GuildChatRoomName = ((PKTGuildChatLogin)request).GuildName;
					GameService.SetMember(result, "ChatRoomName", client.GuildChatRoomName);
					break;
			}
			if (result != null)
			{
				await Send(client, result);
			}
			if (request.GetPacketId() == ePacketId.PKTChatCryptoKeyCreate && client.Account != null)
			{
				client.CryptoKey = client.Account.CryptoKey;
			}
			if (request.GetPacketId() == ePacketId.PKTSay)
			{
				var notify = _game.PacketManager.Allocate(ePacketId.PKTSayNotifyResult, "{}");
				if (client.Login != null)
				{
					GameService.CopyMembers(client.Login, notify);
				}
				GameService.CopyMembers(request, notify);
				var type = ((PKTSay)request).ChatMessageType;
				var guild = type == eChatMessageType.Guild || type == eChatMessageType.GuildLink || type == eChatMessageType.GuildSystem;
				Client[] clients;
				lock (_clients)
				{
					clients = _clients.ToArray();
				}
				foreach (var other in clients)
				{
					if (guild ? other.GuildChatRoomName == client.GuildChatRoomName : other.ChatRoomName == client.ChatRoomName)
					{
						await Send(other, notify);
					}
				}
			}
		}

		private async Task Send(Client client, IPacket packet)
		{
			var bytes = Encoding.UTF8.GetBytes(_game.Write(packet, client.Account, client.CryptoKey));
			await client.SendLock.WaitAsync();
			try
			{
				await client.Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
			}
			catch (Exception)
			{
			}
			finally
			{
				client.SendLock.Release();
			}
		}

		/// <summary>
		/// Sends a system notice (PKTSaySystemNotifyResult) to every connected client, as the chat
		/// server does for an operator's announcement.
		/// </summary>
		public async Task Notify(params string[] messages)
		{
			var notify = (PKTSaySystemNotifyResult)_game.PacketManager.Allocate(ePacketId.PKTSaySystemNotifyResult, "{}");
			notify.MessageList = new List<string>(messages);
			Client[] clients;
			lock (_clients)
			{
				clients = _clients.ToArray();
			}
			foreach (var client in clients)
			{
				await Send(client, notify);
			}
		}

		public void CloseAll()
		{
			lock (_clients)
			{
				foreach (var client in _clients)
				{
					client.Socket.Abort();
				}
				_clients.Clear();
			}
		}
	}
}
