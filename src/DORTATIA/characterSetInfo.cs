/*
 * Loads each character's starting setup keyed by Character_Index: main weapon type, level cap, one
 * item index per weapon kind, default skills, base stats, resilience factors, default costumes,
 * the default adventure zone and stage, and a weapon icon name. SetData reads 39 columns in a
 * fixed order that follows the field order of CharacterSetInfoData, skipping only the second
 * column.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	//' ==================================================
	//' class : CharacterSetInfoData
	//' date   : 2015.04.10
	//' 캐릭터 셋 정보 클래스
	//' ==================================================
	public class CharacterSetInfoData
	{
		public int               Character_Index;           //캐릭터 인덱스

		/// <summary>
		/// Parsed as an enum from column 2, because column 1 is skipped.
		/// </summary>
		public WEAPON_TYPE       Main_Weapon;               // 주무기 종류

		public int               MaxLv;	                    //캐릭터 최대 레벨

		/// <summary>
		/// This and the five item indexes after it are read from columns 4 to 9 in field order, one
		/// per weapon kind.
		/// </summary>
		public int               ArcaneSword_Item_Index;	//비전검 인덱스

		public int               DualBlade_Item_Index;	    //양날검 인덱스

		public int               PsychicBow_Item_Index;	    //염동궁 인덱스

		public int               MentalStaff_Item_Index;	//정신창 인덱스

		public int               BlazePistol_Item_Index;	//화염권총 인덱스

		public int               EnergyGauntlet_Item_Index;	//에너지건틀릿 인덱스

		/// <summary>
		/// The normal attack index and the four default skill indexes occupy columns 4 + 6 = 10
		/// through 14.
		/// </summary>
		public int               NormalAttack_Skill_Index;	    //노말어택스킬 인덱스

		public int               Default_ActiveSkill1_Index;	//액티브1 인덱스

		public int               Default_ActiveSkill2_Index;	//액티브2 인덱스

		public int               Default_ActiveSkill3_Index;	//액티브3 인덱스

		public int               Default_PassiveSkill_Index;	//패시브4 인덱스

		/// <summary>
		/// The fourteen integer stats from here to Wisdom_Resist are read from columns 15 to 28.
		/// </summary>
		public int               HealthPoint;               //HP

		public int               AttackPoint;	            //공격력

		public int               DefencePoint;	            //방어력

		public int               Accuracy;	                //명중

		public int               Critical;	                //치명타 적중률

		public int               Critical_Damage;           //치명타 피해

		public int               Effect_Accuracy;	        //상태이상 공격 적중률

		public int               Evasion;	                //회피율

		public int               Block;	                    //막기율

		public int               Effect_Resist;	            //상태이상 저항력

		public int               Justice_Resist;	        //정의 상태이상 저항력

		public int               Proprieties_Resist;	    //예의 상태이상 저항력

		public int               Benevolence_Resist;	    //인덕 상태이상 저항력

		public int               Wisdom_Resist;	            //지혜 상태이상 저항력

		/// <summary>
		/// The four resilience values are floats, read from columns 29 to 32 through ParseFloat.
		/// </summary>
		public float             Dmg_Resilience;            // 공격력 연산값

		public float             Heal_Dmg_Resilience;       // 힐량 연산값

		public float             HP_Resilience;             // HP 연산값

		public float             DEF_Resilience;            // 방어력 연산값

		/// <summary>
		/// Default costumes take columns 33 to 35.
		/// </summary>
		public int               Default_Costume01;         // 기본 의상01

		public int               Default_Costume02;         // 기본 의상02

		public int               Default_Costume03;         // 기본 의상03

		/// <summary>
		/// The zone and stage indexes come from columns 36 and 37.
		/// </summary>
		public int			     Default_Adventure_Zone_Index;        //디폴트 모험 모드 지역 인덱스

		public int				 Default_Adventure_Stage_Index;	      //디폴트 모험 스테이지 인덱스

		/// <summary>
		/// The last column read is number 38, so a row needs at least 39 columns.
		/// </summary>
		public string			 Weapon_Icon;						//무기 아이콘 이름
	}

	//' ==================================================
	//' class : CharacterSetInfo
	//' date   : 2015.04.10
	//' 캐릭터 셋 정보 Loader
	//' ==================================================
	public class CharacterSetInfo : CSVLoader<CharacterSetInfoData>
    {
		public CharacterSetInfo()
			: base("CharacterSetInfo", "Data/BaseLoadInfo")
		{
		}

		#region override function
		/// <summary>
		/// Reads columns strictly by position, counting from 0, so adding or removing a column in
		/// the table shifts every later field. For example, an extra column before MaxLv would put
		/// the first weapon item index into MaxLv.
		/// </summary>
		public override void SetData (ref string[] column_)
		{
			int idx = 0;

			CharacterSetInfoData info = new CharacterSetInfoData ();
			info.Character_Index            = ParseInt( column_[idx++] );
			// Column 1 is skipped and never read.
			idx++;
			info.Main_Weapon                = ParseEnum<WEAPON_TYPE> ( column_[idx++], true );
			info.MaxLv                      = ParseInt( column_[idx++] );
			info.ArcaneSword_Item_Index     = ParseInt( column_[idx++] );
			info.DualBlade_Item_Index       = ParseInt( column_[idx++] );
			info.PsychicBow_Item_Index      = ParseInt( column_[idx++] );
			info.MentalStaff_Item_Index     = ParseInt( column_[idx++] );
			info.BlazePistol_Item_Index     = ParseInt( column_[idx++] );
			info.EnergyGauntlet_Item_Index  = ParseInt( column_[idx++] );
			info.NormalAttack_Skill_Index   = ParseInt( column_[idx++] );
			info.Default_ActiveSkill1_Index = ParseInt( column_[idx++] );
			info.Default_ActiveSkill2_Index = ParseInt( column_[idx++] );
			info.Default_ActiveSkill3_Index = ParseInt( column_[idx++] );
			info.Default_PassiveSkill_Index = ParseInt( column_[idx++] );

			info.HealthPoint                = ParseInt( column_[idx++] );
			info.AttackPoint                = ParseInt( column_[idx++] );
			info.DefencePoint               = ParseInt( column_[idx++] );
			info.Accuracy                   = ParseInt( column_[idx++] );
			info.Critical                   = ParseInt( column_[idx++] );
			info.Critical_Damage            = ParseInt( column_[idx++] );
			info.Effect_Accuracy            = ParseInt( column_[idx++] );
			info.Evasion                    = ParseInt( column_[idx++] );
			info.Block                      = ParseInt( column_[idx++] );
			info.Effect_Resist              = ParseInt( column_[idx++] );
			info.Justice_Resist             = ParseInt( column_[idx++] );
			info.Proprieties_Resist         = ParseInt( column_[idx++] );
			info.Benevolence_Resist         = ParseInt( column_[idx++] );
			info.Wisdom_Resist              = ParseInt( column_[idx++] );
			info.Dmg_Resilience             = ParseFloat( column_[idx++] );
			info.Heal_Dmg_Resilience        = ParseFloat( column_[idx++] );
			info.HP_Resilience              = ParseFloat( column_[idx++] );
			info.DEF_Resilience             = ParseFloat( column_[idx++] );
			info.Default_Costume01          = ParseInt( column_[idx++] );
			info.Default_Costume02          = ParseInt( column_[idx++] );
			info.Default_Costume03          = ParseInt( column_[idx++] );

			info.Default_Adventure_Zone_Index	= ParseInt( column_[idx++] );
			info.Default_Adventure_Stage_Index	= ParseInt( column_[idx++] );

			info.Weapon_Icon				= ParseString(column_[idx++], false);

			// Character_Index is the key, so a repeated index makes Add throw.
			_dictionary.Add (info.Character_Index, info);
		}
		#endregion
    }
}
