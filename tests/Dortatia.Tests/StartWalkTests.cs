using Xunit;

namespace Dortatia.Tests
{
	// The start's walk as a new user makes it, in-process and driven by the start's own commands (Walk): the logo and
	// its permission popup, the start screen (version check, patch, bundles, tables, terms), a guest sign-in, the new
	// account's nickname and character, then the lobby showing the account's nickname and goods.
	[Collection("Player")]
	public class StartWalkTests
	{
		[Fact]
		public void NewUserWalksFromTheLogoToTheLobby()
		{
			using (Walk walk = new Walk())
			{
				string lobby = walk.Run("screen");
				Assert.StartsWith("scene WM_Lobby", lobby);
				Assert.Contains("/UI_Panel_LobbyMain", lobby);
				Assert.Matches("/UI_Panel_TopMenu/Panel_Main/Panel_GoodsGold/Text_Value \"[1-9]", lobby);
			}
		}
	}
}
