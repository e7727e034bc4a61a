using System;
using System.Collections;
using System.IO;
using DORTATIA;
using GameLib.Utility;
using Packet;
using Packet.Data;
using Packet.DataType;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The account data of the login (UIPanel_Start.Main / UIPanel_CharacterCreate): the game
	// server's PKTAccountDataLoadResult goes through DataManager.MakeDataAll, which the lobby then
	// reads. The tables it needs are loaded as the start loads them, from the servers' stand-in (TableTests).
	[Collection("Player")]
	public class DataManagerTests : IDisposable
	{
		readonly GameServer.Server _server = new GameServer.Server(Walk.DataRoot());

		public DataManagerTests()
		{
			_server.Start(0);
			Player.DataRoot = _server.DataRoot;
			Player.PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-data-" + Guid.NewGuid().ToString("N"));
			Player.HostMap["*.example"] = "127.0.0.1:" + _server.Port;
		}

		public void Dispose()
		{
			_server.Stop();
			if (Directory.Exists(Player.PlayerFolder))
				Directory.Delete(Player.PlayerFolder, true);
		}

		[Fact]
		public void AccountDataLoadResultFillsTheAccount()
		{
			TableTests.LoadTables();
			var data = MonoSingleton<DataManager, DontDestroyable>.inst;

			// The account as the server holds it after nickname and character creation.
			var account = new GameServer.Account(7, ePlatformType.Guest, "guest-7");
			account.Data.AccountInfoData.NickName = "Tester";
			account.Data.AccountInfoData.MoneyData.Gold = 1500;
			account.Data.AccountInfoData.MoneyData.Cash = 30;
			var character = new CharacterData();
			character.CharacterSN = account.NewSN();
			character.CharacterIndex = 1;
			character.CostumeIndex = 1000;
			character.CharacterLevel = 2;
			character.CharacterGrade = eCharacterGrade.C;
			account.Data.CharacterDataList.Add(character);
			account.Data.CostumeDataList.Add(ContentsFactoryManager.NewCostumeData(1000, eCharacterTarget.Ed, DateTime.MaxValue));
			var result = (PKTAccountDataLoadResult)_server.Game.NewResult(new PKTAccountDataLoad { AccountSN = 7, AuthKey = "auth" }, account);
			data.AuthKey = "auth";

			Assert.False(data.CheckLogin());
			data.MakeDataAll(result);

			Assert.True(data.CheckLogin());
			Assert.Equal(7, data.AccountSN);
			Assert.Equal("Tester", data.NickName);
			Assert.Equal(1500, data.CurGold);
			Assert.Equal(30, data.CurCash);
			Assert.Equal(character.CharacterSN, data.CharacterSN);
			Assert.Equal(2, data.CharacterLevel);
			Assert.Equal(1000, data.CostumeIndex);
			// The character's stats come from its level's row of CharacterGrowInfo.
			Assert.Equal(200, data.HealthPoint);
			Assert.True(data.IsUnvisited);
		}
	}
}
