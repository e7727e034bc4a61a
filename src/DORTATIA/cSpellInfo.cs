/*
 * Plain data holder for one spell entry: icon, index, time, active flag and buff key.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class cSpellInfo
	{
		public Image _imgIcon;

		public int _index;

		public float _time;

		public bool _isActive;

		public int _buffkey;
	}
}
