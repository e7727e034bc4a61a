using System;
using System.Collections.Generic;

namespace DORTATIA.Utility
{
	public static class Fn
	{
		/// <summary>
		/// The members of an enum from start_ to end_, both included, in declaration order (as
		/// Util.InitDictionary walks them).
		/// </summary>
		public static IEnumerable<T> EachEnum<T>(T start_, T end_)
		{
			T[] values = (T[])Enum.GetValues(typeof(T));
			int indexStart = Array.FindIndex(values, value => value.Equals(start_));
			int indexEnd = Array.FindIndex(values, value => value.Equals(end_));
			for (int i = indexStart; i <= indexEnd; ++i)
			{
				yield return values[i];
			}
		}
	}
}
