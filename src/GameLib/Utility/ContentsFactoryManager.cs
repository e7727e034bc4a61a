/*
 * Builds the game's item, skill, stage, mission, mail, shop and guild data objects, either from
 * loose field values or by converting one form of the same data into another. Items and skills
 * have three forms: runtime data (ItemData, SkillData), XML storage records, and JSON slot
 * payloads. Conversions chain through one another: NewItemStorageSlotXMLData calls NewItemXMLData,
 * which calls NewItemSubOptionXMLDataList, which calls NewItemSubOptionXMLData per entry; skills
 * follow the same path through NewSkillXMLData. Sub-option types map between a -1 sentinel in the
 * XML forms and eItemSubOptionType.Max in the runtime forms. The class keeps no state and needs no
 * call order; each call builds a fresh object, except the ref overload of NewMailData, which fills
 * a MailData the caller passes in.
 */
using System;
using System.Collections.Generic;
using VELDANIA;
using Packet;
using DataType = Packet.DataType;
using Define = Packet.Define;
using Packet.Data;
using Packet.Data.Redis;
using GameLib.Data;

namespace GameLib.Utility
{
	/// <summary>
	/// Many methods come in overload pairs that differ only in parameter types, so the argument
	/// types choose the conversion. For example, NewGuildInfoData given sbyte and short values
	/// takes the overload that converts numeric flags to bool, while int and bool arguments are
	/// copied as they are. Check the argument types before changing an overload's signature.
	/// </summary>
	public static class ContentsFactoryManager
	{
		//==============================================
		// NewItemData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static ItemData NewItemData( long sequenceNumber, int itemIndex,
			int reinforcementLevel, int reinforcementExp, 
			int count, int weaponAttackPoint, int defencePoint, int healthPoint,
			List<ItemSubOptionData> itemSubOptionDataList, bool locked )
		{
			// Builds an item from field values that are already typed, with the lock flag passed
			// explicitly. The new ItemData's ItemSubOptionList must exist once the constructor
			// returns, because the loop below only appends to it.
			ItemData itemData = new ItemData()
			{
				SequenceNumber          = sequenceNumber,
				ItemIndex               = itemIndex,
				ReinforcementLevel      = reinforcementLevel,
				ReinforcementExp        = reinforcementExp,
				Count                   = count,
				WeaponAttackPoint		= weaponAttackPoint,
				DefencePoint			= defencePoint,
				HealthPoint				= healthPoint,
				Locked                  = locked
			};

			// Each sub-option is copied into a new ItemSubOptionData, so the returned item shares
			// no sub-option objects with the caller's list and later edits to either side stay
			// separate. An empty list gives an item with no sub-options. A null list throws when
			// the foreach starts.
			foreach( var subOption in itemSubOptionDataList )
			{
				itemData.ItemSubOptionList.Add( new ItemSubOptionData(){
					SubOptionType  = subOption.SubOptionType,
					SubOptionValue = subOption.SubOptionValue
				});
			}

			return itemData;
		}

