/*
 * Plain data holders with public fields and no behaviour besides constructors that set defaults:
 * one carries the values of a score change, two describe spawned monsters by battlefield, group,
 * spawn and monster index, and one pairs a monster index and group type with a count. Index fields
 * default to -1, while counts, times and score values default to zero.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace DORTATIA
{
    public class ScoreDirectionData
    {
        public bool bStart;
        public ulong DirectionIndex;
        public int AddScore;
        public int StartScore;
        public int DestScore;
        public int IncreaseValue;
        public int TimeScore;

        /// <summary>
        /// Every field starts at false or zero, so a fresh instance carries no score values until a
        /// caller fills them in.
        /// </summary>
        public ScoreDirectionData()
        {
            bStart = false;
            DirectionIndex = (ulong)0;
            AddScore = 0;
            StartScore = 0;
            DestScore = 0;
            IncreaseValue = 0;
            TimeScore = 0;
        }
    }

    //배치 무결성 검사를 위한 데이터 구조체.
    public class PlacementIntegrityInfo
    {
        public bool bIntegrity;
        public int BattleFieldIndex;
        public int SpawnGroupIndex;
        public int SpawnIndex;
        public int MonsterIndex;
        public int SpawnCount;
        public int SpawnCheckCount;

        public float fSpawnDelay;
        public float fSpawn_StartTime;
        public float fSpawn_EndTime;
        public float fDeathTime;

        public PlacementIntegrityInfo()
        {
            bIntegrity = false;
            // Starting at -1 rather than 0 keeps an unfilled record from looking like it refers to
            // the first battlefield, group, spawn or monster.
            BattleFieldIndex = -1;
            SpawnGroupIndex = -1;
            SpawnIndex = -1;
            MonsterIndex = -1;
            SpawnCount = 0;
            SpawnCheckCount = 0;
            fSpawnDelay = 0.0f;
            fSpawn_StartTime = 0.0f;
            fSpawn_EndTime = 0.0f;
            fDeathTime = 0.0f;
        }
    }

    //보내는 인원수가 몇명인지 검사하기 위한 데이터 구조체.
    public class SpawnObjInfo
    {
        public bool bDeath;
        public int BattleFieldIndex;
        public int SpawnGroupIndex;
        public int SpawnIndex;
        public int MonsterIndex;
        public int KeyIndex;
        public GameObject SpawnObj;

        public SpawnObjInfo()
        {
            bDeath = false;
            BattleFieldIndex = -1;
            SpawnGroupIndex = -1;
            SpawnIndex = -1;
            MonsterIndex = -1;
            KeyIndex = -1;
            // Null until a spawned scene object is assigned.
            SpawnObj = null;
        }
    }

    //PreLoad 할때에 몬스터 리스트를 만들기 위한 데이터 구조체.
    public class SpawnInfoPreLoad
    {
        public int MonsterIndex;
        public string Group_Type;
        public int MonsterCount;

        public SpawnInfoPreLoad()
        {
            MonsterIndex = -1;
            // Empty rather than null, so the field can be read or compared without a null check.
            Group_Type = string.Empty;
            MonsterCount = 0;
        }
    }
}
