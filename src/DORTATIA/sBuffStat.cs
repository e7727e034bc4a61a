/*
 * Holds an integer minimum and maximum; both default to zero.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	public struct sBuffStat
	{
		public int MinValue;
		public int MaxValue;
	}
}
