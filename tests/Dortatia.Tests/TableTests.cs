using System;
using System.Collections;
using System.Globalization;
using System.IO;
using DORTATIA;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The table load of the start (UICanvas_Start.Start): the update check gives the CDN, the
	// bundle URL table names the bundles, and TableManager reads every table of Data/BaseLoadInfo
	// through AssetManager from the servers' stand-in, which serves a copy of data/.
	[Collection("Player")]
	public class TableTests : IDisposable
	{
		readonly string _root = Path.Combine(Path.GetTempPath(), "dortatia-tables-" + Guid.NewGuid().ToString("N"));
		readonly GameServer.Server _server;

		public TableTests()
		{
			CopyFolder(Walk.DataRoot(), Path.Combine(_root, "data"));
			_server = new GameServer.Server(Path.Combine(_root, "data"));
			_server.Start(0);
			Player.DataRoot = Path.Combine(_root, "data");
			Player.PlayerFolder = Path.Combine(_root, "player");
			Player.HostMap["*.example"] = "127.0.0.1:" + _server.Port;
		}

		public void Dispose()
		{
			_server.Stop();
			Directory.Delete(_root, true);
		}

		static void CopyFolder(string from, string to)
		{
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(to, Path.GetRelativePath(from, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
		}

		// Runs the start's steps up to the table load on fresh managers, initialized as GameMain.InitializeManagerAll
		// does before it (Character_Talent's rows are kept in DataManager).
		internal static TableManager LoadTables()
		{
			MonoSingleton<GameMain, DontDestroyable>.DestroyThis();
			MonoSingleton<TableManager, DontDestroyable>.DestroyThis();
			MonoSingleton<DataManager, DontDestroyable>.DestroyThis();
			MonoSingleton<AssetManager, DontDestroyable>.DestroyThis();
			Player.Step();

			var gameMain = MonoSingleton<GameMain, DontDestroyable>.inst;
			var tables = MonoSingleton<TableManager, DontDestroyable>.inst;
			var assets = MonoSingleton<AssetManager, DontDestroyable>.inst;
			tables.Initialize();
			MonoSingleton<DataManager, DontDestroyable>.inst.Initialize();
			assets.Initialize();

			bool done = false;
			gameMain.StartCoroutine(Boot(gameMain, assets, tables, () => done = true));
			Assert.True(Player.RunUntil(() => done, 120f));
			return tables;
		}

		static IEnumerator Boot(GameMain gameMain, AssetManager assets, TableManager tables, System.Action done)
		{
			yield return gameMain.StartCoroutine(gameMain.FirstConnection_UDW());
			while (!gameMain.UDW_CONNET.CheckUDW())
				yield return null;
			yield return assets.StartCoroutine(assets.DownloadBundleUrlTable());
			yield return assets.StartCoroutine(assets.UpdateBundleFile(string.Empty, (msg, total, cur, count, index, url) => { }));
			yield return tables.StartCoroutine(tables.LoadTableAsync_BaseLoadInfo());
			done();
		}

		[Fact]
		public void StartLoadsEveryTableFromTheCdn()
		{
			var tables = LoadTables();

			// What the lobby reads: the deck label, the character row, the stage scene.
			Assert.Equal("Active", tables.GetTxtMessage(12060));
			Assert.Equal(1000, tables.GetCharacterSetInfoData(1).Default_Costume01);
			Assert.Equal("WM_01_01", tables.GetStageInfoData(101).Stage_Resource);
			// The client messages come from Resources.
			Assert.Equal("OK", tables.GetTxtClientMessage(1));
			// Once every table is read the bundle is let go.
			Assert.Null((MonoSingleton<AssetManager, DontDestroyable>.inst.FindAssetData("Data/BaseLoadInfo") as cBundleData).AssetBundle);
		}

		[Fact]
		public void ACommaDecimalDeviceReadsTheTablesDotDecimals()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				var tables = LoadTables();

				// GuildRaceScore's first row gives a time bonus of 0.1.
				Assert.Equal(0.1f, tables.GUILD_RACE_SCORE.Get_GuildRaceScore_Data_ByTime(0).TimeBonus_Add);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void BrokenOrMissingTableStopsTheLoad(bool isMissing)
		{
			string mailInfo = Path.Combine(_root, "data", "Bundles", "Data", "BaseLoadInfo", "MailInfo.csv");
			if (isMissing)
				File.Delete(mailInfo);
			else
				File.WriteAllText(mailInfo, "index,MailType,Des,RewardIndex,RewardIcon,Time\r\none,Normal,Welcome,1,Icon,168\r\n");

			var tables = LoadTables();

			// Tables before MailInfo are read, the ones after it are not, and the bundle stays.
			Assert.Equal(1000, tables.GetCharacterSetInfoData(1).Default_Costume01);
			Assert.Null(tables.GetTxtMailInfoData(1));
			Assert.NotNull((MonoSingleton<AssetManager, DontDestroyable>.inst.FindAssetData("Data/BaseLoadInfo") as cBundleData).AssetBundle);
		}
	}
}
