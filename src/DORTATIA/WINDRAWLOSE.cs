/*
 * Outcome enum: NONE is 0, Win to Loss 1–3, MAX 4.
 */
using UnityEngine;

namespace DORTATIA
{
	public enum WINDRAWLOSE
	{
		NONE = 0,

		Win,
		Draw,
		Loss,

		MAX,

	}

}
