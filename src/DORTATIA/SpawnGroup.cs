/*
 * Groups spawn-point objects under one parent, fires their Spawn components, and tells a
 * BattleField when every spawn has finished. AddSpawn registers and parents each spawn object.
 * SetMonsterFirstLoadInfo passes each spawn's first monster index and group type to the stage
 * scene loader for preloading. MonsterFirstLoad then fires all of them, and MonsterSpawn fires
 * only those matching an ID. StartSpawnGroup starts a coroutine that keeps polling
 * CheckSpawnGroupenable until it returns false, then marks the group ended and calls
 * BattleField.NextSpawnGroup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	public class SpawnGroup : MonoBehaviour
	{
		/// <summary>
		/// Seconds CheckSpawnGroupEnd waits before each poll of the spawns.
		/// </summary>
		private const float END_CHECK_TIME = 0F;
		/// <summary>
		/// Set to true by CheckSpawnGroupEnd once the group counts as finished; serialized so it
		/// shows in the Inspector.
		/// </summary>
		[SerializeField]public bool IsSpawnGroupEnd = false;

		public int SPAWN_GROUP_ID { get; set; }
		public MonsterLoader MONSTER_LOADER { get; set; }
		public BattleField BATTLE_FILED { get; set; }

		//------------------------------------------------------------
		private List<GameObject> _monsterSpwanList;
		//------------------------------------------------------------

		private float fSpawnGroup_StartTime;

		//------------------------------------------------------------
		void Awake()
		{
			// Created in Awake, so AddSpawn and every loop below rely on Awake having run first.
			_monsterSpwanList = new List<GameObject>();
		}
		//------------------------------------------------------------
		void Start()
		{

		}

		//==================================================================================
		public void StartSpawnGroup()
		{
			StartCoroutine("CheckSpawnGroupEnd");
		}

		//========================================================================
		public void AddSpawn(GameObject inputSpawn)
		{
			_monsterSpwanList.Add(inputSpawn);

			// Parents the spawn under this group's transform, so it moves with the group in the
			// hierarchy.
			inputSpawn.transform.parent = this.gameObject.transform;
		}

		//========================================================================
		public void MonsterFirstLoad()
		{
			if(MONSTER_LOADER == null) return;
			if(_monsterSpwanList.Count<=0) return;

			// Recorded only when a loader is set and the list is non-empty; otherwise
			// Get_SpawnGroup_StartTime keeps its earlier value, 0 by default.
			fSpawnGroup_StartTime = Time.time;
			for( int n=0; n<_monsterSpwanList.Count; n++)
			{
				Spawn go_monsterspawn = _monsterSpwanList[n].GetComponent<Spawn>();
				if(go_monsterspawn != null)
				{
					go_monsterspawn.Spwan();
				}
			}
		}
		//========================================================================
		public void SetMonsterFirstLoadInfo()
		{
			if(MONSTER_LOADER == null) return;
			if(_monsterSpwanList.Count<=0) return;

			for( int n=0; n<_monsterSpwanList.Count; n++)
			{
				Spawn go_monsterspawn = _monsterSpwanList[n].GetComponent<Spawn>();
				if(go_monsterspawn != null)
				{
					// Spawns that return no first SpawnInfo are skipped, so nothing is accumulated
					// for them.
					SpawnInfo g_spawninfo = go_monsterspawn.GetFirstSpawnMonsterIndex();
					if(g_spawninfo == null)
					{
						continue;
					}
					StageController control = GameObjectManager.inst.GetStageContrl();
					if(control != null)
					{
						StageSceneLoader ssLoader = control.stageSceneLoaderContrl;
						if(ssLoader != null)
						{
							ssLoader.AccumMonsterPreLoadBasis(g_spawninfo.MonsterIndex,g_spawninfo.Group_Type);
						}
					}
				}
			}
		}
		//========================================================================
		public void MonsterSpawn(int SpawnIndexID)
		{
			for( int n=0; n<_monsterSpwanList.Count; n++)
			{
				if(_monsterSpwanList[n] == null) continue;

				Spawn go_monsterspawn = _monsterSpwanList[n].GetComponent<Spawn>();
				// Every spawn with a matching ID fires, so duplicate IDs spawn more than once.
				if(go_monsterspawn != null && go_monsterspawn.SPAWN_ID == SpawnIndexID)
				{
					go_monsterspawn.Spwan();
				}
			}
		}
		//========================================================================
		public bool CheckSpawnGroupenable()
		{
			// Counts finished spawns; with three spawns and two finished, nCnt is 2, which is less
			// than 3, so the method returns true.
			int nCnt = 0;
			
			for( int n=0; n<_monsterSpwanList.Count; n++)
			{
				if(_monsterSpwanList[n] != null)
				{
					Spawn go_monsterspawn = _monsterSpwanList[n].GetComponent<Spawn>();
					if(go_monsterspawn == null || go_monsterspawn.Check_SpawnEnd()) nCnt++;
				}
				else nCnt++;
			}
			
			// Null entries and spawns without a Spawn component count as finished. An empty list
			// counts as finished at once (0 >= 0).
			if (nCnt >= _monsterSpwanList.Count)  return false;
			else		          						return true;
		}
		//========================================================================
		private IEnumerator CheckSpawnGroupEnd()
		{
			yield return new WaitForSeconds(END_CHECK_TIME);

			// False means every spawn counts as finished; true starts a fresh run of this
			// coroutine to poll again.
			if (CheckSpawnGroupenable() == false)
			{
				IsSpawnGroupEnd = true;
				if(BATTLE_FILED != null)
				{
					BATTLE_FILED.NextSpawnGroup();
				}
				StopCoroutine("CheckSpawnGroupEnd");
			}
			else StartCoroutine("CheckSpawnGroupEnd");
		}
		//========================================================================
		public List<GameObject> Get_MonsterSpawnList()
		{
			// Returns the live list itself, so callers that change it change this group's spawns.
			if(_monsterSpwanList != null) 
					return _monsterSpwanList;
			return null;
		}

		//========================================================================
		public float Get_SpawnGroup_StartTime()
		{
			return fSpawnGroup_StartTime;
		}

	}
}
