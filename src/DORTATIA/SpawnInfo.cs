/*
 * Holds one spawn entry: a monster index (-1 when unset), a group type, a reserve flag and an
 * optional preloaded object.
 */
using UnityEngine;

namespace DORTATIA {
	public class SpawnInfo
	{
		public int MonsterIndex;
		public string Group_Type;
		public bool bReserveSpawn;
		public GameObject preLoad_monster;

		public SpawnInfo()
		{
			MonsterIndex = -1;
			Group_Type = string.Empty;
			bReserveSpawn = false;
			preLoad_monster = null;
		}
	}
}
