using System.Globalization;
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	//' ==================================================
	//' class : CharSkillInfoData
	//' date   : 2015.04.10
	//' 캐릭터스킬 정보 클래스
	//' ==================================================
	public class CharSkillInfoData
	{
		public int				Skill_ID;
		public int				Lv;
		public string			Name;
		public int				Use_Job;
		public int				Skill_Type;          //스킬종류   0 = 일반, 1 = 액티브, 2 = 패시브
		public int				CastingTime;
		public int				CoolTime;
		public int				Target_Info;         // 2 자신을타겟으로 사용하지 못함, 3 자신에게만 사용 가능
		public int				Search_Range;        //적 찾기 범위
		public int				Max_Range;           //최대 사용 거리
		public int				AutoCombat;          //자동 전투 활용  0 = 자동 사용 불가,1 = 자동사용 가능
		public int				Active_Type;
		public int				Active_Target;       //액티브 스킬에 따른 타겟 기준
		public float			Target_Range;        //타입이 레인지일때만 필요한 값
		public int				Active_Range_Max;    //최대 타겟 범위
		public int				Active_Range_Min;    //최소 타겟 범위
		public float			Active_Range_Angle;     //스킬 범위 각 범위
		public int				Active_TargetCount;     //타겟수 카운트
		public int              Ani_Skip;
		public string			Icon;
		public string			Ani_CastingResource;    //스킬 캐스팅모션 스킬 시전 애니메이션 재생 이름
		public string			Ani_Resource;      //스킬 시전 모션      스킬 실행 애니메이션 재생 이름
		public int[]			Effect_Bundle_ID = new int[3];  //스킬에 적용되는 공격값 이펙트의 번들번호
		public int[]			Effect_Point = new int[3];      //스킬에 적용되는 공격값 포인트
		public string			Casting_FX;              //스킬 시전 시 이팩트의 이름
		public string			Action_FX;               //스킬 시전 후 발동 이펙트의 이름
		public int				Action_FX_DelayTime;        //스킬 시전 후 발동 이펙트 재생시간
		public string			Bullet_FX;                  //발사체 스킬 발동 이펙트명
		public float			Bullet_Speed;               //발사체 투사속도
		public string			ReAction_FX;                //발사체 타격시 이펙트명
		public int				ReAction_FX_DelayTime;         //발사체 타격시 이펙트 재생시간
		public float			ReAction_Distance;        //발사체 이펙트 타격지점과 데미지 판정거리	 
		public float			Skill_Ani_Time;          //스킬 재생시간이 너무 길경우 측정 시간
		public int				Castring_Sound;          //캐스팅 사운드
		public int				Action_Sound;            //스킬 시전 사운드 재생           
		public int				ReAction_Sound;          //스킬 적용 사운드
		public int				Darkchange_Use;			//암전 연출 사용	0 = 사용 안함, 1 = 사용
		public float			Dark_FadeOutTime;			// 암전 FadeOut(밤) 시간 = ms
		public float			Dark_FadeKeepTime;			// 암전 유지 시간 = ms
		public float			Dark_FadeInTime;			// 암전 FadeIn(낮) 시간 = ms
	}

	//' ==================================================
	//' class : CharSkillInfo
	//' date   : 2015.04.10
	//' 캐릭터스킬 정보 Loader
	//' ==================================================
	public class CharSkillInfo : CSVLoader<CharSkillInfoData>
	{
		public CharSkillInfo()
			: base("CharSkillInfo", "Data/BaseLoadInfo")
		{
		}

		#region override function
		/// <summary>
		/// Column order here differs from the field order of the data class; each read must stay at
		/// its table column.
		/// </summary>
		public override void SetData (ref string[] _stat)
		{
			CharSkillInfoData info = new CharSkillInfoData ();
			int idx = 0;

			info.Skill_ID = int.Parse (_stat [idx++]);
			info.Lv = int.Parse (_stat [idx++]);
			info.Name = _stat [idx++];
			info.Use_Job = int.Parse (_stat [idx++]);
			info.Skill_Type = int.Parse (_stat [idx++]);
			info.CastingTime = int.Parse (_stat [idx++]);
			info.CoolTime = int.Parse (_stat [idx++]);
			info.Target_Info = int.Parse (_stat [idx++]);
			info.Search_Range = int.Parse (_stat [idx++]);
			info.Max_Range = int.Parse (_stat [idx++]);
			info.AutoCombat = int.Parse (_stat [idx++]);
			info.Active_Type = int.Parse (_stat [idx++]);
			info.Active_Target = int.Parse (_stat [idx++]);
			// Table value is scaled down by 100, e.g. 250 becomes 2.5.
			info.Target_Range = float.Parse (_stat [idx++], CultureInfo.InvariantCulture) * 0.01f;
			info.Active_Range_Max = int.Parse ( _stat [idx++]);
			info.Active_Range_Min = int.Parse ( _stat [idx++] );
			info.Active_Range_Angle = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture);
			info.Active_TargetCount = int.Parse ( _stat [idx++]);
			// The three bundle ids sit right after the target count, while the three effect points
			// come much later, after the animation time.
			info.Effect_Bundle_ID [0] = int.Parse ( _stat [idx++]);
			info.Effect_Bundle_ID [1] = int.Parse ( _stat [idx++]);
			info.Effect_Bundle_ID [2] = int.Parse ( _stat [idx++]);
			info.Ani_Skip = int.Parse ( _stat [idx++]) ;
			info.Icon = _stat [idx++] ;
			info.Ani_CastingResource = _stat [idx++];
			info.Ani_Resource = _stat [idx++] ;
			info.Casting_FX = _stat [idx++];
			info.Action_FX = _stat [idx++];
			info.Action_FX_DelayTime = int.Parse ( _stat [idx++] );
			info.Bullet_FX = _stat [idx++] ;
			info.Bullet_Speed = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture );
			info.ReAction_FX = _stat [idx++];
			info.ReAction_FX_DelayTime = int.Parse (_stat [idx++]);
			info.ReAction_Distance = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture );
			info.Skill_Ani_Time = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture );
			info.Effect_Point [0] = int.Parse ( _stat[idx++] );
			info.Effect_Point [1] = int.Parse ( _stat[idx++]);
			info.Effect_Point [2] = int.Parse ( _stat[idx++]);
			// Casting sound is the only column allowed to be blank or non-numeric; it is left at 0
			// then, while every other number throws.
			int.TryParse ( _stat [idx++], out info.Castring_Sound );
			info.Action_Sound = int.Parse ( _stat [idx++]);
			info.ReAction_Sound = int.Parse ( _stat [idx++]);

			//암전 연출
			info.Darkchange_Use = int.Parse ( _stat [idx++]);
			// The three fade times are stored in milliseconds in the table and converted to
			// seconds, e.g. 500 becomes 0.5.
			info.Dark_FadeOutTime = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture ) * 0.001f;
			info.Dark_FadeKeepTime = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture ) * 0.001f;
			info.Dark_FadeInTime = float.Parse ( _stat [idx++], CultureInfo.InvariantCulture ) * 0.001f;

			// Keyed by skill id alone, so two rows with the same id but different levels throw on
			// Add.
			_dictionary.Add (info.Skill_ID, info);
		
		}
		#endregion

		/// <summary>
		/// Returns null when the id is not in the table.
		/// </summary>
		public CharSkillInfoData GetCharacterSkillInfoData( int Skill_ID )
		{
			CharSkillInfoData data_temp;

			if( _dictionary.TryGetValue( Skill_ID, out data_temp ) )
			{
				return data_temp;
			}

			return null;
		}
	}
}
