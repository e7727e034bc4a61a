/*
 * Loads talent rows keyed by Talent_Index and, while loading, reports each talent type's maximum
 * level and first index to the DataManager singleton. Rows of one type link through
 * Next_Talent_Index, and the code treats 0 there as the last step. GetDataList later gathers every
 * row of a type.
 */
using System;
using System.Collections.Generic;
using Packet.DataType;

namespace DORTATIA
{
    public class CharacterTalentData
    {
        public int             Talent_Index;		    // 탤런트 인덱스

        public eCharacterTalent Type;	                // 탤런트 타입

        public float           Type_Value;              // 타입 값

        public int             Type_Level;              // 타입 레벨

        public int             Active_Point;            // 필요 포인트

        public int             Next_Talent_Index;       // 상위 탤런트 인덱스

        public bool            Purchase_Cash;           // 캐쉬 구입 가능

        public int             Cash_Price;              // 구입 가격

        public string          Icon_Resource;           // 아이콘 이름

    }

    public class CharacterTalent : CSVLoader<CharacterTalentData>
    {
        public CharacterTalent()
            : base("Character_Talent", "Data/BaseLoadInfo")
        {
        }

        #region override function
        public override void SetData(ref string[] _stat)    
        {
            int idx = 0;

            CharacterTalentData info = new CharacterTalentData();
            info.Talent_Index       = int.Parse(_stat[idx++]);
            info.Type               = Util.ParseEnum<eCharacterTalent>( _stat[idx++], false, true );
            info.Type_Value         = int.Parse(_stat[idx++]);
            info.Type_Level         = int.Parse( _stat[idx++] );
            info.Active_Point       = int.Parse( _stat[idx++] );
            info.Next_Talent_Index  = int.Parse( _stat[idx++] );
            // bool.Parse accepts only true or false, ignoring case and surrounding spaces, so a 0
            // or 1 in this column throws.
            info.Purchase_Cash      = bool.Parse( _stat[idx++] );
            info.Cash_Price         = int.Parse(_stat[idx++]);
            info.Icon_Resource      = _stat[idx++];

            // A row with no next talent is taken as the top of its type, so its Type_Level is
            // recorded as the maximum. For example, a row with Type_Level 5 and Next_Talent_Index
            // 0 sets that type's maximum to 5.
            if( info.Next_Talent_Index == 0 )
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.SetMaxTalentLevel( info.Type, info.Type_Level );
            }

            // Level-1 rows register where each type's chain starts. A row that is both level 1 and
            // last triggers both calls.
            if( info.Type_Level == 1 )
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.SetTalentFirstIndex( info.Type, info.Talent_Index );
            }

            // The DataManager calls above run before Add, so a duplicate Talent_Index that makes
            // Add throw still leaves those values recorded.
            _dictionary.Add(info.Talent_Index, info);
        }
        #endregion

        /// <summary>
        /// Scans every loaded talent and returns a new list of those with the given type, in
        /// dictionary enumeration order rather than by level. An unknown type gives an empty list,
        /// never null.
        /// </summary>
        public List<CharacterTalentData> GetDataList( eCharacterTalent talentType )
        {
            List<CharacterTalentData> list = new List<CharacterTalentData>();

            foreach (CharacterTalentData data in _dictionary.Values )
            {
                if( data.Type == talentType )
                {
                    list.Add( data );
                }
            }

            return list;
        }
    }
}
