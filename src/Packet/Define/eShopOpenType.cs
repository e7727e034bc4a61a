namespace Packet.Define 
{
	/// <summary>
	/// Which shop parts are open; All is the default.
	/// </summary>
	public enum eShopOpenType
	{
		All = 0, // 상점, 패키지 모두 열림(기본값)
		PopupPackage = 1, // 팝업, 패키지에 한해 열림
		GoodsShop = 2, // 상점에 한해 열림
		Max
	}
}