		//==============================================
		// NewItemData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static ItemData NewItemData( long sequenceNumber, int itemIndex,
			List<ItemSubOptionXMLData> itemSubOptionXMLDataList,
			byte reinforcementLevel = 0, ushort reinforcementExp = 0,
			short count = 1, int weaponAttackPoint = 0, int defencePoint = 0, int healthPoint = 0 )
		{
			
			// Overload for values read from XML storage: the byte, ushort and short parameters
			// match the storage field widths and widen implicitly into ItemData. When omitted,
			// count is 1 and the reinforcement level, experience and stat points are 0. Locked is
			// not assigned here, so it keeps whatever the ItemData constructor gives it.
			ItemData itemData = new ItemData()
			{
				SequenceNumber          = sequenceNumber,
				ItemIndex               = itemIndex,
				ReinforcementLevel      = reinforcementLevel,
				ReinforcementExp        = reinforcementExp,
				Count                   = count,
				WeaponAttackPoint		= weaponAttackPoint,
				DefencePoint			= defencePoint,
				HealthPoint				= healthPoint
			};

			foreach( var subOptionXML in itemSubOptionXMLDataList )
			{
				// XML storage writes -1 for "no sub-option type" and the runtime enum uses Max for
				// the same case. For example, a stored type of 3 becomes (eItemSubOptionType)3,
				// and a stored -1 becomes Max. NewItemStorageXMLData applies the reverse mapping.
				itemData.ItemSubOptionList.Add( new ItemSubOptionData(){
					SubOptionType  =  (subOptionXML.SubOptionType != -1) ? (DataType.eItemSubOptionType)subOptionXML.SubOptionType : DataType.eItemSubOptionType.Max,
					SubOptionValue = subOptionXML.SubOptionValue
				});
			}

			return itemData;
		}

		public static SkillData NewSkillData( SkillInfo skillInfo, int count )
		{
			// Shape of a freshly granted skill: sequence number 0, reinforcement level 0, reward
			// rate 0, level 1, experience 0 and transcendence step 0. Only count comes from the
			// caller, and the lock flag comes from IsLock. The arguments are positional, so they
			// depend on the parameter order of the overload below.
			return NewSkillData( 0L, skillInfo.Skill_Index, 0,  count, 0, 1, 0, 0, IsLock(skillInfo) );
		}

		//==============================================
		// NewSkillData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static SkillData NewSkillData( long sequenceNumber, int skillIndex,
			int reinforcementLevel, int count, int reinforcementRewardRate, 
			int level, int exp, int transcenenceStep,  bool locked )
		{
			// The parameter order is sequence, index, reinforcement level, count, reward rate,
			// level, exp, transcendence step, locked. Count sits between the reinforcement level
			// and the reward rate, so swapping two int arguments here still compiles.
			return new SkillData()
			{
				SequenceNumber  = sequenceNumber,
				SkillIndex      = skillIndex,
				ReinforcementLevel = reinforcementLevel,
				Count           = count,
				ReinforcementRewardRate = reinforcementRewardRate,
				Level           = level,
				Exp             = exp,
				TranscendenceStep = transcenenceStep,
				Locked          = locked
			};
		}
		
		/// <summary>
		/// Decides whether a newly granted skill starts locked. The order of the checks matters.
		/// Reinforce material skills are never locked, even when their rank would otherwise qualify.
		/// Any rank at or above Boss is locked whatever its use type. Active skills are locked from
		/// Normal rank upward. Everything else is unlocked.
		/// </summary>
		public static bool IsLock( SkillInfo skillInfo )
		{
			// This check must stay first. Moving it after the rank checks would lock reinforce
			// materials that have a Boss rank.
			if( skillInfo.UseType == DataType.eSkillUseType.Material
			    && skillInfo.Material_Type == DataType.eMaterialType.ReinforceMaterial )
			{
				return false;
			}
			// Material skills of any other Material_Type do not return early; they fall through to
			// the rank checks like any other skill.
			if( skillInfo.CharacterRank >= DataType.eCharacterRank.Boss )
			{
				return true;
			}
			if( skillInfo.UseType == DataType.eSkillUseType.Active 
			    && skillInfo.CharacterRank >= DataType.eCharacterRank.Normal )
			{
				return true;
			}
			// Example: a skill that is not a reinforce material, is ranked below Boss and has a
			// use type other than Active gets here and starts unlocked.
			return false;
		}
		
		//==============================================
		// NewDeckSlotData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static DeckSlotData NewDeckSlotData( int StorageSlotId = -1, bool IsEnabled = false, bool forceOpen = false )
		{
			// Called with no arguments, this gives a slot with StorageSlotId -1, IsEnabled false
			// and ForceOpen false. The parameters are copied without any check.
			return new DeckSlotData()
			{
				StorageSlotId = StorageSlotId,
				IsEnabled     = IsEnabled,
				ForceOpen     = forceOpen,
			};
		}

		//==============================================
		// NewItemStorageXMLData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static ItemStorageXMLData NewItemStorageXMLData( int slotId, int itemIndex, int reinforcementLevel,
			int reinforcementExp, int count, int weaponAttackPoint, int DefencePoint, int HealthPoint,
		 	List<ItemSubOptionData> itemSubOptionDataList )
		{			
				// Narrows the int inputs to the storage widths with plain casts. In an unchecked
				// context these keep only the low bits, so a reinforcementLevel of 300 is stored
				// as 44, and a count of 40000 is stored as -25536 in the short field.
				ItemStorageXMLData itemStorageXMLData = new ItemStorageXMLData()
				{
					SlotId        = slotId,
					ItemIndex     = itemIndex,
					ReinforcementLevel = (byte)reinforcementLevel, 
					ReinforcementExp = (ushort)reinforcementExp,
					Count = (short)count,
					WeaponAttackPoint = weaponAttackPoint,
					DefencePoint = DefencePoint, 
					HealthPoint = HealthPoint
				};
				
				// Reverse of the mapping in the XML overload of NewItemData: Max is written as -1,
				// and any other type is cast through int to sbyte and written unchanged.
				foreach( var itemSubOption in itemSubOptionDataList )
				{
					itemStorageXMLData.ItemSubOptionList.Add( new ItemSubOptionXMLData(){
						SubOptionType     = ( itemSubOption.SubOptionType == DataType.eItemSubOptionType.Max ) ? (sbyte)-1 : (sbyte)(int)itemSubOption.SubOptionType,
						SubOptionValue    = itemSubOption.SubOptionValue
	 				} );
				}

				// Pads the sub-option list to two entries with default-constructed records. i
				// holds the number of missing entries and stays fixed while iMax counts up. Trace:
				// with 0 sub-options, i is 2 and two blanks are added; with 1, one blank is added;
				// with 2 or more, i is 0 or less and nothing is added.
				for(int i = 2 - itemStorageXMLData.ItemSubOptionList.Count, iMax = 0; i > iMax; ++iMax)
 				{
	 				itemStorageXMLData.ItemSubOptionList.Add(new ItemSubOptionXMLData());
	 			}


 				return itemStorageXMLData;
			
			
		} 

		//==============================================
		// NewSkillStorageXMLData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static SkillStorageXMLData NewSkillStorageXMLData( int slotId, int skillIndex, int reinforcementLevel,
			int reinforcementRewardRate, int level, int exp, int transcendenceStep, int count )
		{
			// Narrows each value to its XML field width with plain casts. In an unchecked context
			// a skillIndex of -1 becomes 4294967295 as a uint, and a level of 256 becomes 0 as a
			// byte. Exp and SlotId are copied without narrowing.
			return new SkillStorageXMLData()
			{
				SlotId     			= slotId,
				SkillIndex 			= (uint)skillIndex,
				ReinforcementLevel	= (byte)reinforcementLevel,
				Count 				= (short)count, 
				ReinforcementRewardRate = (ushort)reinforcementRewardRate,
				Level = (byte)level,
				Exp = exp,
				TranscendenceStep = (byte)transcendenceStep,
			};
		}

		//==============================================
		// NewSkillStorageXMLData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static SkillStorageXMLData NewSkillStorageXMLData( int slotId )
		{
			// Builds a storage record with only the slot id set. Every skill field keeps the
			// default that the SkillStorageXMLData constructor gives it.
			return new SkillStorageXMLData()
			{
				SlotId = slotId,
			};
		}

		//==============================================
		// NewMissionData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static MissionData NewMissionData( DataType.eMissionType missionType, 
			int missionIndex, int questStepId, int value, 
			DataType.eQuestProgressGroup progressGroup, DateTime expirationDateTime,
			DateTime updateDatetime, bool receivedReward )
		{
			// Copies every mission field as given. Nothing is narrowed, checked or converted here,
			// unlike NewMissionJsonData, which narrows the same values for its JSON form.
			return new MissionData()
			{
				MissionType = missionType,
				MissionIndex = missionIndex,
				QuestStepID = questStepId,
				Value = value,
				ProgressGroup = progressGroup,
				ExpirationDateTime = expirationDateTime,
				UpdateDateTime = updateDatetime,
				ReceivedReward = receivedReward
			};
		}

		//==============================================
		// NewSkillLevelData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static SkillLevelData NewSkillLevelData( int level, int exp )
		{
			// Copies level and experience as given, with no range check.
			return new SkillLevelData()
			{
				Level = level,
				Exp = exp
			};
		}

		//==============================================
		// NewCharacterLevelData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static CharacterLevelData NewCharacterLevelData( long characterSN, int level, int exp )
		{
			// Copies the character's serial number, level and experience as given.
			return new CharacterLevelData()
			{
				CharacterSN = characterSN,
				Level       = level,
				Exp         = exp
			};
		}

		//==============================================
		// NewStageConstraintData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static StageConstraintData NewStageConstraintData( Define.eStageType stageType,
			int playCountGroupId, int serverCommandSN, int playCount, DateTime startDateTime, int cashReplayCount = 0 )
		{
			// Play-count record for one stage type and play-count group. cashReplayCount is 0 when
			// omitted.
			return new StageConstraintData()
			{
				StageType        = stageType,
				PlayCountGroupId = playCountGroupId,
				ServerCommandSN  = serverCommandSN,
				PlayCount        = playCount,
				StartDateTime    = new DateTime( startDateTime.Year, startDateTime.Month, startDateTime.Day, startDateTime.Hour, startDateTime.Minute, startDateTime.Second ),
				CashReplayCount  = cashReplayCount
			};
		}

		//==============================================
		// NewStageData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static StageData NewStageData( int stageIndex, Define.eStageClearTimeGrade stageClearTimeGrade )
		{
            // Copies the stage index and the clear-time grade; all other StageData fields keep
            // their constructor defaults.
            return new StageData()
            {
                StageIndex = stageIndex,
                StageClearTimeGrade = stageClearTimeGrade,
            };
		}

        //==============================================
        // NewStageClearOpenXMLData
        //----------------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------------
        // postconditions:  
        //		None
        public static StageClearOpenXMLData NewStageClearOpenXMLData(Packet.Define.eClearOpenStageType clearOpenStageType, int clearOpenZoneIndex, int clearOpenStageIndex)
        {
            // The clear-open stage type goes through the StageClearOpenXMLData constructor rather
            // than an initializer property; only the zone and stage indexes are set afterwards.
            return new StageClearOpenXMLData(clearOpenStageType)
            {
                ClearOpenZoneIndex = clearOpenZoneIndex,
                ClearOpenStageIndex = clearOpenStageIndex
            };
        }

        //==============================================
        // NewStageClearOpenData
        //----------------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------------
        // postconditions:  
        //		None
        public static StageClearOpenData NewStageClearOpenData(int clearOpenZoneIndex, int clearOpenStageIndex)
        {
            // Runtime counterpart of NewStageClearOpenXMLData; it carries the zone and stage
            // indexes but no clear-open stage type.
            return new StageClearOpenData()
            {
                ClearOpenZoneIndex = clearOpenZoneIndex,
                ClearOpenStageIndex = clearOpenStageIndex
            };
        }

		//==============================================
		// NewGuildInfoData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static GuildInfoData NewGuildInfoData( string guildName, int level, int emblem, int guildPoint, bool freeJoin, 
            int yesterdayAttendanceCount, int todayAttendanceCount, DateTime attendanceResetDateTime, 
            string notice, string introduction, int guildBuffLevel )
		{
            // Overload for values that are already typed: every argument is copied straight onto
            // the matching GuildInfoData property, with no conversion.
            return new GuildInfoData()
            {
                GuildName = guildName,
                Level = level,
                Emblem = emblem,
                GuildPoint = guildPoint,
                FreeJoin = freeJoin,
                YesterdayAttendanceCount = yesterdayAttendanceCount,
                TodayAttendanceCount = todayAttendanceCount,
                AttendanceResetDateTime = attendanceResetDateTime,
                Notice = notice,
                Introduction = introduction,
                GuildBuffLevel = guildBuffLevel
            };
		}
        //----------------------------------------------
        public static GuildInfoData NewGuildInfoData(string guildName, sbyte level, short emblem, int guildPoint, sbyte freeJoin, 
            sbyte yesterdayAttendanceCount, sbyte todayAttendanceCount, DateTime attendanceResetDateTime, string notice, string introduction, short guildBuffLevel)
		{
            // Overload for raw numeric columns. The sbyte and short values widen to int through
            // Convert.ToInt32, and the sbyte flag becomes a bool through Convert.ToBoolean, so any
            // nonzero value (1, -1, 5) means free join and only 0 means closed. guildBuffLevel
            // widens implicitly.
            return new GuildInfoData()
            {
                GuildName = guildName,
                Level = Convert.ToInt32( level
                ),
                Emblem = Convert.ToInt32( emblem ),
                GuildPoint = guildPoint,
                FreeJoin = Convert.ToBoolean( freeJoin ),
                YesterdayAttendanceCount = Convert.ToInt32( yesterdayAttendanceCount ),
                TodayAttendanceCount = Convert.ToInt32( todayAttendanceCount ),
                AttendanceResetDateTime = attendanceResetDateTime,
                Notice = notice,
                Introduction = introduction,
                GuildBuffLevel = guildBuffLevel
            };
		}


		//==============================================
		// NewGuildMemberData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static GuildMemberData NewGuildMemberData( long accountSN, sbyte grade, sbyte attendance, int guildMatchUpScore = 0, int guildMatchUpParticipationCount = 0 )
		{
			// Fills only Account_SN, Grade and Attendance from the raw values. Nickname, level,
			// costume and the other profile fields keep their constructor defaults.
			GuildMemberData guildMemberData = new GuildMemberData();
			guildMemberData.Account_SN = accountSN;
			
			// Clamps the raw grade. Any value at or above the numeric value of eGuildGrade.Max is
			// stored as Max. Lower values, including negative ones, are cast straight to the enum
			// without a further check.
			if( Convert.ToSByte(DataType.eGuildGrade.Max) <= grade )
			{
                guildMemberData.Grade = DataType.eGuildGrade.Max;
			}
			else
			{
                guildMemberData.Grade = (DataType.eGuildGrade)grade;
			}																	
			
			// Attendance follows the numeric-flag rule: 0 becomes false and any other value
			// becomes true.
			guildMemberData.Attendance = Convert.ToBoolean( attendance );
			
			return guildMemberData;
		}			 

		public static GuildMemberData NewGuildMemberData(long accountSN, string nickName, DataType.eGuildGrade grade, int level, int costumeIndex, bool attendance,
            DataType.eCharacterGrade characterGrade, DateTime lastLoginDateTime )
		{
			// Overload for values that are already typed: the grade arrives as an enum and is
			// copied without the clamp used by the raw overload.
			return new GuildMemberData()
            {
                Account_SN = accountSN,
                NickName = nickName,
                Grade = grade,
                Level = level,
                CostumeIndex = costumeIndex,
                Attendance = attendance,
                CharacterGrade = characterGrade,
                LastLoginDateTime = lastLoginDateTime,
            };
		}


		//==============================================
		// NewGuildSkill
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
        public static GuildSkill NewGuildSkill(sbyte isEnabled, int guildSkillIndex)
		{
            // The sbyte flag becomes a bool, so 0 is disabled and any nonzero value is enabled.
            // Convert.ToInt32 on an int returns the same value.
            return new GuildSkill()
            {
                Enabled = Convert.ToBoolean(isEnabled), 
                GuildSkillIndex = Convert.ToInt32(guildSkillIndex)
            };
		}

        //==============================================
		// NewGuildSkill
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static GuildSkill NewGuildSkill( bool isEnabled, int guildSkillIndex )
		{
			// Typed overload; both values are copied as given. NewGuildSkillData's bool overload
			// builds its GuildSkill through this method.
			return new GuildSkill()
			{
				Enabled = isEnabled, 
				GuildSkillIndex = guildSkillIndex
			};
		}

		//==============================================
		// NewGuildSkillSlotData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
        public static GuildSkillSlotData NewGuildSkillSlotData(DataType.eGuildSkill guildSkillType, GuildSkill guildSkill)
		{
			// The slot map is keyed by the decimal string of the enum's numeric value. For
			// example, an eGuildSkill whose value is 2 is stored under "2". Readers of Slot must
			// build their keys the same way.
			GuildSkillSlotData guildSkillSlotData  = new GuildSkillSlotData();

            guildSkillSlotData.Slot.Add(Convert.ToString((int)guildSkillType), guildSkill);
			
			return guildSkillSlotData;
		}

		//==============================================
		// NewGuildSkillData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
        public static GuildSkillData NewGuildSkillData(int guildSkillLevel, DataType.eGuildSkill guildSkillType, GuildSkill guildSkill)
		{
			// Wraps one skill in level data. The slot key uses the same string form as
			// NewGuildSkillSlotData, and the given GuildSkill object is stored by reference.
			GuildSkillData guildSkillData = new GuildSkillData();
			guildSkillData.SkillLevel = guildSkillLevel;
			
			guildSkillData.GuildSkillSlotData.Slot.Add( Convert.ToString( (int)guildSkillType), guildSkill );
			
			return guildSkillData;
		}
        //==============================================
        public static GuildSkillData NewGuildSkillData(int guildSkillLevel, DataType.eGuildSkill guildSkillType, int guildSkillIndex, bool isEnabled)
        {
            // Same as the overload above, except that the GuildSkill is built here from the index
            // and flag through NewGuildSkill's bool overload.
            GuildSkillData guildSkillData = new GuildSkillData();
            guildSkillData.SkillLevel = guildSkillLevel;

            guildSkillData.GuildSkillSlotData.Slot.Add(Convert.ToString((int)guildSkillType), NewGuildSkill(isEnabled, guildSkillIndex));

            return guildSkillData;
        }

		//==============================================
		// NewGuildSkillXMLData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static GuildSkillXMLData NewGuildSkillXMLData( sbyte skillType, sbyte enabled, sbyte guildSkillIndex, sbyte guildSkillLevel )
		{
			// XML storage form: all four values stay raw sbytes. Unlike the runtime builders
			// above, nothing is converted to an enum or a bool.
			return new GuildSkillXMLData()
			{
				SkillType = skillType, 
				Enabled = enabled,
				GuildSkillIndex = guildSkillIndex,
				GuildSkillLevel = guildSkillLevel
			};
		}

		//==============================================
		// NewGuildJoinData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
        public static GuildJoinData NewGuildJoinData(long guildSN, long accountSN, string nickName, int level, int costumeIndex, DataType.eCharacterGrade characterGrade, DateTime requestDateTime)
        {
            // Full join-request record including the requester's profile fields, copied as given.
            return new GuildJoinData()
            {
                Guild_SN = guildSN,
                Account_SN = accountSN,
                NickName = nickName,
                Level = level,
                CostumeIndex = costumeIndex,
                CharacterGrade = characterGrade,
                RequestDateTime = requestDateTime,
            };
        }
        
        public static GuildJoinData NewGuildJoinData(long guildSN, long accountSN, DateTime requestDateTime)
		{
			// Short overload: only the guild, the account and the request time are set, so the
			// nickname, level, costume and grade keep their defaults until filled elsewhere.
			return new GuildJoinData()
			{
				Guild_SN = guildSN, 
				Account_SN = accountSN,
				RequestDateTime = requestDateTime
			};
		}

        public static GuildJoinXMLData NewGuildJoinXMLData(long guildSN, long accountSN, DateTime requestDateTime)
        {
            // XML storage counterpart of the short NewGuildJoinData, holding the same three
            // fields.
            return new GuildJoinXMLData()
            {
                Guild_SN = guildSN,
                Account_SN = accountSN,
                RequestDateTime = requestDateTime
            };
        }

		//==============================================
		// NewGuildHistoryData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
		public static GuildHistoryData NewGuildHistoryData( long accountSN, int costumeIndex, int level, string nickName, string content, DataType.eGuildHistory guildHistoryType, DateTime regDateTime )
		{
			// Typed overload: copies all fields, including the requester's profile and an
			// already-typed history kind.
			return new GuildHistoryData(){
				Account_SN 		= accountSN,
				CostumeIndex 	= costumeIndex,
				Level        	= level,
				NickName        = nickName,
				Content      	= content,
				RegDateTime     = regDateTime,
				GuildHistory 	= guildHistoryType
			};
		}
		//----------------------------------------------
		public static GuildHistoryData NewGuildHistoryData( long accountSN, string content, sbyte guildHistoryType, DateTime regDateTime )
		{
            // Raw overload: only the account, content, time and history kind are set. Costume,
            // level and nickname keep their defaults.
            GuildHistoryData guildHistoryData = new GuildHistoryData();
			guildHistoryData.Account_SN = accountSN;
            guildHistoryData.Content = content;
            guildHistoryData.RegDateTime = regDateTime;
			
            // Same clamp as the raw guild grade. Any value at or above eGuildHistory.Max's numeric
            // value becomes Max, and lower values are cast straight to the enum.
            if (Convert.ToSByte(DataType.eGuildHistory.Max) <= guildHistoryType)
			{
                guildHistoryData.GuildHistory = DataType.eGuildHistory.Max;
			}
			else
			{
                guildHistoryData.GuildHistory = (DataType.eGuildHistory)guildHistoryType;
			}																	
			
            return guildHistoryData;
		}
		//==============================================
		// NewGuildRequestData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None

        public static GuildRequestData NewGuildRequestData(string guildName, int guildLevel, string guildMasterName, int guildEmblem, DateTime requestDateTime)
		{
			// Copies the guild's display fields and the request time as given.
			return new GuildRequestData()
			{
				GuildName       = guildName,
				Level           = guildLevel,
				GuildMasterName = guildMasterName,
				GuildEmblem     = guildEmblem,
				RequestDateTime = requestDateTime
			};
		}

        public static GuildRequestData NewGuildRequestData(DateTime requestDateTime)
		{
			// Sets only the request time; the guild name, level, master name and emblem keep their
			// defaults.
			return new GuildRequestData()
			{
				RequestDateTime = requestDateTime
			};
		}

		//==============================================
		// NewStagePowerXMLData
		//----------------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------------
		// postconditions:  
		//		None
        public static StagePowerXMLData NewStagePowerXMLData(int stagePowerCount, DateTime stagePowerUpdateDateTime, int stagePowerRemainedTime)
		{
			// Sets the stage power count and its update time on a new record.
			return new StagePowerXMLData()
			{
				StagePowerCount 		= stagePowerCount,
                StagePowerUpdateDateTime = stagePowerUpdateDateTime
			};
		}

		//===============================
		// NewItemSubOptionData
		//------------------------------
		// constraints:     	
		//		None.
		//------------------------------
		// preconditions:   	
		//		None
		//------------------------------
		// postconditions:  
		//		None
		public static ItemSubOptionData NewItemSubOptionData( DataType.eItemSubOptionType itemSubOptionType, int itemSubOptionValue )
		{
			// Stores the type as given. The -1/Max translation happens only in the XML
			// conversions.
			ItemSubOptionData itemSubOptionData = new ItemSubOptionData()
			{
				SubOptionType  = itemSubOptionType,
				SubOptionValue = itemSubOptionValue
			};
			
			return itemSubOptionData;
		}	

		//===============================
		// NewItemRecordXMLData
		//------------------------------
		// constraints:     	
		//		None.
		//------------------------------
		// preconditions:   	
		//		None
		//------------------------------
		// postconditions:  
		//		None
		public static ItemRecordXMLData NewItemRecordXMLData( int itemIndex )
		{
			// Record that holds only the item index.
			ItemRecordXMLData itemRecordData = new ItemRecordXMLData()
			{
				ItemIndex = itemIndex
			};

			return itemRecordData;
		}

		//===============================
		// NewSkillRecordXMLData
		//------------------------------
		// constraints:     	
		//		None.
		//------------------------------
		// preconditions:   	
		//		None
		//------------------------------
		// postconditions:  
		//		None
		public static SkillRecordXMLData NewSkillRecordXMLData( int skillIndex )
		{
			// Record that holds only the skill index.
			SkillRecordXMLData skillRecordData = new SkillRecordXMLData()
			{
				SkillIndex = skillIndex
			};

			return skillRecordData;
		}

		//===============================
		// NewMissionJsonData
		//-------------------------------
		// constraints:     	
		//		None.
		//-------------------------------
		// preconditions:   	
		//		None
		//-------------------------------
		// postconditions:  
		//		None
		public static MissionJsonData NewMissionJsonData( DataType.eMissionType missionType, 
			int missionIndex, int questStepId, int value, DateTime expirationDateTime,
			DateTime updateDateTime, sbyte receivedReward )
		{
			// Narrows the mission to its JSON widths. The type goes through
			// EnumUtility.ConvertToDB with MAX and -1, and the result is cast to sbyte. Plain
			// casts narrow the rest: in an unchecked context a missionIndex of 40000 becomes
			// -25536 as a short, and a receivedReward of -1 becomes 255 as a byte.
			return new MissionJsonData()
			{
				Type = (sbyte)EnumUtility.ConvertToDB<DataType.eMissionType>( missionType, DataType.eMissionType.MAX, -1 ),
				Index = (short)missionIndex,
				StepId = (byte)questStepId,
				Value = value,
				ExpirationDateTime = expirationDateTime,
				UpdateDateTime = updateDateTime,
				ReceivedReward = (byte)receivedReward
			};
		}

		//========================================
		// NewCostumeData
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static CostumeData NewCostumeData( int costumeIndex, 
			DataType.eCharacterTarget characterTarget, DateTime expirateionDateTime )
		{
			// Copies the costume index, the character target and the expiry time.
			return new CostumeData()
			{
				CostumeIndex       = costumeIndex,
				CharacterTarget    = characterTarget,
				ExpirationDateTime = expirateionDateTime
			};
		}

        //========================================
		// NewMailXMLData
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static MailXMLData NewMailXMLData( int mailIndex, DataType.eRewardType rewardType,
			int value, short count, DateTime expireDateTime, MailSender sender )
		{
			// Flattens the MailSender into the mail record's own fields. Both enums go through
			// EnumUtility.ConvertToDB with their Max value and -1, and each result is cast to
			// sbyte. Count is already a short, so nothing is narrowed here.
			return new MailXMLData()
			{
				MailIndex = mailIndex,
				RewardType = (sbyte)EnumUtility.ConvertToDB<DataType.eRewardType>( rewardType, DataType.eRewardType.Max, -1 ),
				Value = value,
				Count = count,
				ExpireDateTime = expireDateTime,
				NickName = sender.NickName,
                CostumeIndex = sender.CostumeIndex,
				CharacterGrade = (sbyte)EnumUtility.ConvertToDB<DataType.eCharacterGrade>( sender.CharacterGrade, DataType.eCharacterGrade.Max , -1),
				SenderAccountSN = sender.AccountSN
			};
		}

		//========================================
		// NewMailData
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static MailData NewMailData( long accountSN, long mailSN, int mailIndex, DataType.eRewardType rewardType,
			int value, int count, DateTime expirationDateTime, DateTime regDateTime, string nickName,
			int costumeIndex, DataType.eCharacterGrade characterGrade )
		{
			// The nested "RewardData = { ... }" and "Sender = { ... }" blocks do not create new
			// objects. They set properties on the RewardData and Sender instances that the
			// MailData constructor already made, so both must be non-null after construction or
			// this throws a NullReferenceException.
			return new MailData()
			{
				MailSN = mailSN,
				MailIndex = mailIndex,
				RewardData = 
				{
					RewardType = rewardType,
					Value = value,
					Count = count
				},
				ExpirationDateTime = expirationDateTime,
				RegDateTime = regDateTime,
				Sender =
				{
					NickName = nickName,
					CostumeIndex = costumeIndex,
					CharacterGrade = characterGrade,
					AccountSN = accountSN
				}
			};
		}
		//----------------------------------------
		public static bool NewMailData( long accountSN, long mailSN, int mailIndex, DataType.eRewardType rewardType,
			int value, int count, DateTime expirationDateTime, DateTime regDateTime, string nickName,
			int costumeIndex, DataType.eCharacterGrade characterGrade, ref MailData mailData )
		{
			// Writes into the caller's existing MailData instead of building one, so mailData and
			// its RewardData and Sender must all be non-null. The method returns true in every
			// case, so the result carries no status.
			mailData.MailSN = mailSN;
			mailData.MailIndex = mailIndex;
			
			mailData.RewardData.RewardType = rewardType;
			mailData.RewardData.Value = value;
			mailData.RewardData.Count = count;
			
			mailData.ExpirationDateTime = expirationDateTime;
			mailData.RegDateTime = regDateTime;
			
			mailData.Sender.NickName = nickName;
			mailData.Sender.CostumeIndex = costumeIndex;
			mailData.Sender.CharacterGrade = characterGrade;
			mailData.Sender.AccountSN = accountSN;

			return true;
		}

		//----------------------------------------
		public static MailData NewMailData( long mailSN, int mailIndex, RewardData rewardData, DateTime expirationDateTime )
		{
			// Copies the three reward values into the new mail's own RewardData, so later changes
			// to the passed rewardData do not reach the mail. Sender and RegDateTime are not set
			// here.
			return new MailData()
			{
				MailSN = mailSN,
				MailIndex = mailIndex,
				RewardData = 
				{
                    RewardType = rewardData.RewardType,
                    Value = rewardData.Value,
                    Count = rewardData.Count
				},
				ExpirationDateTime = expirationDateTime,
			};
		}

		//========================================
		// NewGoodsFuncData
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static GoodsFuncData NewGoodsFuncData(long goodsSN, Define.eGoodsFunc goodsFunc, int mailIndex, DateTime expireDateTime, DateTime mailSendDateTime )
		{
			// Maps goodsSN to GoodsFuncSN and mailIndex to PresentMailIndex. The other values are
			// copied as given.
			return new GoodsFuncData()
			{
				GoodsFuncSN = goodsSN,
				GoodsFunc = goodsFunc,
				PresentMailIndex = mailIndex,
				ExpireDateTme = expireDateTime,
				MailSendDateTime = mailSendDateTime
			};
		}
		
		//========================================
		// NewGoodsFuncXMLData
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static GoodsFuncXMLData NewGoodsFuncXMLData(long goodsSN, Define.eGoodsFunc goodsFunc, int mailIndex, DateTime expireDateTime, DateTime mailSendDateTime )
		{
			// XML form of the same record: the goods function goes through EnumUtility.ConvertToDB
			// with Max and -1 and is cast to sbyte, while the serial, mail index and times are
			// copied as given.
			return new GoodsFuncXMLData()
			{
				FuncSN = goodsSN,
				GoodsFunc = (sbyte)EnumUtility.ConvertToDB<Define.eGoodsFunc>( goodsFunc, Define.eGoodsFunc.Max, -1 ),
				MailIndex = mailIndex,
				ExpireDateTime = expireDateTime,
				MailSendDateTime = mailSendDateTime
			};
		}

		//========================================
		// NewBuyLimitData
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static BuyLimitData NewBuyLimitData( Define.eConstraintType ConstraintType, Guid linkGuid, int count, DateTime updateDateTime )
		{
			// The link GUID becomes UniqueId; the constraint type, count and update time are
			// copied as given.
			return new BuyLimitData()
			{
				ConstraintType = ConstraintType,
				UniqueId = linkGuid,
				Count = count,
				UpdateDateTime = updateDateTime
			};
		}

		//========================================
		// NewPopupBuyInfo
		//----------------------------------------
		// constraints:     	
		//		None.
		//----------------------------------------
		// preconditions:   	
		//		None
		//----------------------------------------
		// postconditions:  
		//		None
		public static PopupBuyInfo NewPopupBuyInfo( Guid popupGuid, Guid goodsGuid, DateTime updateDateTime )
		{
			// Copies the popup and goods identifiers and the update time.
			return new PopupBuyInfo()
			{
				PopupGuid=popupGuid,
				GoodsGuid=goodsGuid,
				UpdateDateTime = updateDateTime
			};
		}

        //========================================
        // NewGuildListData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static GuildListData NewGuildListData(long guildSN, string guildName, int emblem, int level, bool freeJoin, long guildMasterAccountSN, string guildMasterName)
        {
            // Copies one guild list entry's fields as given.
            return new GuildListData()
            {
                Guild_SN = guildSN,
                GuildName = guildName,
                Emblem = emblem,
                Level = level,
                FreeJoin = freeJoin,
                GuildMasterAccountSN = guildMasterAccountSN,
                GuildMasterName = guildMasterName
            };
        }

        //========================================
        // NewGuildBuffData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static GuildBuffData NewGuildBuffData()
        {
            // Returns a buff record with every field at its constructor default.
            return new GuildBuffData();
        }
        //----------------------------------------
        public static GuildBuffData NewGuildBuffData(short buffValue, DateTime startDateTime)
        {
            // The short buff value widens to int; the start time is copied as given.
            return new GuildBuffData()
            {
                BuffValue = Convert.ToInt32( buffValue ),
                StartDateTime = startDateTime
            };
        }

        //========================================
        // NewGuildBuffXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static GuildBuffXMLData NewGuildBuffXMLData(sbyte buffType, short buffValue, DateTime startDateTime )
        {
            // XML form: the buff type and value stay raw sbyte and short.
            return new GuildBuffXMLData()
            {
                BuffType = buffType,
                BuffValue = buffValue,
                StartDateTime = startDateTime
            };
        }

        //========================================
        // NewSkillStorageSlotData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static SkillStorageSlotData NewSkillStorageSlotData(DataType.eSlotUpdateType slotUpdateType, int skillStorageSlotId, SkillData skillData)
        {
            // Stores the given SkillData by reference, not as a copy, so later changes to that
            // object are visible through the slot.
            SkillStorageSlotData skillStorageSlotDataJson = new SkillStorageSlotData()
            {
                SlotUpdateType = slotUpdateType,
                SkillStorageSlotId = skillStorageSlotId,
                SkillData = skillData,
            };

            return skillStorageSlotDataJson;
        }

        //========================================
        // NewItemStorageSlotData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static ItemStorageSlotData NewItemStorageSlotData(DataType.eSlotUpdateType slotUpdateType, int itemStorageSlotId, ItemData itemData)
        {
            // Stores the given ItemData by reference, not as a copy, so later changes to that
            // object are visible through the slot.
            ItemStorageSlotData itemStorageSlotDataJson = new ItemStorageSlotData()
            {
                SlotUpdateType = slotUpdateType,
                ItemStorageSlotId = itemStorageSlotId,
                ItemData = itemData
            };

            return itemStorageSlotDataJson;
        }

        //========================================
        // NewItemStorageSlotXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static ItemStorageSlotXMLData NewItemStorageSlotXMLData(ItemStorageSlotData itemStorageSlotData)
        {
            // Converts the slot's item first; NewItemXMLData builds a new sub-option list, so the
            // XML slot does not share that list with the runtime item.
            ItemXMLData itemXMLData = NewItemXMLData(itemStorageSlotData.ItemData);

            ItemStorageSlotXMLData itemStorageSlotXMLData = new ItemStorageSlotXMLData()
            {
                SlotUpdateType = itemStorageSlotData.SlotUpdateType,
                ItemStorageSlotId = itemStorageSlotData.ItemStorageSlotId,
                ItemXMLData = itemXMLData,
            };

            return itemStorageSlotXMLData;
        }

        //========================================
        // NewItemInsertStorageSlotJsonData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static ItemInsertStorageSlotJsonData NewItemInsertStorageSlotJsonData(ItemStorageSlotData itemStorageSlotData)
        {
            // Insert payload: carries the full item (index, count, stats and reinforcement) so a
            // new storage row can be written from it alone.
            ItemInsertStorageSlotJsonData itemStorageSlotDataJson = new ItemInsertStorageSlotJsonData();
            itemStorageSlotDataJson.SlotId = itemStorageSlotData.ItemStorageSlotId;
            itemStorageSlotDataJson.Index = itemStorageSlotData.ItemData.ItemIndex;
            itemStorageSlotDataJson.Count = itemStorageSlotData.ItemData.Count;
            itemStorageSlotDataJson.DefencePoint = itemStorageSlotData.ItemData.DefencePoint;
            itemStorageSlotDataJson.HealthPoint = itemStorageSlotData.ItemData.HealthPoint;
            itemStorageSlotDataJson.ReinforcementExp = itemStorageSlotData.ItemData.ReinforcementExp;
            itemStorageSlotDataJson.ReinforcementLevel = itemStorageSlotData.ItemData.ReinforcementLevel;
            itemStorageSlotDataJson.WeaponAttackPoint = itemStorageSlotData.ItemData.WeaponAttackPoint;

            // Adds one JSON entry per runtime sub-option, in the same order. Unlike
            // NewItemStorageXMLData, there is no padding to two entries, so an item with no
            // sub-options gives an empty SubOption list.
            for (int i = 0; i < itemStorageSlotData.ItemData.ItemSubOptionList.Count; ++i)
            {
                ItemSubOptionJsonData itemSubOptionDataJson = new ItemSubOptionJsonData();

                // The sub-option type is converted through EnumUtility.ConvertToDB with Max and
                // -1, and the result is cast to sbyte.
                itemSubOptionDataJson.Type = (sbyte)EnumUtility.ConvertToDB<DataType.eItemSubOptionType>(itemStorageSlotData.ItemData.ItemSubOptionList[i].SubOptionType, DataType.eItemSubOptionType.Max, -1);
                itemSubOptionDataJson.Value = itemStorageSlotData.ItemData.ItemSubOptionList[i].SubOptionValue;

                itemStorageSlotDataJson.SubOption.Add(itemSubOptionDataJson);
            }

            return itemStorageSlotDataJson;
        }

        //========================================
        // NewItemUpdateStorageSlotJsonData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static ItemUpdateStorageSlotJsonData NewItemUpdateStorageSlotJsonData(ItemStorageSlotData itemStorageSlotData)
        {
            // Update payload: carries only the slot id, count and reinforcement level. Changes to
            // the item's other fields, such as stats, experience or sub-options, are not
            // represented in it.
            return new ItemUpdateStorageSlotJsonData()
            {
                SlotId = itemStorageSlotData.ItemStorageSlotId,
                Count = itemStorageSlotData.ItemData.Count,
                ReinforcementLevel = itemStorageSlotData.ItemData.ReinforcementLevel
            };
        }

        //========================================
        // NewItemXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static ItemXMLData NewItemXMLData(ItemData itemData)
        {
            // Builds a new sub-option list first so the XML item never holds the runtime item's
            // list object.
            List<ItemSubOptionXMLData> subOptionXMLData = NewItemSubOptionXMLDataList(itemData.ItemSubOptionList);
            ItemXMLData itemXMLData = new ItemXMLData()
            {
                ItemIndex = itemData.ItemIndex,
                ReinforcementLevel = itemData.ReinforcementLevel,
                ReinforcementExp = itemData.ReinforcementExp,
                Count = itemData.Count,
                WeaponAttackPoint = itemData.WeaponAttackPoint,
                DefencePoint = itemData.DefencePoint,
                HealthPoint = itemData.HealthPoint,
                ItemSubOptionXMLList = subOptionXMLData
            };

            return itemXMLData;
        }

        //========================================
        // NewItemSubOptionXMLDataList
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static List<ItemSubOptionXMLData> NewItemSubOptionXMLDataList(List<ItemSubOptionData> itemSubOptionDataList)
        {
            // Keeps the input order and converts one entry at a time; an empty input gives an
            // empty list, not null.
            List<ItemSubOptionXMLData> subOptionXmlDataList = new List<ItemSubOptionXMLData>();

            foreach(var itemSubOption in itemSubOptionDataList)
            {
                subOptionXmlDataList.Add( NewItemSubOptionXMLData( itemSubOption ) );
            }

            return subOptionXmlDataList;
        }

        //========================================
        // NewItemSubOptionXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static ItemSubOptionXMLData NewItemSubOptionXMLData(ItemSubOptionData itemSubOptionData)
        {
            ItemSubOptionXMLData subOptionXmlData = new ItemSubOptionXMLData()
            {
                SubOptionType  = (sbyte)itemSubOptionData.SubOptionType,
                SubOptionValue = itemSubOptionData.SubOptionValue
            };

            return subOptionXmlData;
        }

        //========================================
        // NewSkillStorageSlotXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static SkillStorageSlotXMLData NewSkillStorageSlotXMLData(SkillStorageSlotData skillStorageSlotData)
        {
            // Converts the slot's skill with NewSkillXMLData; the slot update type and slot id are
            // copied as given.
            SkillXMLData skillXMLData = NewSkillXMLData(skillStorageSlotData.SkillData);

            SkillStorageSlotXMLData skillStorageSlotXMLData = new SkillStorageSlotXMLData()
            {
                SlotUpdateType = skillStorageSlotData.SlotUpdateType,
                SkillStorageSlotId = skillStorageSlotData.SkillStorageSlotId,
                SkillXMLData = skillXMLData,
            };

            return skillStorageSlotXMLData;
        }

        //========================================
        // NewSkillUpdateStorageSlotJsonData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static SkillUpdateStorageSlotJsonData NewSkillUpdateStorageSlotJsonData(SkillStorageSlotData skillStorageSlotData)
        {
            // Update payload: carries the slot id and the changeable skill values but no
            // SkillIndex, so it applies to the skill already in that slot.
            return new SkillUpdateStorageSlotJsonData()
            {
                SlotId = skillStorageSlotData.SkillStorageSlotId, 
                Count = skillStorageSlotData.SkillData.Count, 
                ReinforcementLevel = skillStorageSlotData.SkillData.ReinforcementLevel,
                Exp = skillStorageSlotData.SkillData.Exp, 
                Level = skillStorageSlotData.SkillData.Level,
                ReinforcementRewardRate = skillStorageSlotData.SkillData.ReinforcementRewardRate,
                TranscendenceStep = skillStorageSlotData.SkillData.TranscendenceStep
            };
        }

        //========================================
        // NewSkillInsertStorageSlotJsonData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static SkillInsertStorageSlotJsonData NewSkillInsertStorageSlotJsonData(SkillStorageSlotData skillStorageSlotData)
        {
            // Insert payload: unlike the update payload above, it also carries Index so a new
            // storage row can name the skill.
            return new SkillInsertStorageSlotJsonData()
            {
                SlotId = skillStorageSlotData.SkillStorageSlotId, 
                Count = skillStorageSlotData.SkillData.Count, 
                Exp = skillStorageSlotData.SkillData.Exp,
                Index = skillStorageSlotData.SkillData.SkillIndex,
                Level = skillStorageSlotData.SkillData.Level,
                ReinforcementLevel = skillStorageSlotData.SkillData.ReinforcementLevel,
                ReinforcementRewardRate = skillStorageSlotData.SkillData.ReinforcementRewardRate,
                TranscendenceStep = skillStorageSlotData.SkillData.TranscendenceStep
            };
        }

        //========================================
        // NewSkillXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static SkillXMLData NewSkillXMLData(SkillData skillData)
        {
            // Copies every skill field except SequenceNumber and Locked, which SkillXMLData does
            // not carry here.
            SkillXMLData skillXMLData = new SkillXMLData()
            {
                SkillIndex = skillData.SkillIndex,
                ReinforcementLevel = skillData.ReinforcementLevel,
                Count = skillData.Count,
                ReinforcementRewardRate = skillData.ReinforcementRewardRate,
                Level = skillData.Level,
                Exp = skillData.Exp,
                TranscendenceStep = skillData.TranscendenceStep
            };

            return skillXMLData;
        }

        //========================================
        // NewGuildMatchUpOpponentSummeryData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
		public static GuildMatchUpOpponentSummaryData NewGuildMatchUpOpponentSummeryData(int seasonHonorPoint, int dailyHonorPoint, long ranking, bool master, CommonOpponentSummaryData commonOpponentSummaryData)
		{
			// Merges the shared opponent summary (account, nickname, level, grade and costume)
			// with the match-up values passed separately. The source's NickName fills the target's
			// Nickname.
			GuildMatchUpOpponentSummaryData guildMatchUpOpponentSummaryData = new GuildMatchUpOpponentSummaryData()
			{
				CharacterLevel = commonOpponentSummaryData.CharacterLevel,
				CharacterGrade = commonOpponentSummaryData.CharacterGrade,
				CostumeIndex = commonOpponentSummaryData.CostumeIndex,
				SeasonHonorPoint = seasonHonorPoint,
				DailyHonorPoint = dailyHonorPoint,
				MasterFlag = master,
				AccountSN = commonOpponentSummaryData.AccountSN,
				Ranking = ranking,
				Nickname = commonOpponentSummaryData.NickName
			};
			return guildMatchUpOpponentSummaryData;
		}

        //========================================
        // NewGuildSNXMLData
        //----------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------
        // postconditions:  
        //		None
        public static GuildSNXMLData NewGuildSNXMLData( long guildSN )
        {
            // Wraps a guild serial number in its XML record.
            GuildSNXMLData guildSNData = new GuildSNXMLData()
            {
                GuildSN = guildSN
            };

            return guildSNData;
        }

        //==============================================
        // NewGuildMemberXMLData
        //----------------------------------------------
        // constraints:     	
        //		None.
        //----------------------------------------------
        // preconditions:   	
        //		None
        //----------------------------------------------
        // postconditions:  
        //		None
        public static GuildMemberXMLData NewGuildMemberXMLData(long accountSN, sbyte grade, sbyte attendance)
        {
            // XML storage form: grade and attendance stay raw sbytes, without the grade clamp or
            // the bool conversion used by the raw NewGuildMemberData overload.
            GuildMemberXMLData guildMemberData = new GuildMemberXMLData()
            {
                Account_SN = accountSN,
                Grade = grade,
                Attendance = attendance,
            };

            return guildMemberData;
        }
    }
}
