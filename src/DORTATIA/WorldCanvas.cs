using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	/**
	  월드 UI Canvas
	 */
	public class WorldCanvas : MonoBehaviour
	{
		/// <summary>
		/// Virtual so that subclasses can register themselves in their own Awake after calling
		/// base.
		/// </summary>
		protected virtual void Awake()
		{

		} // Awake.		
	} // class WorldCanvas.
}
