/*
 * Loads spawn placements for each battlefield and works out which monsters those placements can
 * spawn. SetData groups rows by BattleField_Index through the multi-key loader, and
 * GetPlacementInfoData returns one battlefield's rows. GetSpawnMonsterInfoTable and
 * UpdateSpawnMonsterIndexList walk every row of every battlefield. The first builds a new map from
 * monster id to its MONSTER_INFO entry; the second rewrites TableManager's shared
 * ListSpawnMonsterIndex in place. Each row has five monster slots, and only
 * GetSpawnMonsterInfoTable treats a slot value of 0 as empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DORTATIA
{
    /// <summary>
    /// One placement row; Spawn_Monster_01 to _05 each hold a monster id paired with its own Des
    /// string.
    /// </summary>
    public class PlacementInfoData
    {
        public int      BattleField_Index;
        public int      Spawn_Group;
        public string   Group_Type;
        public int      Spawn_Index;
        public float    Point_X;
        public float    Point_Z;
        public float    Rotation_Y;
        public int      Start_Delay;
        public int      Spawn_Count;
        public int      Spawn_Monster_01;
        public string   Spawn_Des_01;
        public int      Spawn_Monster_02;
        public string   Spawn_Des_02;
        public int      Spawn_Monster_03; 
        public string   Spawn_Des_03;
        public int      Spawn_Monster_04; 
        public string   Spawn_Des_04;
        public int      Spawn_Monster_05;
        public string   Spawn_Des_05;
    }

    public class PlacementInfo : CSVLoaderMultiKey< PlacementInfoData >
    {
        /// <summary>
        /// Leaves the table name and path to the base loader's parameterless constructor, unlike
        /// the overload below.
        /// </summary>
        public PlacementInfo()
        {
        }

        public PlacementInfo(string name, string basePath)
            : base(name, basePath)
        {
        }

        /// <summary>
        /// Reads 19 columns by position. First come four identifying columns, then three floats for
        /// position and Y rotation parsed with InvariantCulture, then two counts, and finally five
        /// monster-id and description pairs.
        /// </summary>
        public override void SetData( ref string[] _stat )
        {
            int _idx = 0;
            PlacementInfoData data = new PlacementInfoData();

            data.BattleField_Index = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Group       = int.Parse(_stat[ _idx++ ]);
            data.Group_Type        = _stat[_idx++];
            data.Spawn_Index       = int.Parse(_stat[ _idx++ ]);
            data.Point_X           = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture);
            data.Point_Z           = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture);
            data.Rotation_Y        = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture);
            data.Start_Delay       = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Count       = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Monster_01  = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Des_01      = _stat[_idx++];
            data.Spawn_Monster_02  = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Des_02      = _stat[_idx++];
            data.Spawn_Monster_03  = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Des_03      = _stat[_idx++];
            data.Spawn_Monster_04  = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Des_04      = _stat[_idx++];
            data.Spawn_Monster_05  = int.Parse(_stat[ _idx++ ]);
            data.Spawn_Des_05      = _stat[_idx++];

            // Several rows can share a BattleField_Index; they land in one list under that key,
            // which the loops below walk with Count and [i].
            _dictionary.Add(data.BattleField_Index, data);
        }

        public List<PlacementInfoData> GetPlacementInfoData( int _BattleField_Index )
        {
            List<PlacementInfoData> data = GetData( _BattleField_Index );

            if( data != null )
            {
                return data;
            }

            return null;
        }

        /// <summary>
        /// Example: rows with slots (101, 0, 102, 101, 0) and (102, 0, 0, 0, 0) yield a map with
        /// keys 101 and 102 only. Zero is filtered out, and an id already present is not added a
        /// second time.
        /// </summary>
        public Dictionary< int, MonsterInfoData > GetSpawnMonsterInfoTable()
        {
            Dictionary< int, MonsterInfoData > tableMonsterInfoTable = TableManager.inst.MONSTER_INFO.GetDataAll();
            Dictionary< int, MonsterInfoData > spawnMonsterTable = new Dictionary< int, MonsterInfoData >();

            foreach( var data_keyvalue in _dictionary )
            {
                for( int i = 0; i < data_keyvalue.Value.Count; ++i )
                {
                    PlacementInfoData data = data_keyvalue.Value[ i ];

                    // An id missing from the monster table is skipped in every slot.
                    try
                    {
                        // Slot one relies on the try/catch: the indexer throws
                        // KeyNotFoundException for an unknown id and the catch swallows it. Slots
                        // two to five check ContainsKey first instead.
                        if( spawnMonsterTable.ContainsKey(data.Spawn_Monster_01).Equals(false) && data.Spawn_Monster_01.Equals(0).Equals(false) )
                        {
                            spawnMonsterTable.Add( data.Spawn_Monster_01, tableMonsterInfoTable[ data.Spawn_Monster_01 ] );
                        }
                    }
                    catch(Exception )
                    {
                    }

                    if( spawnMonsterTable.ContainsKey(data.Spawn_Monster_02).Equals(false) && data.Spawn_Monster_02.Equals(0).Equals(false) && tableMonsterInfoTable.ContainsKey(data.Spawn_Monster_02) )
                    {
                        spawnMonsterTable.Add( data.Spawn_Monster_02, tableMonsterInfoTable[ data.Spawn_Monster_02 ] );
                    }

                    if( spawnMonsterTable.ContainsKey(data.Spawn_Monster_03).Equals(false) && data.Spawn_Monster_03.Equals(0).Equals(false) && tableMonsterInfoTable.ContainsKey(data.Spawn_Monster_03) )
                    {
                        spawnMonsterTable.Add( data.Spawn_Monster_03, tableMonsterInfoTable[ data.Spawn_Monster_03 ] );
                    }

                    if( spawnMonsterTable.ContainsKey(data.Spawn_Monster_04).Equals(false) && data.Spawn_Monster_04.Equals(0).Equals(false) && tableMonsterInfoTable.ContainsKey(data.Spawn_Monster_04) )
                    {
                        spawnMonsterTable.Add( data.Spawn_Monster_04, tableMonsterInfoTable[ data.Spawn_Monster_04 ] );
                    }

                    if( spawnMonsterTable.ContainsKey(data.Spawn_Monster_05).Equals(false) && data.Spawn_Monster_05.Equals(0).Equals(false) && tableMonsterInfoTable.ContainsKey(data.Spawn_Monster_05) )
                    {
                        spawnMonsterTable.Add( data.Spawn_Monster_05, tableMonsterInfoTable[ data.Spawn_Monster_05 ] );
                    }
                }
            }

            return spawnMonsterTable;
        }

        /// <summary>
        /// Clears the shared list before refilling it, so anything holding
        /// TableManager.inst.ListSpawnMonsterIndex sees only the new contents. Ids are gathered
        /// across all battlefields with List.Contains, which is linear in the list length on each
        /// check.
        /// </summary>
        public void UpdateSpawnMonsterIndexList( int add_monsterIndex )
        {
            List< int > list_monsterIndex = TableManager.inst.ListSpawnMonsterIndex;
            list_monsterIndex.Clear();

            foreach( var data_keyvalue in _dictionary )
            {
                for( int i = 0; i < data_keyvalue.Value.Count; ++i )
                {
                    PlacementInfoData data = data_keyvalue.Value[ i ];

                    // There is no zero test here, so an empty slot adds 0 to the list once.
                    // Example: slots (101, 0, 101, 0, 0) add 101 and then 0.
                    if( list_monsterIndex.Contains(data.Spawn_Monster_01).Equals(false) )
                    {
                        list_monsterIndex.Add( data.Spawn_Monster_01 );
                    }

                    if( list_monsterIndex.Contains(data.Spawn_Monster_02).Equals(false) )
                    {
                        list_monsterIndex.Add( data.Spawn_Monster_02 );
                    }

                    if( list_monsterIndex.Contains(data.Spawn_Monster_03).Equals(false) )
                    {
                        list_monsterIndex.Add( data.Spawn_Monster_03 );
                    }

                    if( list_monsterIndex.Contains(data.Spawn_Monster_04).Equals(false) )
                    {
                        list_monsterIndex.Add( data.Spawn_Monster_04 );
                    }

                    if( list_monsterIndex.Contains(data.Spawn_Monster_05).Equals(false) )
                    {
                        list_monsterIndex.Add( data.Spawn_Monster_05 );
                    }
                }
            }

            // Appended without a Contains check, so an id already gathered from the placements can
            // appear twice.
            list_monsterIndex.Add( add_monsterIndex );
        }
    }
}
