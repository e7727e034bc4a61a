/*
 * Image source, in-game 0 or CDN 1; Max is 2.
 */
namespace Packet.Define
{
	public enum eImageType
	{

		InGame = 0,
		CDN = 1,
		Max
	}
}
