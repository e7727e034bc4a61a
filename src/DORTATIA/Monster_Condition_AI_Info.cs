/*
 * Loads the Monster_Condition_AI_Info table into MonConditionAIInfo records grouped by
 * ConditionAI_Index. Two type columns are parsed into MONSTER_AI_CONDITION_TYPE and
 * MONSTER_AUTO_SPELL_TARGET along the way. Because the base is the multi-key loader, several rows
 * may share an index, and GetMonsterConditionAI hands back the whole group as a list.
 */
using System.Collections.Generic;
using Packet.DataType;
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// One parsed row; its fields are declared in the same order as the 15 columns SetData reads.
    /// </summary>
    public class MonConditionAIInfo
    {
        public int ConditionAI_Index;

        public string Des;
        public MONSTER_AI_CONDITION_TYPE Condition_Type;
        public int Condition_Value;
        public string Active_FX_Position;
        public string Active_FX_Resource_Lock;
        public string Active_FX_Resource;
        public string Active_Sound_Resource;
        public string WeaponGroup;
        public MONSTER_AUTO_SPELL_TARGET Target_Type;
        public int Spell_Index;
        public int Value;
        public int Effect_Duration;
        public int TickTime;
        public string Des_Eff;
    }

    public class Monster_Condition_AI_Info : CSVLoaderMultiKey< MonConditionAIInfo >
    {
        public Monster_Condition_AI_Info()
            :base( "Monster_Condition_AI_Info", "Data/BaseLoadInfo" )
        {
        }

        /// <summary>
        /// Reads the 15 columns by position. A short row throws IndexOutOfRangeException, and a
        /// non-numeric cell in any int.Parse column throws FormatException, in both cases before
        /// the record is added.
        /// </summary>
        public override void SetData( ref string[] _stat )
        {
            int _idx = 0;
            MonConditionAIInfo data = new MonConditionAIInfo();

            data.ConditionAI_Index          = int.Parse(_stat[ _idx++ ]);
            data.Des                        = _stat[ _idx++ ];
            data.Condition_Type             = Util.ParseEnum<MONSTER_AI_CONDITION_TYPE>(_stat[ _idx++ ],false);
            data.Condition_Value            = int.Parse(_stat[ _idx++ ]);
            data.Active_FX_Position         = _stat[ _idx++ ];
            data.Active_FX_Resource_Lock    = _stat[ _idx++ ];
            data.Active_FX_Resource         = _stat[ _idx++ ];
            data.Active_Sound_Resource      = _stat[ _idx++ ];
            data.WeaponGroup                = _stat[ _idx++ ];
            data.Target_Type                = Util.ParseEnum<MONSTER_AUTO_SPELL_TARGET>(_stat[ _idx++ ],false);
            data.Spell_Index                = int.Parse(_stat[ _idx++ ]);
            data.Value                      = int.Parse(_stat[ _idx++ ]);
            data.Effect_Duration            = int.Parse(_stat[ _idx++ ]);
            data.TickTime                   = int.Parse(_stat[ _idx++ ]);
            data.Des_Eff                    = _stat[ _idx++ ];

            _dictionary.Add(data.ConditionAI_Index, data);
        }

        /// <summary>
        /// Returns the list GetData gives for the index, or null when GetData gives null; the null
        /// check does not change the value returned.
        /// </summary>
        public List<MonConditionAIInfo> GetMonsterConditionAI(int ConditionIndex )
        {
            List<MonConditionAIInfo> data = GetData( ConditionIndex );

            if( data != null )
            {
                return data;
            }

            return null;
        }

    }
}
