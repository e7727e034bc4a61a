/*
 * Turns each row of the Monster_SkillInfo table into a MonsterSkillInfoData and stores it under
 * its Skill_Index, then serves lookups by that index. The CSVLoader base calls SetData once per
 * row and owns _dictionary. SetData reads columns strictly by position, so the order of its
 * assignments is the file's column layout. GetMonsterSkillInfoData is the read side and gives null
 * for an index that was not loaded.
 */
using System.Globalization;
using Packet.DataType;
using UnityEngine;

namespace DORTATIA
{
    public class MonsterSkillInfo : CSVLoader< MonsterSkillInfoData >
    {
        public MonsterSkillInfo()
            :base( "Monster_SkillInfo", "Data/BaseLoadInfo" )
        {
        }

        /// <summary>
        /// Reads 71 columns in a fixed order through _idx: 17 general fields, then three 16-column
        /// action blocks starting at positions 17, 33 and 49, then six passive fields from 65. A
        /// row with fewer fields throws IndexOutOfRangeException. A blank or non-numeric cell in
        /// any int.Parse or float.Parse column throws FormatException. Either way the exception
        /// comes before _dictionary.Add, so the row is not stored.
        /// </summary>
        public override void SetData( ref string[] _stat )
        {
            MonsterSkillInfoData data = new MonsterSkillInfoData();

            int _idx = 0;

            data.Skill_Index        = int.Parse(_stat[ _idx++ ]) ;

            data.Name               = _stat[_idx++] ;

            data.SkillAttribute     = _stat[_idx++] ;
            data.UseType            = _stat[_idx++] ;
            data.WeaponGroup        = _stat[_idx++] ;
            // Derived from the WeaponGroup string just read, so it consumes no column; assigning
            // WeaponGroup later does not update eWeaponGroup.
            data.eWeaponGroup        = ParseEnum< eWeaponGroup >(data.WeaponGroup);

            data.SetTime            = int.Parse(_stat[ _idx++ ]) ;
            data.CoolDown           = int.Parse(_stat[ _idx++ ]) ;
            data.TargetType         = _stat[_idx++] ;
            data.TargetAttribute    = _stat[_idx++] ;
            // InvariantCulture makes a cell such as "3.5" parse as 3.5 whatever the device locale
            // is; under a comma-decimal culture the same text could be misread.
            data.MaxRange           = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Animation_Change   = _stat[_idx++] ;
            data.BulletType         = _stat[_idx++] ;
            data.ActionType         = _stat[_idx++] ;
            data.RushRange          = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Collider_Active    = _stat[_idx++] ;
            data.Rotate_Fix         = _stat[_idx++] ;
            data.Target_Fix         = _stat[_idx++] ;

            // First action block, at column 17. Act02 and Act03 repeat the same 16 fields in the
            // same order, so a column added to any one block shifts every later column, including
            // the passives.
            data.Act01_Use              = _stat[_idx++] ;
            data.Act01_Rate             = int.Parse(_stat[ _idx++ ]) ;
            data.Act01_ApplyTarget      = _stat[_idx++] ;
            data.Act01_AreaTarget       = _stat[_idx++] ;
            data.Act01_GroundDistance   = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act01_AreaType         = _stat[_idx++] ;
            data.Act01_Radius_Max       = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act01_Radius_Angle     = int.Parse(_stat[ _idx++ ]) ;
            data.Act01_Box_Width        = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act01_Box_Height       = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act01_Spell_Index      = int.Parse(_stat[ _idx++ ]) ;
            data.Act01_Value            = int.Parse(_stat[ _idx++ ]) ;
            data.Act01_Duration         = int.Parse(_stat[ _idx++ ]) ;
            data.Act01_TickTime         = int.Parse(_stat[ _idx++ ]) ;
         
            data.Act01_TargetCount      = int.Parse(_stat[ _idx++ ]) ;
            data.Act01_UsingCount       = int.Parse(_stat[ _idx++ ]) ;

            data.Act02_Use              = _stat[_idx++] ;
            data.Act02_Rate             = int.Parse(_stat[ _idx++ ]) ;
            data.Act02_ApplyTarget      = _stat[_idx++] ;
            data.Act02_AreaTarget       = _stat[_idx++] ;
            data.Act02_GroundDistance   = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act02_AreaType         = _stat[_idx++] ;
            data.Act02_Radius_Max       = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act02_Radius_Angle     = int.Parse(_stat[ _idx++ ]) ;
            data.Act02_Box_Width        = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act02_Box_Height       = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act02_Spell_Index      = int.Parse(_stat[ _idx++ ]) ;
            data.Act02_Value            = int.Parse(_stat[ _idx++ ]) ;
            data.Act02_Duration         = int.Parse(_stat[ _idx++ ]) ;
            data.Act02_TickTime         = int.Parse(_stat[ _idx++ ]) ;
            
            data.Act02_TargetCount      = int.Parse(_stat[ _idx++ ]) ;
            data.Act02_UsingCount       = int.Parse(_stat[ _idx++ ]) ;

            data.Act03_Use              = _stat[_idx++] ;
            data.Act03_Rate             = int.Parse(_stat[ _idx++ ]) ;
            data.Act03_ApplyTarget      = _stat[_idx++] ;
            data.Act03_AreaTarget       = _stat[_idx++] ;
            data.Act03_GroundDistance   = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act03_AreaType         = _stat[_idx++] ;
            data.Act03_Radius_Max       = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act03_Radius_Angle     = int.Parse(_stat[ _idx++ ]) ;
            data.Act03_Box_Width        = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act03_Box_Height       = float.Parse(_stat[ _idx++ ], CultureInfo.InvariantCulture) ;
            data.Act03_Spell_Index      = int.Parse(_stat[ _idx++ ]) ;
            data.Act03_Value            = int.Parse(_stat[ _idx++ ]) ;
            data.Act03_Duration         = int.Parse(_stat[ _idx++ ]) ;
            data.Act03_TickTime         = int.Parse(_stat[ _idx++ ]) ;

            data.Act03_TargetCount      = int.Parse(_stat[ _idx++ ]) ;
            data.Act03_UsingCount       = int.Parse(_stat[ _idx++ ]) ;

            // The passive fields fill the last six columns, 65 through 70, as spell-index and
            // value pairs.
            data.Passive01_Spell_Index  = int.Parse(_stat[ _idx++ ]) ;
            data.Passive01_Value        = int.Parse(_stat[ _idx++ ]) ;
            data.Passive02_Spell_Index  = int.Parse(_stat[ _idx++ ]) ;
            data.Passive02_Value        = int.Parse(_stat[ _idx++ ]) ;
            data.Passive03_Spell_Index  = int.Parse(_stat[ _idx++ ]) ;
            data.Passive03_Value        = int.Parse(_stat[ _idx++ ]) ;
        
            // Keyed by the first column, so Skill_Index is the value GetMonsterSkillInfoData looks
            // up.
            _dictionary.Add(data.Skill_Index, data);
        }

        /// <summary>
        /// TryGetValue lets a missing Skill_ID yield null instead of throwing, so callers must
        /// check the result before using it.
        /// </summary>
        public MonsterSkillInfoData GetMonsterSkillInfoData( int  Skill_ID )
        {
            MonsterSkillInfoData data = null;

            if ( _dictionary.TryGetValue( Skill_ID,out data ) )
            {
                return data;
            }

            return null;
        }
    }
}
