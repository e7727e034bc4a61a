using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Stand-in for the lobby camera's bloom image effect: WorldCanvas_Lobby only switches it on
	/// and off, and no renderer is rebuilt here.
	/// </summary>
	public class WM_PostBloom : MonoBehaviour
	{
	}
}
