using System;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using DORTATIA;
using Packet;
using Packet.Base;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dortatia.Tests
{
	// Chat in the lobby, over the chat stand-in, with another player on a second connection.
	[Collection("Player")]
	public class ChatJobTests
	{
		const string Chat = "UI_Panel_ChatMain/Group_Chat/";

		// a second player on the chat server: its login, then what it says
		static void OtherPlayerSays(Walk walk, string nickName, string message)
		{
			using (var socket = new ClientWebSocket())
			{
				socket.ConnectAsync(new Uri("ws://127.0.0.1:" + walk.Server.Port + "/api/PacketReceiver"), CancellationToken.None).Wait();
				var login = new PKTChatLogin() { AccountSN = 1, NickName = nickName, CharacterLevel = 7, CostumeIndex = DataManager.inst.CostumeIndex };
				var say = new PKTSay() { AccountSN = 1, Message = message, ChatMessageType = Packet.DataType.eChatMessageType.Normal };
				// in this player's channel
				var room = new PKTChatRoomChange() { AccountSN = 1, NewChatRoomName = DataManager.inst.ChatRoomName };
				foreach (IPacket packet in new IPacket[] { login, room, say })
				{
					byte[] text = Encoding.UTF8.GetBytes(walk.Server.Game.Write(packet, null, GameServer.ChatService.DefaultCryptoKey));
					socket.SendAsync(new ArraySegment<byte>(text), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
				}
				Arrives(walk, "\"" + message + "\"");
			}
		}

		// waits, in real time too, for what the chat server sends to show on the screen
		static void Arrives(Walk walk, string shown)
		{
			for (int i = 0; i < 250 && !walk.Run("screen").Contains(shown); i++)
			{
				Thread.Sleep(20);
				walk.Run("wait 0.1");
			}
			Assert.Contains(shown, walk.Run("screen"));
		}

		// the lobby's first popups (attendance, shop offers), closed as they come
		internal static void ClosePopups(Walk walk)
		{
			walk.Run("wait 2");
			for (string close; (close = walk.Run("screen").Split('\n').FirstOrDefault(line => line.StartsWith("UI_Canvas_Lobby/Layer_Popup/") && line.EndsWith("/Button_Close [button]"))) != null; walk.Run("wait 2"))
				walk.Run("click " + close.Split(' ')[0]);
		}

		[Fact]
		public void ChatConnectsChangesChannelSendsAndShowsPlayersAndNotices()
		{
			using (var walk = new Walk())
			{
				ClosePopups(walk);
				walk.Click("UI_Panel_TopMenu/Panel_Main/Button_Chat");
				// the key exchange and the chat login give the first channel
				string channel = " " + TableManager.inst.GetTxtMessage(20608);
				Arrives(walk, Chat + "Button_Channel/Text \"1" + channel + "\"");
				// an empty message is not sent
				walk.Click(Chat + "Button_Enter");
				Assert.Equal("", walk.Run("type " + walk.WaitFor(Chat + "InputField") + " Hello there"));
				walk.Click(Chat + "Button_Enter");
				Arrives(walk, "/Text_MessageFirst \"Hello there\"");
				// one line from this player: the empty message was not sent before it
				Assert.Single(walk.Run("screen").Split('\n'), line => line.Contains("/UI_Panel_ChatMain/") && line.EndsWith("/Text_NickName \"Tester : \""));
				// another channel
				walk.Click(Chat + "Button_Channel");
				Assert.Equal("", walk.Run("type " + walk.WaitFor("UI_Popup_ChatChannel/Panel_Popup/InputField") + " 7"));
				walk.Click("UI_Popup_ChatChannel/Panel_Popup/Button_Enter");
				Arrives(walk, "UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.WaitFor(line => line.EndsWith(Chat + "Button_Channel/Text \"7" + channel + "\""), "the new channel");
				Assert.Equal("7", DataManager.inst.ChatRoomName);
				// another player's line opens that player's info
				OtherPlayerSays(walk, "Other", "Hi Tester");
				GameObject nickName = UIManager.inst.CanvasLobby.PanelChatMain.transform.Find("Group_Chat/Mask_Chat/Normal/Grid/Content").Cast<Transform>()
					.Select(line => line.Find("Text_NickName").gameObject).Single(go => go.GetComponent<Text>().text.StartsWith("Other"));
				Player.Click(nickName);
				walk.Run("wait 1");
				Assert.EndsWith(" \"Other\"", walk.Line("UI_Popup_ChatCharacterInfo/Panel_Popup/Text_Name"));
				// the server's system notice
				walk.Server.Chat.Notify("Server notice").Wait();
				Arrives(walk, "Panel_Popup/Text_Title \"Server notice\"");
			}
		}

		// a player on a second connection to the chat server, with its packets sent
		static ClientWebSocket Connect(Walk walk, params IPacket[] packets)
		{
			var socket = new ClientWebSocket();
			socket.ConnectAsync(new Uri("ws://127.0.0.1:" + walk.Server.Port + "/api/PacketReceiver"), CancellationToken.None).Wait();
			foreach (IPacket packet in packets)
			{
				byte[] text = Encoding.UTF8.GetBytes(walk.Server.Game.Write(packet, null, GameServer.ChatService.DefaultCryptoKey));
				socket.SendAsync(new ArraySegment<byte>(text), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
			}
			return socket;
		}

		// the messages that connection hears, up to the message last
		static string[] Heard(Walk walk, ClientWebSocket socket, string last)
		{
			var heard = new System.Collections.Generic.List<string>();
			var buffer = new byte[64 * 1024];
			while (!heard.Contains(last))
			{
				WebSocketReceiveResult received = socket.ReceiveAsync(new ArraySegment<byte>(buffer), new CancellationTokenSource(5000).Token).Result;
				IPacket packet;
				GameServer.Account account;
				if (walk.Server.Game.Read(Encoding.UTF8.GetString(buffer, 0, received.Count), out packet, out account, GameServer.ChatService.DefaultCryptoKey) && packet is PKTSayNotifyResult)
					heard.Add(((PKTSayNotifyResult)packet).Message);
			}
			return heard.ToArray();
		}

		// The guild's chat reaches a member on another channel, and not a player outside the guild on the sender's channel
		[Fact]
		public void GuildChatGoesToTheGuildNotTheChannel()
		{
			using (var walk = new Walk())
			{
				SocialJobTests.CreateGuild(walk);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Chat");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor(Chat + "ToggleGroup_ItemType/Toggle_ItemType_02")));
				Arrives(walk, Chat + "Button_Channel/Text \"Knights " + TableManager.inst.GetTxtMessage(20608) + "\"");
				using (var outsider = Connect(walk, new PKTChatLogin() { AccountSN = 1, NickName = "Other" }, new PKTChatRoomChange() { AccountSN = 1, NewChatRoomName = "7" }, new PKTSay() { AccountSN = 1, Message = "Here", ChatMessageType = Packet.DataType.eChatMessageType.Normal }))
				{
					Heard(walk, outsider, "Here");
					using (Connect(walk, new PKTChatLogin() { AccountSN = 1, NickName = "Mate" }, new PKTChatRoomChange() { AccountSN = 1, NewChatRoomName = "7" }, new PKTGuildChatLogin() { AccountSN = 1, NickName = "Mate", GuildName = "Knights" },
						new PKTSay() { AccountSN = 1, Message = "For the Knights", ChatMessageType = Packet.DataType.eChatMessageType.Guild }, new PKTSay() { AccountSN = 1, Message = "Hello seven", ChatMessageType = Packet.DataType.eChatMessageType.Normal }))
					{
						Arrives(walk, "/Guild/Grid/Content/UI_Entry_ChatLine(Clone)/Text_MessageFirst \"For the Knights\"");
						Assert.DoesNotContain("For the Knights", Heard(walk, outsider, "Hello seven"));
					}
				}
			}
		}
	}
}
