/*
 * Loads costume rows keyed by CostumeIndex, parsing the use type and target character as enums and
 * keeping stat values and resource names.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	//' ==================================================
	//' class : CostumeInfoData
	//' date   : 2015.04.10
	//' 의상 정보 클래스
	//' ==================================================
	public class CostumeInfoData
	{
        public int					CostumeIndex;                       //CostumeIndex
        
        public eCostumeUseType      UseType;                            //UseType

        public eCharacterTarget     CharacterTarget;                    //CharacterTarget
        
        public int					AttackPoint;                        //AttackPoint
        
        public int					DefencePoint;                       //DefencePoint
        
        public int					HealthPoint;                        //HealthPoint
        
        public string				Modeling;                           //Modeling

        public string               Icon;                               //Icon
    }

	//' ==================================================
	//' class : CostumeInfo
	//' date   : 2015.04.10
	//' 의상 정보 Loader
	//' ==================================================
	public class CostumeInfo : CSVLoader<CostumeInfoData>
	{
		public CostumeInfo()
			: base("CostumeInfo", "Data/BaseLoadInfo")
		{
		}

		#region override function
		public override void SetData (ref string[] column_)
		{
			int idx = 0;
			
			CostumeInfoData info    	= new CostumeInfoData ();
            info.CostumeIndex			= ParseInt(column_[idx++]);
            // The second column is skipped and never read, so UseType comes from the third column.
            idx++;
            info.UseType				= ParseEnum<eCostumeUseType>(column_[idx++], true);
            // The order after the skip is target, attack, defence, health, modeling name and icon
            // name, so a row needs nine columns in all.
            info.CharacterTarget		= ParseEnum<eCharacterTarget>(column_[idx++], true);
            info.AttackPoint			= ParseInt(column_[idx++]);
            info.DefencePoint			= ParseInt(column_[idx++]);
            info.HealthPoint			= ParseInt(column_[idx++]);
            info.Modeling				= ParseString(column_[idx++], false);
            info.Icon				    = ParseString(column_[idx++], false);

			// CostumeIndex is the key, so a repeated index makes Add throw.
			_dictionary.Add (info.CostumeIndex, info);
		}
		#endregion
	}
}
