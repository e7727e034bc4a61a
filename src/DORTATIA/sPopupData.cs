/*
 * Pairs an int type code with an object array of arguments, which defaults to null.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	public struct sPopupData
	{
		public int Type;
	    public object[] Params;
	}
}
