/*
 * Client-side model of one player character, filled from a server CharacterData packet and the
 * character set-info table. Setup copies the packet fields and fills the normal and guild match-up
 * talent maps. When talent points remain, it raises the lobby hero and hero talent new-mark flags
 * in DataManager. It then looks up the set-info row by index, which also fixes the character type
 * and base weapon. IsMaxLevel depends on that row, so it stays false until Setup has loaded it.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Packet.DataType;
using Packet.Data;

namespace DORTATIA
{
#region cCharaterData - Character Data
	[System.Serializable]
	public class cCharacterData
	{
		[UnityEngine.SerializeField]	private long			_sn;			// 캐릭터의 고유 시리얼 번호
		[UnityEngine.SerializeField]	private int				_index;			// 캐릭터 STR 테이블(html) 기준 index 번호
		[UnityEngine.SerializeField]	private eCharacterIndex	_indexType;		// 캐릭터 구분
		[UnityEngine.SerializeField]	private int				_costumeIndex;	// 캐릭터 코스튬의 인덱스 번호
		[UnityEngine.SerializeField]	private int				_level;			// 캐릭터 레벨
		[UnityEngine.SerializeField]	private int				_exp;			// 캐릭터 경험치
		/// <summary>
		/// Held as an anti-cheat ObscuredInt; the TalentPoint property converts it implicitly to
		/// and from a plain int.
		/// </summary>
		[UnityEngine.SerializeField]	private ObscuredInt		_talentPoint;	// 캐릭터의 보유 탤런트 포인트
		[UnityEngine.SerializeField]	private Dictionary<string /* "Talent_Index" */, int /* "Talent_Level" */> _dictTalent;	// 탤런트 Map < key: 탤런트 인덱스, value: 탤런트 레벨 >
		[UnityEngine.SerializeField]	private int _guildMatchUp_TalentPoint;
		[UnityEngine.SerializeField]	private Dictionary<string /* "Talent_Index" */, int /* "Talent_Level" */> _guildMatchUp_DictTalent;	// 탤런트 Map < key: 탤런트 인덱스, value: 탤런트 레벨 >
		[UnityEngine.SerializeField]	private eCharacterGrade	_grade;			// 캐릭터 등급
		[UnityEngine.SerializeField]	private eCharacterTarget _target;		// 캐릭터 타겟팅
		[UnityEngine.SerializeField]	private CHARACTER_TYPE	_type;			// 캐릭터 타입
		[UnityEngine.SerializeField]	private eCharacterGender _gender;		// 캐릭터 성별
		[UnityEngine.SerializeField]	private WEAPON_TYPE		_baseWeapon;	// 캐릭터의 기본 무기 종류
		[UnityEngine.SerializeField]	private CharacterSetInfoData _charSetInfoData;	// Character Set Info Str Data
		/// <summary>
		/// Setup assigns the packet's array reference, so this shares that array rather than
		/// holding a copy.
		/// </summary>
		[UnityEngine.SerializeField]	private int[]			_lastPlayStageIndex;	// 마지막 플레이 스테이지 인덱스
		[UnityEngine.SerializeField]	private int				_talentResetCount;		// 탤런트 초기화 횟수

		/// <summary>
		/// Both maps are created before Init because Init calls Clear on _dictTalent and needs a
		/// non-null map.
		/// </summary>
		public cCharacterData()
		{
			_dictTalent = new Dictionary<string, int>();
			_guildMatchUp_DictTalent = new Dictionary<string, int>();

			Init();
		}

		public long SN
		{
			get { return _sn; }
			set { _sn = value; }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		public eCharacterIndex IndexType
		{
			get { return _indexType; }
			set { _indexType = value; }
		}

		public int CostumeIndex
		{
			get { return _costumeIndex; }
			set { _costumeIndex = value; }
		}

		public int Level
		{
			get { return _level; }
			set { _level = value; }
		}

		public int Exp
		{
			get { return _exp; }
			set { _exp = value; }
		}

		public int TalentPoint
		{
			get { return _talentPoint; }
			set { _talentPoint = value; }
		}

		public Dictionary<string /* "Talent_Index" */, int /* "Talent_Level" */> DictTalent
		{
			get { return _dictTalent; }
		}

		//GuildMatchUp
		public int GuildMatchUp_TalentPoint
		{
			get { return _guildMatchUp_TalentPoint; }
			set { _guildMatchUp_TalentPoint = value; }
		}

		public Dictionary<string /* "Talent_Index" */, int /* "Talent_Level" */> GuildMatchUp_DictTalent
		{
			get { return _guildMatchUp_DictTalent; }
		}

		public eCharacterGrade CharacterGrade
		{
			get { return _grade; }
			set { _grade = value; }
		}

		public eCharacterTarget Target
		{
			get { return _target; }
			set { _target = value; }
		}

		public CHARACTER_TYPE Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public eCharacterGender Gender
		{
			get { return _gender; }
			set { _gender = value; }
		}

		public WEAPON_TYPE BaseWeapon
		{
			get { return _baseWeapon; }
			set { _baseWeapon = value; }
		}

		public CharacterSetInfoData CharacterSetInfoData
		{
			get { return _charSetInfoData; }
		}

		public bool IsMaxLevel
		{
			// Example: level 50 against MaxLv 50 gives true, and level 49 gives false.
			get { return _charSetInfoData == null ? false : (_level >= _charSetInfoData.MaxLv); }
		}

		public int[] LastPlayStageIndex
		{
			get { return _lastPlayStageIndex; }
		}
		public int TalentResetCount
		{
			get { return _talentResetCount; }
			set { _talentResetCount = value; }
		}
		/// <summary>
		/// Resets identity, progression and normal talents to defaults, with level 1 and grade Max;
		/// the guild match-up map, target, type, weapon and stage indices keep their values.
		/// </summary>
		public void Init()
		{
			_sn = 0;
			_index = 0;
			_costumeIndex = 0;
			_level = 1;
			_exp = 0;
			_talentPoint = 0;
			_dictTalent.Clear();

			_grade = eCharacterGrade.Max;
		}

		/// <summary>
		/// Talents are added with Add, so a key already present in either map throws; Init empties
		/// only the normal map.
		/// </summary>
		public void Setup(CharacterData charData_)
		{
			if (null != charData_)
			{
				_sn				= charData_.CharacterSN;
				_index			= charData_.CharacterIndex;
				// Target is the packet index minus one, while IndexType uses the index unchanged;
				// for example, index 2 gives target value 1 and index type value 2.
				_target			= (eCharacterTarget)(charData_.CharacterIndex - 1);
				_indexType		= (eCharacterIndex)charData_.CharacterIndex;
				_costumeIndex	= charData_.CostumeIndex;
				_level			= charData_.CharacterLevel;
				_exp			= charData_.CharacterExp;
				_talentPoint	= charData_.TalentPoint;
				_grade			= charData_.CharacterGrade;
				_lastPlayStageIndex = charData_.LastPlayStageIndex;
				_talentResetCount = charData_.TalentResetCount;

				// There Are Talents?
				foreach (var pair in charData_.CharacterTalentDataMap.DataMap)
				{
					_dictTalent.Add(pair.Key, pair.Value);
				}

				// 탤런트 포인트가 있으면 New 마크 표시
				if (0 < (int)_talentPoint)
				{
					// Only a positive point count sets the marks, and zero leaves any existing
					// marks as they are.
					MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Lobby(eNewMark_Lobby.Hero, true);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Hero(eNewMark_Hero.Talent, true);
				}

				//GuildMatchUp
				_guildMatchUp_TalentPoint = charData_.TalentPointGuildMatchUp;

				foreach (var pair in charData_.CharacterTalentDataMapMatchUp.DataMap)
				{
					_guildMatchUp_DictTalent.Add(pair.Key, pair.Value);
				}
			}

			// This runs even when charData_ is null, using whatever _index already holds.
			_charSetInfoData	= MonoSingleton<TableManager, DontDestroyable>.inst.GetCharacterSetInfoData((int)_index);
			_type = (CHARACTER_TYPE)_index;
			// The set-info row is dereferenced without a check, so the table needs a row for this
			// index.
			_baseWeapon			= _charSetInfoData.Main_Weapon;
		}

		public void Assign(cCharacterData other_)
		{
		}
    }
#endregion // cCharaterData - Character Data
}
