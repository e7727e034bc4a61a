using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	/**
	 월드 Node
	 */
	public class WorldNode : WorldControl
	{
	} // class WorldNode.
}
