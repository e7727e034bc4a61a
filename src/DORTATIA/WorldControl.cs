using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	/**
	 월드 Control(칩, 플레이어 포함)
	 */
	public class WorldControl : Control
	{
	}
}
