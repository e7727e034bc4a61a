/*
 * Represents one skill for the client UI, either owned by the player or built from a table row
 * alone. Setup copies the server's SkillData or a SkillInfoData row into the fields, then resolves
 * the table and text rows by skill index and reinforcement level. Most derived properties
 * dereference those rows, so they need a successful Setup first. Equip state lives in a jagged
 * slot array indexed by deck type and deck index, and the Unequip and SetSlotId methods keep it in
 * step with the slot-state enum. The static Sort methods form a comparison chain for sorting the
 * skill list.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	[System.Serializable]
	public class cSkillData : cBaseData
	{
		public int SkillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}

		public int Grade
		{
			get { return _grade; }
			set { _grade = value; }
		}

		public int ReinforcementLevel
		{
			get { return _reinforcementLevel; }
			set { _reinforcementLevel = value; }
		}

		public int Count
		{
			get { return _count; }
			set { _count = value; }
		}

		public int ReinforcementRewardRate
		{
			get { return _reinforcementRewardRate; }
			set { _reinforcementRewardRate = value; }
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

		public int TranscendenceStep
		{
			get { return _transcendenceStep; }
			set { _transcendenceStep = value; }
		}

		public int StorageSlotId
		{
			get { return _storageSlotId; }
			set { _storageSlotId = value; }
		}

		public bool IsEmptyStorage
		{
			// -1 is the value set by the constructor and by Init, and it means the skill sits in
			// no storage slot.
			get { return _storageSlotId == -1; }
		}

		public eSkillUseType UseType
		{
			get { return _useType; }
			set { _useType = value; }
		}

		public int[][] ArrSlotId
		{
			get { return _arrSlotId; }
		}

		public int CurSlotId
		{
			// Reads the entry for the deck currently selected in DataManager. The cast deck type
			// picks the row and CurDeckIndex picks the column, so an index past the row length
			// throws.
			get { return _arrSlotId[(int)DataManager.inst.CurDeckType][DataManager.inst.CurDeckIndex]; }
		}

		public bool IsNew
		{
			get { return _isNew; }
			set { _isNew = value; }
		}

		public bool IsAchieveMaxLevel
		{
			get { return _isAchieveMaxLevel; }
			set { _isAchieveMaxLevel = value; }
		}

		public bool IsLock
		{
			get { return _isLock; }
			set { _isLock = value; }
		}

		public eSkillSlotState SlotState
		{
			get { return _slotState; }
			set { _slotState = value; }
		}

		public bool IsSlotState_Lock
		{
			get { return _slotState == eSkillSlotState.Lock; }
		}

		public bool IsSlotState_Empty
		{
			get { return _slotState == eSkillSlotState.Empty; }
		}

		public bool IsSlotState_Equip
		{
			get { return _slotState == eSkillSlotState.Equip; }
		}

		public bool IsHighlight { get; set; }

		public int TotalLevel
		{
			// Equal to Level; the Calc stat properties pass this value on to DataManager.
			get { return _level; }
		}

		public int TotalMaxLevel
		{
			// Each transcendence step adds two levels to the table cap: MaxLevel 30 with step 2
			// gives 34.
			get { return _skillInfoData.MaxLevel + _transcendenceStep * 2; }
		}

		public SkillInfoData SkillInfoData
		{
			get { return _skillInfoData; }
			set { _skillInfoData = value; }
		}

		public Txt_SkillInfoData SkillTxtInfoData
		{
			get { return _skillTxtInfoData; }
			set { _skillTxtInfoData = value; }
		}

		[System.Obsolete]
		public int CharacterIndex
		{
			get { return _characterIndex; }
		}


		public bool IsUseType_Active
		{
			get { return _useType == eSkillUseType.Active; }
		}

		public bool IsUseType_Passive
		{
			get { return _useType == eSkillUseType.Passive; }
		}

		public bool IsUseType_Material
		{
			// A skill counts as material whenever its table row names any material type other than
			// Max, whatever its UseType is.
			get { return _skillInfoData.Material_Type != eMaterialType.Max; }
		}

		public bool IsMaterialType_Making
		{
			get { return _skillInfoData.Material_Type == eMaterialType.MakingMaterial; }
		}

		public bool IsMaterialType_Reinforce
		{
			get { return _skillInfoData.Material_Type == eMaterialType.ReinforceMaterial; }
		}

		public bool IsMaterialType_Evolvement
		{
			get { return _skillInfoData.Material_Type == eMaterialType.EvolvementMaterial; }
		}

		public bool IsUseType_MakingMaterial
		{
			get { return IsUseType_Material && IsMaterialType_Making; }
		}

		public bool IsUseType_ReinforceMaterial
		{
			get { return IsUseType_Material && IsMaterialType_Reinforce; }
		}

		public bool IsUseType_EvolvementMaterial
		{
			get { return IsUseType_Material && IsMaterialType_Evolvement; }
		}

		public bool IsReinforceType_Normal
		{
			get { return _skillInfoData.UltimateReinforce == eReinforceType.Normal; }
		}

		public bool IsReinforceType_Ultimate
		{
			get { return _skillInfoData.UltimateReinforce == eReinforceType.UltimateReinforce; }
		}

		public eSkillSlotType SkillSlotType
		{
			get
			{
				// Use types other than Passive and Active map to eSkillSlotType.Max, and that
				// includes the constructor's Max.
				switch( _useType )
				{
				case eSkillUseType.Passive:			return eSkillSlotType.Passive;
				case eSkillUseType.Active:			return eSkillSlotType.Active;
				default:							return eSkillSlotType.Max;
				}
			}
		}

		// 진화 가능한 놈?
		public bool IsEvolvable
		{
			// Grade is copied from the table row in Setup, so a grade-6 or higher skill never
			// qualifies even when its row allows evolution.
			get { return _skillInfoData.UltimateReinforce == eReinforceType.Max && _grade < 6; }
		}

		// 최대 스택 카운트가 1보다 큰 놈
		public bool IsStackable
		{
			get { return 1 < _skillInfoData.Max_StackCount; }
		}

		public bool IsMaxLevel
		{
			// Compares against the transcended cap: a level-32 skill with MaxLevel 30 and one
			// transcendence step has a cap of 32, so it counts as maxed.
			get { return _level >= TotalMaxLevel; }
		}

		public int MaxReinforce
		{
			get
			{
				// Without a table row the reinforcement cap is 0.
				if( _skillInfoData == null )
					return 0;

				// Rows whose UltimateReinforce is Max use their Reinforce value as the cap; every
				// other row uses MaxReinforce.
				if( _skillInfoData.UltimateReinforce == eReinforceType.Max )
					return _skillInfoData.Reinforce;

				return _skillInfoData.MaxReinforce;
			}
		}

		public string WeaponTypeName
		{
			get
			{
				// Each weapon maps to a fixed message id in TableManager's text table, and weapons
				// not listed give an empty string.
				switch( _skillInfoData.UsingWeapon )
				{
				case WEAPON_TYPE.ArcaneSword:				return TableManager.inst.GetTxtMessage( 12027 );
				case WEAPON_TYPE.PsychicBow:				return TableManager.inst.GetTxtMessage( 12028 );
				case WEAPON_TYPE.MentalStaff:				return TableManager.inst.GetTxtMessage( 12030 );
				case WEAPON_TYPE.DualBlade:					return TableManager.inst.GetTxtMessage( 12031 );
				case WEAPON_TYPE.BlazePistol:				return TableManager.inst.GetTxtMessage( 12029 );
				case WEAPON_TYPE.EnergyGauntlet: 			return TableManager.inst.GetTxtMessage( 12032 );
				default:									return string.Empty;
				}
			}
		}

		public string WeaponGroupName
		{
			get
			{
				// Weapon groups follow the same pattern, and an unlisted group gives an empty
				// string.
				switch( _skillInfoData.WeaponGroup )
				{
				case Packet.DataType.eWeaponGroup.Benevolence:	return TableManager.inst.GetTxtMessage( 12083 );
				case Packet.DataType.eWeaponGroup.Justice:		return TableManager.inst.GetTxtMessage( 12084 );
				case Packet.DataType.eWeaponGroup.Proprieties:	return TableManager.inst.GetTxtMessage( 12085 );
				case Packet.DataType.eWeaponGroup.Wisdom:		return TableManager.inst.GetTxtMessage( 12086 );
				default:										return string.Empty;
				}
			}
		}

		public float CalcHealth
		{
			// DataManager computes the stat from the table row and TotalLevel on every read;
			// nothing is cached here.
			get { return DataManager.inst.CalcHealthForSkill( _skillInfoData, TotalLevel ); }
		}

		public float CalcAttack
		{
			get { return DataManager.inst.CalcAttackForSkill( _skillInfoData, TotalLevel ); }
		}

		public float CalcDefence
		{
			get { return DataManager.inst.CalcDefenceForSkill( _skillInfoData, TotalLevel ); }
		}

		public string ReinforcementRewardRateText
		{
			// The stored rate is in hundredths. Dividing by 100 and formatting with N0 drops
			// decimals and adds group separators, so 1500 shows as 15 and 250000 as 2,500 in an
			// English culture.
			get { return ( _reinforcementRewardRate / 100f ).ToString( "N0" ); }
		}

		public bool IsTutorialLoopSkillMaxLvCheck
		{
			get { return this._isTutorialLoopSkillMaxLvCheck; }
			set { this._isTutorialLoopSkillMaxLvCheck = value; }
		}

		//-------------------------...
		public static int SortDesc( cSkillData a_, cSkillData b_ )
		{
			// Comparison for List.Sort, where a negative result puts a_ first. Groups are tested
			// in this order: new skills, then equipped ones, then non-material skills, then
			// non-making materials, then making materials. Only when both items share a group does
			// that group's tie-break chain decide.
			if( a_.IsNew && b_.IsNew )
				return SortDesc_New( a_, b_ );
			else if( b_.IsNew )
				return 1;
			else if( a_.IsNew )
				return -1;

			if( a_.IsSlotState_Equip && b_.IsSlotState_Equip )
				return SortDesc_Equip( a_, b_ );
			else if( b_.IsSlotState_Equip )
				return 1;
			else if( a_.IsSlotState_Equip )
				return -1;

			// SkillSort만 먼저 /////////////////////////////..
			if( !a_.IsUseType_Material && !b_.IsUseType_Material )
				return SortDesc_Unequip( a_, b_ );
			else if( !b_.IsUseType_Material )
				return 1;
			else if( !a_.IsUseType_Material )
				return -1;
			/////////////////////////////////////////////////..

			if( ! a_.IsMaterialType_Making && ! b_.IsMaterialType_Making )
				return SortDesc_Material( a_, b_ );
			// At this point at least one side is a making material, and a non-making material on
			// the other side is placed before it.
			if( ! b_.IsMaterialType_Making )
				return 1;
			if( ! a_.IsMaterialType_Making )
				return -1;

			if( a_.IsMaterialType_Making && b_.IsMaterialType_Making )
				return SortDesc_MakingMaterial( a_, b_ );

			return 0;
		}

		public static int SortAsc( cSkillData a_, cSkillData b_ )
		{
			// Swapping the arguments reverses every rule, so new and equipped skills move to the
			// end as well.
			return SortDesc( b_, a_ );
		}

		public static int SortDesc_New( cSkillData a_, cSkillData b_ )
		{
			// New skills order by grade from high to low, then character rank from high to low,
			// then skill index from low to high; level and reinforcement are not considered.
			int ret = SortDesc_Grade( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_CharacterRank( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortAsc_SkillIndex( a_, b_ );
			if( ret != 0 )
				return ret;

			return 0;
		}

		public static int SortDesc_Equip( cSkillData a_, cSkillData b_ )
		{
			// Equipped skills sort by grade, level, reinforcement level and character rank, all
			// descending, then skill index ascending. SortDesc_Unequip and SortDesc_Material use
			// this same chain.
			int ret = SortDesc_Grade( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Level( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Reinforce( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_CharacterRank( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortAsc_SkillIndex( a_, b_ );
			if( ret != 0 )
				return ret;

			return 0;
		}

		public static int SortDesc_Unequip( cSkillData a_, cSkillData b_ )
		{
			int ret = SortDesc_Grade( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Level( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Reinforce( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_CharacterRank( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortAsc_SkillIndex( a_, b_ );
			if( ret != 0 )
				return ret;

			return 0;
		}

		public static int SortDesc_Material( cSkillData a_, cSkillData b_ )
		{
			int ret = SortDesc_Grade( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Level( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Reinforce( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_CharacterRank( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortAsc_SkillIndex( a_, b_ );
			if( ret != 0 )
				return ret;

			return 0;
		}

		public static int SortDesc_MakingMaterial( cSkillData a_, cSkillData b_ )
		{
			// Making materials use stack count in place of level and reinforcement, so among items
			// of the same grade the larger stack comes first.
			int ret = SortDesc_Grade( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_Count( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortDesc_CharacterRank( a_, b_ );
			if( ret != 0 )
				return ret;

			ret = SortAsc_SkillIndex( a_, b_ );
			if( ret != 0 )
				return ret;

			return 0;
		}

		//-------------------------...
		static int SortDesc_Grade( cSkillData a_, cSkillData b_ )
		{
			// Returning 1 when a_ has the lower grade puts the higher grade first: grade 5 against
			// grade 3 gives -1, so the grade-5 skill sorts ahead.
			if( a_.Grade < b_.Grade )
				return 1;
			else if( a_.Grade > b_.Grade )
				return -1;

			return 0;
		}

		static int SortDesc_CharacterRank( cSkillData a_, cSkillData b_ )
		{
			// Reads SkillInfoData, so both skills need a resolved table row.
			if( a_.SkillInfoData.CharacterRank < b_.SkillInfoData.CharacterRank )
				return 1;
			else if( a_.SkillInfoData.CharacterRank > b_.SkillInfoData.CharacterRank )
				return -1;

			return 0;
		}

		static int SortAsc_SkillIndex( cSkillData a_, cSkillData b_ )
		{
			// As the last tie-break the lower skill index comes first, which fixes the order
			// whenever skill indexes differ.
			if( a_.SkillIndex > b_.SkillIndex )
				return 1;
			else if( a_.SkillIndex < b_.SkillIndex )
				return -1;

			return 0;
		}

		static int SortDesc_Level( cSkillData a_, cSkillData b_ )
		{
			if( a_.Level < b_.Level )
				return 1;
			else if( a_.Level > b_.Level )
				return -1;

			return 0;
		}

		static int SortDesc_Reinforce( cSkillData a_, cSkillData b_ )
		{
			if( a_.ReinforcementLevel < b_.ReinforcementLevel )
				return 1;
			else if( a_.ReinforcementLevel > b_.ReinforcementLevel )
				return -1;

			return 0;
		}

		static int SortDesc_Count( cSkillData a_, cSkillData b_ )
		{
			if( a_.Count < b_.Count )
				return 1;
			else if(  a_.Count > b_.Count )
				return -1;

			return 0;
		}

		//-------------------------...
		public void Init()
		{
			// Resets owned values to a fresh state: grade, count and level start at 1, the storage
			// slot at -1, and the table rows are dropped. The slot array, slot state, use type and
			// the new and max-level flags are left as they were.
			_skillIndex = 0;
			_grade = 1;
			_reinforcementLevel = 0;
			_count = 1;
			_reinforcementRewardRate = 0;
			_level = 1;
			_exp = 0;
			_transcendenceStep = 0;
			_isLock = false;
			_storageSlotId = -1;
			_characterIndex = 0;
			_skillInfoData = null;
			_skillTxtInfoData = null;
		}

		public void Setup( Packet.Data.SkillData skillData_, int storageSlotId_ )
		{
			// A null packet skips the copy, but the table lookups below still run with the current
			// skill index and reinforcement level.
			if( skillData_ != null )
			{
				_skillIndex = skillData_.SkillIndex;
				_reinforcementLevel = skillData_.ReinforcementLevel;
				_count = skillData_.Count;
				_reinforcementRewardRate = skillData_.ReinforcementRewardRate;
				_level = skillData_.Level;
				_exp = skillData_.Exp;
				_transcendenceStep = skillData_.TranscendenceStep;
				_isLock = skillData_.Locked;

				// List.Find returns default 0 when nothing matches, so the flag is true only when
				// the tutorial max-level list holds this skill's index and that index is not 0.
				_isAchieveMaxLevel =
					( 0 == DataManager.inst.ListTutorialSkillMaxLevelIndexData.Find( ( int data ) =>
					{
						return data == this._skillIndex;
					} ) ) ? false : true;
			}

			// Grade and use type come from the table row, not from the packet. If either lookup
			// fails the method returns early, leaving storage slot, grade, use type and character
			// index as they were.
			_skillInfoData = TableManager.inst.GetSkillInfoData( _skillIndex, _reinforcementLevel );
			if( _skillInfoData == null )
				return;

			_skillTxtInfoData = TableManager.inst.GetTxt_SkillInfoData( _skillIndex, _reinforcementLevel );
			if( _skillTxtInfoData == null )
				return;

			_storageSlotId = storageSlotId_;
			_grade = _skillInfoData.Grade;
			_useType = _skillInfoData.UseType;

			// The character index is recorded only for skills already marked as equipped; all
			// others get 0.
			if( IsSlotState_Equip )
				_characterIndex = DataManager.inst.CurCharacterIndex;
			else
				_characterIndex = 0;
		}

		public void Setup( SkillInfoData skillInfoData_ )
		{
			if( skillInfoData_ == null )
				return;

			// Builds a skill from a table row alone, so count, level, storage slot and slot state
			// keep their earlier or constructor values.
			_skillIndex = skillInfoData_.Skill_Index;
			_grade = skillInfoData_.Grade;
			_reinforcementLevel = skillInfoData_.Reinforce;

			_isAchieveMaxLevel =
					( 0 == DataManager.inst.ListTutorialSkillMaxLevelIndexData.Find( ( int data ) =>
					{
						return data == this._skillIndex;
					} ) ) ? false : true;

			// The row is fetched again by index and reinforcement instead of keeping the argument.
			// If that lookup fails, the text row and use type are not set.
			_skillInfoData = TableManager.inst.GetSkillInfoData( _skillIndex, _reinforcementLevel );
			if( _skillInfoData == null )
				return;

			_skillTxtInfoData = TableManager.inst.GetTxt_SkillInfoData( _skillIndex, _reinforcementLevel );

			_useType = _skillInfoData.UseType;
		}

		public void Assign( cSkillData other_ )
		{
			// Copies progress values, grade included, from other_. The table rows are fetched
			// again by other_'s keys instead of sharing its references. The slot array, slot
			// state, new flag and character index are not copied, so equip state stays with this
			// instance.
			_skillIndex = other_._skillIndex;
			_grade = other_._grade;
			_reinforcementLevel = other_._reinforcementLevel;
			_count = other_._count;
			_reinforcementRewardRate = other_._reinforcementRewardRate;
			_level = other_._level;
			_exp = other_._exp;
			_transcendenceStep = other_._transcendenceStep;
			_isLock = other_._isLock;
			_isAchieveMaxLevel = other_._isAchieveMaxLevel;

			_skillInfoData = TableManager.inst.GetSkillInfoData( other_._skillIndex, other_._reinforcementLevel );
			_skillTxtInfoData = TableManager.inst.GetTxt_SkillInfoData( other_._skillIndex, other_._reinforcementLevel );
			_storageSlotId = other_._storageSlotId;

			_useType = other_.UseType;
		}

		public void UnequipSlot()
		{
			// The state becomes Empty after Init, so a cleared slot entry differs from a fresh
			// instance, whose state is None.
			Init();

			_slotState = eSkillSlotState.Empty;
		}

		public void UnequipEntity()
		{
			UnequipEntity( DataManager.inst.CurDeckType, DataManager.inst.CurDeckIndex );
		}

		public void UnequipEntity( eDeckType deckType_, int deckIndex_ )
		{
			// Clears one deck entry, then rescans every entry: the skill stays Equip if any deck
			// still holds a slot id, otherwise it becomes None. For example, if row 0 holds 2, -1,
			// -1 and row 1 holds 0, clearing row 0 index 0 leaves row 1's 0 in place and keeps
			// Equip.
			_arrSlotId[(int)deckType_][deckIndex_] = -1;

			_slotState = eSkillSlotState.None;

			for( int i=0; i<_arrSlotId.Length; ++i )
			{
				for( int j=0; j<_arrSlotId[i].Length; ++j )
				{
					if( _arrSlotId[i][j] != -1 )
					{
						_slotState = eSkillSlotState.Equip;
						return;
					}
				}
			}
		}

		public void AllUnequipEntity()
		{
			// Sets None without a rescan, because the loop below turns every entry into -1.
			_slotState = eSkillSlotState.None;

			for( int i=0; i<_arrSlotId.Length; ++i )
			{
				for( int j=0; j<_arrSlotId[i].Length; ++j )
				{
					_arrSlotId[i][j] = -1;
				}
			}
		}

		public void SetCurSlotId( int[][] arrSlotId_ )
		{
			var deckType = DataManager.inst.CurDeckType;
			var deckIndex = DataManager.inst.CurDeckIndex;
			// Copies only the current deck's entry from the given array; the other decks of this
			// instance keep their values.
			SetSlotId( deckType, deckIndex, arrSlotId_[(int)deckType][deckIndex] );
		}

		public void SetSlotId( eDeckType deckType, int deckId_, int slotId_ )
		{
			// The deck index must lie within the row for deckType; otherwise nothing changes.
			if( deckId_ <= -1 || deckId_ >= _arrSlotId[(int)deckType].Length )
				return;

			// Storing a slot id here leaves _slotState unchanged.
			_arrSlotId[(int)deckType][deckId_] = slotId_;

			// Clears DataManager's new mark for this slot id under the skill's use type; this step
			// is skipped when no table row is loaded.
			if( _skillInfoData != null )
				DataManager.inst.SetNewMark_SkillSlot( _skillInfoData.UseType, slotId_, false );
		}

		public bool CheckSubCategory( eSkillSubCategory_All subCategory_ )
		{
			// The All filter accepts any use type and matches on weapon only. The Active, Passive
			// and Material overloads first reject skills of another kind.
			switch( subCategory_ )
			{
			case eSkillSubCategory_All.All:					return true;
			case eSkillSubCategory_All.ArcaneSword:			return _skillInfoData.UsingWeapon == WEAPON_TYPE.ArcaneSword;
			case eSkillSubCategory_All.PsychicBow:			return _skillInfoData.UsingWeapon == WEAPON_TYPE.PsychicBow;
			case eSkillSubCategory_All.MentalStaff:			return _skillInfoData.UsingWeapon == WEAPON_TYPE.MentalStaff;
			case eSkillSubCategory_All.BlazePistol: 		return _skillInfoData.UsingWeapon == WEAPON_TYPE.BlazePistol;
			case eSkillSubCategory_All.DualBlade:			return _skillInfoData.UsingWeapon == WEAPON_TYPE.DualBlade;
			case eSkillSubCategory_All.EnergyGauntlet:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.EnergyGauntlet;
			default:										return false;
			}
		}

		public bool CheckSubCategory( eSkillSubCategory_Active subCategory_ )
		{
			if( !IsUseType_Active )
				return false;

			switch( subCategory_ )
			{
			case eSkillSubCategory_Active.All:				return true;
			case eSkillSubCategory_Active.ArcaneSword:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.ArcaneSword;
			case eSkillSubCategory_Active.PsychicBow:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.PsychicBow;
			case eSkillSubCategory_Active.MentalStaff:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.MentalStaff;
			case eSkillSubCategory_Active.BlazePistol: 		return _skillInfoData.UsingWeapon == WEAPON_TYPE.BlazePistol;
			case eSkillSubCategory_Active.DualBlade:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.DualBlade;
			case eSkillSubCategory_Active.EnergyGauntlet:	return _skillInfoData.UsingWeapon == WEAPON_TYPE.EnergyGauntlet;
			default:										return false;
			}
		}

		public bool CheckSubCategory( eSkillSubCategory_Passive subCategory_ )
		{
			if( !IsUseType_Passive )
				return false;

			switch( subCategory_ )
			{
			case eSkillSubCategory_Passive.All:				return true;
			case eSkillSubCategory_Passive.ArcaneSword:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.ArcaneSword;
			case eSkillSubCategory_Passive.PsychicBow:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.PsychicBow;
			case eSkillSubCategory_Passive.MentalStaff:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.MentalStaff;
			case eSkillSubCategory_Passive.BlazePistol: 	return _skillInfoData.UsingWeapon == WEAPON_TYPE.BlazePistol;
			case eSkillSubCategory_Passive.DualBlade:		return _skillInfoData.UsingWeapon == WEAPON_TYPE.DualBlade;
			case eSkillSubCategory_Passive.EnergyGauntlet:	return _skillInfoData.UsingWeapon == WEAPON_TYPE.EnergyGauntlet;
			default:										return false;
			}
		}

		public bool CheckSubCategory( eSkillSubCategory_Material subCategory_ )
		{
			// The material filter matches on the row's material type, and All accepts any
			// material, including a type without its own case here.
			if( !IsUseType_Material )
				return false;

			switch( subCategory_ )
			{
			case eSkillSubCategory_Material.All:			return true;
			case eSkillSubCategory_Material.Evolvement:		return _skillInfoData.Material_Type == eMaterialType.EvolvementMaterial;
			case eSkillSubCategory_Material.Making:			return _skillInfoData.Material_Type == eMaterialType.MakingMaterial;
			case eSkillSubCategory_Material.Reinforce:		return _skillInfoData.Material_Type == eMaterialType.ReinforceMaterial;
			case eSkillSubCategory_Material.Transcend:		return _skillInfoData.Material_Type == eMaterialType.TranscendMaterial;
			default:										return false;
			}
		}

		public void CheckTutorialLoopSkillMaxLv()
		{
			// The flag starts false on each call. It becomes true only when the skill sits in
			// storage (slot id above -1), its use type is Active or the constructor's Max, and its
			// level is below the table MaxLevel without the transcendence bonus.
			_isTutorialLoopSkillMaxLvCheck = false;

			if( _storageSlotId > -1 )
				if( _useType == eSkillUseType.Active || _useType == eSkillUseType.Max )
					if( _level < _skillInfoData.MaxLevel )
						_isTutorialLoopSkillMaxLvCheck = true;
		}

		public bool CheckSkillMaxStack()
		{
			// True only for stackable materials whose count has reached the row's Max_StackCount:
			// with a limit of 5, a count of 5 or more returns true.
			if( IsUseType_Material && IsStackable && this._skillInfoData != null && this._count >= this._skillInfoData.Max_StackCount )
				return true;

			return false;
		}

		//---------------------------------------------................
		[SerializeField]
		int _skillIndex;

		[SerializeField]
		int _grade;

		[SerializeField]
		int _reinforcementLevel;

		[SerializeField]
		int _count;

		[SerializeField]
		int _reinforcementRewardRate;

		[SerializeField]
		int _level;

		[SerializeField]
		int _exp;

		[SerializeField]
		int _transcendenceStep;

		[SerializeField]
		int _storageSlotId;

		[SerializeField]
		eSkillUseType _useType;

		/// <summary>
		/// The row is the deck type and the column the deck index. Each entry holds the slot id the
		/// skill occupies in that deck, or -1 when the skill is not placed there.
		/// </summary>
		[SerializeField]
		int[][] _arrSlotId;


		//---------------------------------------------................
		// Skill 상태...
		[SerializeField]
		bool _isNew;

		[SerializeField]
		bool _isAchieveMaxLevel;

		[SerializeField]
		bool _isLock;

		[SerializeField]
		eSkillSlotState _slotState;


		//---------------------------------------------................
		[SerializeField]
		SkillInfoData _skillInfoData;

		[SerializeField]
		Txt_SkillInfoData _skillTxtInfoData;

		[System.Obsolete]
		[SerializeField]
		private int _characterIndex;

		[SerializeField]
		private bool _isTutorialLoopSkillMaxLvCheck;

		public cSkillData()
		{
			// Deck type 0 gets three entries and deck type 1 gets one. All entries are filled with
			// -1 after Init, so a new skill is in no deck, has use type Max and slot state None.
			_arrSlotId = new int[2][];
			_arrSlotId[0] = new int[3];
			_arrSlotId[1] = new int[1];

			Init();

			for( int i=0; i<_arrSlotId.Length; ++i )
				for( int j=0; j<_arrSlotId[i].Length; ++j )
					_arrSlotId[i][j] = -1;

			_useType = eSkillUseType.Max;

			_slotState = eSkillSlotState.None;
		}
	}

}
