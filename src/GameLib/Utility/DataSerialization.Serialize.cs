/*
 * Converts in-memory game state, such as item and skill storages, characters and their decks,
 * stage limits, guild records, mail and tutorial progress, into the row objects of the XML and
 * JSON list types, and back again for many of them. Each method is a static overload that writes
 * into a target passed by ref. Most list targets are appended to, while single-object targets have
 * their fields overwritten. Storage slots and map entries are keyed by strings that hold numbers,
 * so most conversions use Convert to turn keys into ints, sbytes or longs and back. Object
 * creation mostly goes through ContentsFactoryManager and enum mapping through EnumUtility; the
 * methods share no state, so they can be called in any order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELDANIA;
using Packet;
using Packet.Data;
using Packet.Define;
using Packet.DataType;
using GameLib.Data;

namespace GameLib.Utility {
    /// <summary>
    /// Each overload pairs one source type with one target type, and overload resolution on the
    /// argument types picks the conversion, so a new pair needs parameter types that differ from
    /// every existing overload.
    /// </summary>
    public static class DataSerialization {
        /// <summary>
        /// Writes one row per occupied slot, copying the slot key as the SlotId along with the
        /// item's stats and sub-option list. Rows are appended after whatever dataList already
        /// holds. Convert.ToInt32 throws FormatException if a slot key is not a numeric string.
        /// </summary>
        public static void Serialize(ItemStorageData itemStorageData, ref ItemStorageXMLDataList dataList) {
            // 슬롯에 존재하는것만 DB에 저장한다.
            foreach (KeyValuePair<string, ItemData> item in itemStorageData.Slot) {
                dataList.Add(
                        ContentsFactoryManager.NewItemStorageXMLData(
                        Convert.ToInt32(item.Key),
                        item.Value.ItemIndex,
                        item.Value.ReinforcementLevel,
                        item.Value.ReinforcementExp,
                        item.Value.Count,
                        item.Value.WeaponAttackPoint,
                        item.Value.DefencePoint,
                        item.Value.HealthPoint,
                        item.Value.ItemSubOptionList
                        )
                );
            }
        }

        /// <summary>
        /// Reverses the Serialize above: each row's SlotId becomes the string slot key, so SlotId 7
        /// becomes key "7". Rows are added on top of whatever Slot already holds, with no check for
        /// a key that is already present.
        /// </summary>
        public static void Deserialize(ItemStorageXMLDataList dataList, ref ItemStorageData itemStorageData) {
            foreach (ItemStorageXMLData data in dataList) {
                // NewItemData takes the sub-option list third, before the reinforcement values,
                // while NewItemStorageXMLData takes it last; keep each argument order in step with
                // its factory signature.
                itemStorageData.Slot.Add(Convert.ToString(data.SlotId),
                                        ContentsFactoryManager.NewItemData(
                                        0,
                                        data.ItemIndex,
                                        data.ItemSubOptionList,
                                        data.ReinforcementLevel,
                                        data.ReinforcementExp,
                                        data.Count,
                                        data.WeaponAttackPoint,
                                        data.DefencePoint,
                                        data.HealthPoint)
                );
            }
        }

        /// <summary>
        /// Emits only the slot ids of the occupied item slots, with no item stats.
        /// </summary>
        public static void Serialize(ItemStorageData itemStorageData, ref SlotIdXMLDataList dataList) {
            // 슬롯에 존재하는것만 DB에 저장한다.
            foreach (KeyValuePair<string, ItemData> item in itemStorageData.Slot) {
                SlotIdXMLData data = new SlotIdXMLData();
                data.SlotId = Convert.ToInt32(item.Key);
                dataList.Add(data);
            }
        }

        /// <summary>
        /// Produces the same SlotIdXMLDataList output as the storage overloads, but builds it
        /// straight from ints, so no key parsing happens; an empty list appends nothing.
        /// </summary>
        public static void Serialize(List<int> slotIdList, ref SlotIdXMLDataList dataList) {
            for (int i = 0; i < slotIdList.Count;i++) {                
                SlotIdXMLData data = new SlotIdXMLData();
                data.SlotId = slotIdList[i];
                dataList.Add(data);
            }
        }

        /// <summary>
        /// Rebuilds skill slots from rows, keying each by its SlotId as a decimal string;
        /// SkillIndex is cast to int before the factory call.
        /// </summary>
        public static void Deserialize(SkillStorageXMLDataList dataList, ref SkillStorageData skillStorageData) {
            foreach (SkillStorageXMLData data in dataList) {
                skillStorageData.Slot.Add(Convert.ToString(data.SlotId),
                                        ContentsFactoryManager.NewSkillData(
                                        0,
                                        (int)data.SkillIndex,
                                        data.ReinforcementLevel,
                                        data.Count,
                                        data.ReinforcementRewardRate,
                                        data.Level, 
                                        data.Exp,
                                        data.TranscendenceStep,
                                        data.Locked)
                );
            }
        }

        /// <summary>
        /// Skill counterpart of the item slot-id overload: one SlotIdXMLData per occupied skill
        /// slot, with keys parsed by Convert.ToInt32.
        /// </summary>
        public static void Serialize(SkillStorageData skillStorageData, ref SlotIdXMLDataList dataList) {
            // 슬롯에 존재하는것만 DB에 저장한다.
            foreach (KeyValuePair<string, SkillData> item in skillStorageData.Slot) {
                SlotIdXMLData data = new SlotIdXMLData();
                data.SlotId = Convert.ToInt32(item.Key);
                dataList.Add(data);
            }
        }

        /// <summary>
        /// Copies the count and the refill timestamp for each stage power type into the existing
        /// entries of stagePowerXMLDataList by index. Nothing is appended, so the target must
        /// already hold an entry at every index below Max.
        /// </summary>
        public static void Serialize(StagePowerDataList stagePowerDataList, ref StagePowerXMLDataList stagePowerXMLDataList) {
            // Enum.GetValues returns values sorted by numeric value, so the loop visits types in
            // ascending order and stops at Max; any value ordered after Max is never copied.
            foreach(eStagePowerType stagePowerType in Enum.GetValues(typeof(eStagePowerType))) {
                if(stagePowerType == eStagePowerType.Max) {
                    break;
                }

                // The enum value serves as the list index on both sides, so the type with value 1
                // reads DataList[1] and writes stagePowerXMLDataList[1].
                stagePowerXMLDataList[(int)stagePowerType].StagePowerCount = stagePowerDataList.DataList[(int)stagePowerType].StagePowerCount;
                // 리필시간은 지속되어야 함
                stagePowerXMLDataList[(int)stagePowerType].StagePowerUpdateDateTime = stagePowerDataList.DataList[(int)stagePowerType].StagePowerUpdateDateTime;
            }
        }

        /// <summary>
        /// Fills a fresh account record from the default settings. Initialize resets the target
        /// first, and then gold, cash, storage sizes and the starting stage power counts are copied
        /// in; stage power timestamps are not written here.
        /// </summary>
        public static void Serialize(AccountSetInfo accountSetInfo, ref AccountInfoXMLData accountInfoXMLData) {
            accountInfoXMLData.Initialize();
            accountInfoXMLData.Gold = accountSetInfo.Def_Gold;
            accountInfoXMLData.Cash = accountSetInfo.Def_Cash;
            // Convert.ToByte throws OverflowException when a default storage count is negative or
            // above 255, so these settings must fit in a byte.
            accountInfoXMLData.SkillStorageCount = Convert.ToByte(accountSetInfo.Def_SkillStorageCount);
            accountInfoXMLData.ItemStorageCount = Convert.ToByte(accountSetInfo.Def_ItemStorageCount);
            // Uses the same ascending enum walk as the stage power overload; Def_StagePower is
            // indexed by the enum value, so it needs an entry for each type below Max.
            foreach (eStagePowerType stagePowerType in Enum.GetValues(typeof(eStagePowerType))) {
                if (stagePowerType == eStagePowerType.Max) {
                    break;
                }

                accountInfoXMLData.StagePowerXMLDataList[(int)stagePowerType].StagePowerCount = accountSetInfo.Def_StagePower[(int)stagePowerType];
            }
        }

        /// <summary>
        /// GuildRaceRewardDateTime is written here and read back by the matching Deserialize.
        /// </summary>
        public static void Serialize(AccountGuildInfoData accountGuildInfoData, ref AccountGuildInfoXMLData accountGuildInfoXMLData) {
            // Initialize runs first so the record starts from a reset state before the six guild
            // fields are copied over it.
            accountGuildInfoXMLData.Initialize();
            accountGuildInfoXMLData.Guild_SN = accountGuildInfoData.Guild_SN;
            accountGuildInfoXMLData.GuildDropOutDateTime = accountGuildInfoData.GuildDropOutDateTime;
            accountGuildInfoXMLData.GuildDestroyDateTime = accountGuildInfoData.GuildDestroyDateTime;
            accountGuildInfoXMLData.GuildAttendanceDateTime = accountGuildInfoData.GuildAttendanceDateTime;
            accountGuildInfoXMLData.GuildAttendanceRewardDateTime = accountGuildInfoData.GuildAttendanceRewardDateTime;
            accountGuildInfoXMLData.GuildRaceRewardDateTime = accountGuildInfoData.GuildRaceRewardDateTime;
        }

        public static void Deserialize(AccountGuildInfoXMLData accountGuildInfoXMLData, ref AccountGuildInfoData accountGuildInfoData) {
            // Initialize first so any fields not copied from XML are reset, not left
            // over from before.
            accountGuildInfoData.Initialize();
            accountGuildInfoData.Guild_SN = accountGuildInfoXMLData.Guild_SN;
            accountGuildInfoData.GuildDropOutDateTime = accountGuildInfoXMLData.GuildDropOutDateTime;
            accountGuildInfoData.GuildDestroyDateTime = accountGuildInfoXMLData.GuildDestroyDateTime;
            accountGuildInfoData.GuildAttendanceDateTime = accountGuildInfoXMLData.GuildAttendanceDateTime;
            accountGuildInfoData.GuildAttendanceRewardDateTime = accountGuildInfoXMLData.GuildAttendanceRewardDateTime;
            accountGuildInfoData.GuildRaceRewardDateTime = accountGuildInfoXMLData.GuildRaceRewardDateTime;
        }

        /// <summary>
        /// Copies character fields into data, then updates the stage clear entries already in
        /// data.StageClearOpenDataList; it never adds entries. Returns false as soon as a map key
        /// has no matching entry. By then the scalar fields and any earlier entries are already
        /// written, so a false result leaves data partly updated.
        /// </summary>
        public static bool Serialize(CharacterData characterData, ref CharacterXMLData data) {
            data.CharacterSN = characterData.CharacterSN;
            data.CharacterIndex = characterData.CharacterIndex;
            data.CostumeIndex = characterData.CostumeIndex;
            // Convert.ToSByte throws OverflowException for a level above 127.
            data.CharacterLevel = Convert.ToSByte(characterData.CharacterLevel);
            data.CharacterExp = characterData.CharacterExp;
            data.TalentPoint = characterData.TalentPoint;
            data.TalentPointGuildMatchUp = characterData.TalentPointGuildMatchUp;
            data.CharacterGrade = (sbyte)EnumUtility.ConvertToDB<eCharacterGrade>(characterData.CharacterGrade, eCharacterGrade.Max, -1);
            data.TalentResetCount = characterData.TalentResetCount;

            foreach (KeyValuePair<string, StageClearOpenData> iter in characterData.StageClearOpenDataMap.DataMap) {
                // The map key is a numeric string that is parsed to sbyte and compared with each
                // entry's ClearOpenStageType, so key "2" matches the entry whose type is 2. A
                // non-numeric key makes Convert.ToSByte throw.
                StageClearOpenXMLData dataFind = data.StageClearOpenDataList.Find(iter2 => iter2.ClearOpenStageType == Convert.ToSByte(iter.Key));
                if (dataFind == null) {
                    return false;
                }
                // The type is rewritten from the key through ParseEnum, with
                // eClearOpenStageType.Max passed as the fallback argument.
                dataFind.ClearOpenStageType = (sbyte)EnumUtility.ParseEnum<eClearOpenStageType>(iter.Key, eClearOpenStageType.Max);
                dataFind.ClearOpenZoneIndex = iter.Value.ClearOpenZoneIndex;
                dataFind.ClearOpenStageIndex = iter.Value.ClearOpenStageIndex;
            }

            return true;
        }

        /// <summary>
        /// TalentPointGuildMatchUp is written by Serialize and read back here, so a round trip
        /// restores it.
        /// </summary>
        public static bool Deserialize(CharacterXMLData data, ref CharacterData characterData) {
            // Reverses the character Serialize: scalar fields are overwritten first, and then each
            // stage clear row updates the existing map entry for its type.
            characterData.CharacterSN = data.CharacterSN;
            characterData.CharacterIndex = data.CharacterIndex;
            characterData.CostumeIndex = data.CostumeIndex;
            characterData.CharacterLevel = data.CharacterLevel;
            characterData.CharacterExp = data.CharacterExp;
            characterData.TalentPoint = data.TalentPoint;
            characterData.TalentPointGuildMatchUp = data.TalentPointGuildMatchUp;
            // The grade is read back through ParseEnum with eCharacterGrade.Max as the fallback
            // argument.
            characterData.CharacterGrade = EnumUtility.ParseEnum<eCharacterGrade>(data.CharacterGrade, eCharacterGrade.Max);
            characterData.TalentResetCount = data.TalentResetCount;

            foreach (StageClearOpenXMLData iter in data.StageClearOpenDataList) {
                StageClearOpenData dataFind;
                // Rows are matched to map keys by turning the sbyte type into its decimal string,
                // so type 3 looks up "3". A row with no existing entry returns false at once,
                // after fields and earlier entries are already updated; the map never gains new
                // keys here.
                if (characterData.StageClearOpenDataMap.DataMap.TryGetValue(Convert.ToString(iter.ClearOpenStageType), out dataFind) == false) {
                    return false;
                }
                dataFind.ClearOpenZoneIndex = iter.ClearOpenZoneIndex;
                dataFind.ClearOpenStageIndex = iter.ClearOpenStageIndex;
            }


            return true;
        }

        /// <summary>
        /// Flattens every item deck into one row per deck slot, so a character with 2 decks of 5
        /// slots each appends 10 rows. Convert.ToSByte turns the enabled bool into 1 or 0 and
        /// throws on a deck id or key outside -128 to 127.
        /// </summary>
        public static void Serialize(CharacterData characterData, ref ItemDeckXMLDataList dataList) {
            foreach (ItemDeckData data in characterData.ItemDeckDataList) {
                foreach (KeyValuePair<string, DeckSlotData> iter in data.SlotData.Slot) {
                    dataList.Add(new ItemDeckXMLData() {
                        DeckId = Convert.ToSByte(data.DeckId),
                        ItemType = Convert.ToSByte(iter.Key), // ItemComponentType
                        ItemStorage_SlotId = iter.Value.StorageSlotId,
                        IsEnabled = Convert.ToSByte(iter.Value.IsEnabled),
                    });
                }
            }
        }

        /// <summary>
        /// Decks are created on first sight of a DeckId and then reused, so rows for one deck may
        /// arrive in any order. A repeated DeckId and ItemType pair overwrites the earlier row.
        /// </summary>
        public static void Deserialize(ItemDeckXMLDataList dataList, ref CharacterData characterData) {
            foreach (ItemDeckXMLData data in dataList) {
                ItemDeckData itemDeckData = characterData.ItemDeckDataList.Find(x => x.DeckId == data.DeckId);
                if (itemDeckData == null) {
                    itemDeckData = new ItemDeckData();
                    itemDeckData.DeckId = data.DeckId;
                    characterData.ItemDeckDataList.Add(itemDeckData);
                }

                // False is always passed for ForceOpen, because item deck rows carry no such
                // column. The enabled flag is rebuilt from its sbyte, where any non-zero value
                // reads as true, and ItemType becomes a key such as "4".
                itemDeckData.SlotData.Slot[Convert.ToString((int)data.ItemType)] = ContentsFactoryManager.NewDeckSlotData(data.ItemStorage_SlotId, Convert.ToBoolean(data.IsEnabled), false);
            }
        }

        /// <summary>
        /// Writes one row per slot for each skill deck, active slots first and then passive ones.
        /// The SkillType column records which slot map a row came from, so Deserialize can route it
        /// back. Slot keys are array indexes stored as strings and narrowed to sbyte.
        /// </summary>
        public static void Serialize(CharacterData characterData, ref SkillDeckXMLDataList dataList) {
            foreach (SkillDeckData data in characterData.SkillDeckDataList) {
                // ActiveData
                foreach (KeyValuePair<string, DeckSlotData> iter in data.ActiveSkillSlotData.Slot) {
                    dataList.Add(new SkillDeckXMLData() {
                        DeckId = (sbyte)data.DeckId, 
                        SkillType = Convert.ToSByte((int)eSkillUseType.Active),
                        DeckSlotId = Convert.ToSByte(iter.Key), // Array Index
                        SkillStorage_SlotId = iter.Value.StorageSlotId,
                        IsEnabled = Convert.ToSByte(iter.Value.IsEnabled),
                        ForceOpen = Convert.ToSByte(iter.Value.ForceOpen),
                    });
                }

                // PassiveSkillDataList
                foreach (KeyValuePair<string, DeckSlotData> iter in data.PassiveSkillSlotData.Slot) {
                    dataList.Add(new SkillDeckXMLData() {
                        DeckId = (sbyte)data.DeckId,
                        SkillType = Convert.ToSByte((int)eSkillUseType.Passive),
                        DeckSlotId = Convert.ToSByte(iter.Key), // Array Index
                        SkillStorage_SlotId = iter.Value.StorageSlotId,
                        IsEnabled = Convert.ToSByte(iter.Value.IsEnabled),
                        ForceOpen = Convert.ToSByte(iter.Value.ForceOpen),
                    });
                }
            }
        }

        /// <summary>
        /// Groups rows back into skill decks, creating a deck the first time its DeckId appears, so
        /// rows may come in any order. A repeated deck, type and slot triple overwrites the earlier
        /// one through the indexer.
        /// </summary>
        public static void Deserialize(SkillDeckXMLDataList dataList, ref CharacterData characterData) {
            foreach (SkillDeckXMLData data in dataList) {
                SkillDeckData skillDeckData = characterData.SkillDeckDataList.Find(x => x.DeckId == data.DeckId);
                if (skillDeckData == null) {
                    skillDeckData = new SkillDeckData();
                    skillDeckData.DeckId = data.DeckId;
                    characterData.SkillDeckDataList.Add(skillDeckData);
                }

                // A SkillType that is neither Active nor Passive falls to default and is dropped.
                // The deck lookup above has already run, so such a row can still leave an empty
                // deck in SkillDeckDataList.
                switch ((eSkillUseType)data.SkillType) {
                case eSkillUseType.Active:
                        skillDeckData.ActiveSkillSlotData.Slot[Convert.ToString(data.DeckSlotId)] = ContentsFactoryManager.NewDeckSlotData(data.SkillStorage_SlotId, Convert.ToBoolean(data.IsEnabled), Convert.ToBoolean(data.ForceOpen));
                        break;
                case eSkillUseType.Passive:
                        skillDeckData.PassiveSkillSlotData.Slot[Convert.ToString(data.DeckSlotId)] = ContentsFactoryManager.NewDeckSlotData(data.SkillStorage_SlotId, Convert.ToBoolean(data.IsEnabled), Convert.ToBoolean(data.ForceOpen));
                        break;
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the four currency and point fields into the existing account object; nothing else
        /// in accountInfoData is touched, and nothing is reset first.
        /// </summary>
        public static void Deserialize(PropertyXMLData data, ref AccountInfoData accountInfoData) {
            accountInfoData.MoneyData.Gold = data.Gold;
            accountInfoData.MoneyData.Cash = data.Cash;
            accountInfoData.FriendshipPoint = data.FriendshipPoint;
            accountInfoData.ArenaPoint = data.ArenaPoint;
        }

        /// <summary>
        /// Appends one JSON row per mission and turns ReceivedReward into an sbyte flag of 1 or 0.
        /// The flag is reassigned on every pass, so no value carries over from the previous
        /// mission.
        /// </summary>
        public static void Serialize(MissionDataList missionInfoDataList, ref MissionJsonDataList data) {
            sbyte receivedReward = 0;
            foreach (MissionData iter in missionInfoDataList) {
                if(iter.ReceivedReward) {
                    receivedReward = 1;
                } else {
                    receivedReward = 0;
                }
                data.Add(ContentsFactoryManager.NewMissionJsonData(iter.MissionType, iter.MissionIndex, iter.QuestStepID, iter.Value, iter.ExpirationDateTime, iter.UpdateDateTime, receivedReward));
            }
        }

        // 서버와 주고받아야할 데이터을 클라이언트에 저장.
        public static void Serialize(StageConstraintData stageConstraintData, ref StageConstraintXMLData stageConstraintXMLData) {
            // eStageType.Max is stored as -1 rather than cast; every other type is cast to sbyte
            // directly.
            if (stageConstraintData.StageType == eStageType.Max) {
                stageConstraintXMLData.StageType = -1;
            }
            else {
                stageConstraintXMLData.StageType = (sbyte)stageConstraintData.StageType;
            }
            stageConstraintXMLData.PlayCountGroupId = stageConstraintData.PlayCountGroupId;
            stageConstraintXMLData.ServerCommandSN = stageConstraintData.ServerCommandSN;
            stageConstraintXMLData.PlayCount = stageConstraintData.PlayCount;
            stageConstraintXMLData.StartDateTime = stageConstraintData.StartDateTime;
            stageConstraintXMLData.CashReplayCount = stageConstraintData.CashReplayCount;
        }
        // 서버와 주고받아야할 데이터을 XML 클라이언트의 Object로 적용.
        public static void Deserialize(StageConstraintXMLData stageConstraintXMLData, ref StageConstraintData stageConstraintData) {
            // The stored sbyte becomes a decimal string, so -1 becomes "-1", which ParseEnum reads
            // with eStageType.Max as the fallback argument.
            stageConstraintData.StageType = EnumUtility.ParseEnum<eStageType>(Convert.ToString(stageConstraintXMLData.StageType), eStageType.Max);
            stageConstraintData.PlayCountGroupId = stageConstraintXMLData.PlayCountGroupId;
            stageConstraintData.PlayCount = stageConstraintXMLData.PlayCount;
            stageConstraintData.StartDateTime = stageConstraintXMLData.StartDateTime;
            stageConstraintData.CashReplayCount = stageConstraintXMLData.CashReplayCount;
        }

        /// <summary>
        /// Reads only the stage index and the clear time grade; the grade sbyte is widened with
        /// Convert.ToInt32 before ParseEnum, with eStageClearTimeGrade.Max as the fallback
        /// argument.
        /// </summary>
        public static void Deserialize(StageXMLData stageXMLData, ref StageData stageData) {
            stageData.StageIndex = stageXMLData.StageIndex;
            stageData.StageClearTimeGrade = EnumUtility.ParseEnum<eStageClearTimeGrade>(Convert.ToInt32(stageXMLData.StageClearTimeGrade), eStageClearTimeGrade.Max);
        }

        /// <summary>
        /// Narrows int fields to the column sizes: level and attendance counts to sbyte, emblem and
        /// buff level to short, and FreeJoin to a 1 or 0 sbyte. Convert throws OverflowException on
        /// values that don't fit, such as a level of 128 or an emblem of 40000.
        /// </summary>
        public static void Serialize(GuildInfoData guildInfoData, ref GuildInfoXMLData guildInfoXMLData) {
            guildInfoXMLData.GuildName = guildInfoData.GuildName;
            guildInfoXMLData.GuildLevel = Convert.ToSByte(guildInfoData.Level);
            guildInfoXMLData.GuildEmblem = Convert.ToInt16(guildInfoData.Emblem);
            guildInfoXMLData.GuildPoint = guildInfoData.GuildPoint;
            guildInfoXMLData.FreeJoin = Convert.ToSByte(guildInfoData.FreeJoin);
            guildInfoXMLData.YesterdayAttendanceCount = Convert.ToSByte(guildInfoData.YesterdayAttendanceCount);
            guildInfoXMLData.TodayAttendanceCount = Convert.ToSByte(guildInfoData.TodayAttendanceCount);
            guildInfoXMLData.AttendanceResetDateTime = guildInfoData.AttendanceResetDateTime;
            guildInfoXMLData.Notice = guildInfoData.Notice;
            guildInfoXMLData.Introduction = guildInfoData.Introduction;
            guildInfoXMLData.GuildBuffLevel = Convert.ToInt16(guildInfoData.GuildBuffLevel);
        }

        /// <summary>
        /// Widens each column back to int and FreeJoin back to bool, where any non-zero value reads
        /// as true; text fields and the reset time are copied as they are.
        /// </summary>
        public static void Deserialize(GuildInfoXMLData guildInfoXMLData, ref GuildInfoData guildInfoData) {
            guildInfoData.GuildName = guildInfoXMLData.GuildName;
            guildInfoData.Level = Convert.ToInt32(guildInfoXMLData.GuildLevel);
            guildInfoData.Emblem = Convert.ToInt32(guildInfoXMLData.GuildEmblem);
            guildInfoData.GuildPoint = Convert.ToInt32(guildInfoXMLData.GuildPoint);
            guildInfoData.FreeJoin = Convert.ToBoolean(guildInfoXMLData.FreeJoin);
            guildInfoData.YesterdayAttendanceCount = Convert.ToInt32(guildInfoXMLData.YesterdayAttendanceCount);
            guildInfoData.TodayAttendanceCount = Convert.ToInt32(guildInfoXMLData.TodayAttendanceCount);
            guildInfoData.AttendanceResetDateTime = guildInfoXMLData.AttendanceResetDateTime;
            guildInfoData.Notice = guildInfoXMLData.Notice;
            guildInfoData.Introduction = guildInfoXMLData.Introduction;
            guildInfoData.GuildBuffLevel = Convert.ToInt32(guildInfoXMLData.GuildBuffLevel);
        }

        /// <summary>
        /// Builds one insert row per member in the map's enumeration order; only the account,
        /// attendance and grade are written.
        /// </summary>
        public static void Serialize(GuildMemberDataMap guildMemberDataMap, ref GuildMenberInsertJsonDataList guildMenberInsertJsonDataList) {
            foreach (KeyValuePair<string, GuildMemberData> pair in guildMemberDataMap.DataMap) {
                GuildMenberInsertJsonData data = new GuildMenberInsertJsonData();
                data.Account_SN = pair.Value.Account_SN;
                data.Attendance = Convert.ToSByte(pair.Value.Attendance);
                data.Grade = (sbyte)EnumUtility.ConvertToDB<eGuildGrade>(pair.Value.Grade, eGuildGrade.Max, -1);
                guildMenberInsertJsonDataList.Add(data);
            }
        }

        /// <summary>
        /// Emits only the account serial number of each member.
        /// </summary>
        public static void Serialize(GuildMemberDataMap guildMemberDataMap, ref SerialNumberJsonDataList snJsondataList) {
            foreach (KeyValuePair<string, GuildMemberData> pair in guildMemberDataMap.DataMap) {
                SerialNumberJsonData data = new SerialNumberJsonData();
                data.SN = pair.Value.Account_SN;
                snJsondataList.Add(data);
            }
        }

        /// <summary>
        /// Keys each member by the decimal string of its Account_SN, so 1001 becomes "1001". Unlike
        /// the join overload below, Add is called with no ContainsKey check.
        /// </summary>
        public static void Deserialize(GuildMemberXMLDataList guildMemberXMLDataList, ref GuildMemberDataMap guildMemberDataMap) {
            foreach (GuildMemberXMLData data in guildMemberXMLDataList) {
                guildMemberDataMap.DataMap.Add(Convert.ToString(data.Account_SN), ContentsFactoryManager.NewGuildMemberData(data.Account_SN, data.Grade, data.Attendance, data.GuildMatchUpScore, data.GuildMatchUpParticipationCount));
            }
        }

        /// <summary>
        /// The map is keyed by guild skill level, and each level holds a slot map keyed by skill
        /// type. Both layers are flattened into rows that carry the level and the type as sbyte
        /// columns, so level key "2" with type key "1" gives GuildSkillLevel 2 and SkillType 1.
        /// </summary>
        public static void Serialize(GuildSkillDataMap guildSkillDataMap, ref GuildSkillXMLDataList guildSkillXMLDataList) {
            foreach (KeyValuePair<string, GuildSkillData> pair in guildSkillDataMap.DataMap) {

                foreach (KeyValuePair<string, GuildSkill> GuildSkill  in pair.Value.GuildSkillSlotData.Slot) {

                    guildSkillXMLDataList.Add(
                        new GuildSkillXMLData() {
                            SkillType = Convert.ToSByte(GuildSkill.Key),
                            Enabled = Convert.ToSByte(GuildSkill.Value.Enabled),
                            GuildSkillIndex = Convert.ToSByte(GuildSkill.Value.GuildSkillIndex),
                            GuildSkillLevel = Convert.ToSByte(pair.Key),
                        }
                    );

                }
             
            }
        }

        /// <summary>
        /// Regroups rows by level: the first row for a level creates its GuildSkillData and adds it
        /// to the map, and later rows reuse it. Within a level, the first row for a skill type wins
        /// and any repeat is skipped, so existing entries are never overwritten.
        /// </summary>
        public static void Deserialize(GuildSkillXMLDataList guildSkillXMLDataList, ref GuildSkillDataMap guildSkillDataMap) {

            string guildSkillLevel = string.Empty;
            string skillType = string.Empty;
            GuildSkillData guildSkillData = null;
            foreach (GuildSkillXMLData Skill in guildSkillXMLDataList) {
                guildSkillLevel = Convert.ToString(Convert.ToString(Skill.GuildSkillLevel));
                if(guildSkillDataMap.DataMap.ContainsKey(guildSkillLevel) == false) {
                    guildSkillData = new GuildSkillData();
                    guildSkillData.SkillLevel = Skill.GuildSkillLevel;
                    guildSkillDataMap.DataMap.Add(guildSkillLevel, guildSkillData);
                }
                else {
                    guildSkillData = guildSkillDataMap.DataMap[guildSkillLevel];
                }
                
                // SkillType is cast to int so the key is its decimal string, the same form that
                // Serialize parses.
                skillType = Convert.ToString((int)Skill.SkillType);
                if(guildSkillData.GuildSkillSlotData.Slot.ContainsKey(skillType)) {
                    continue;
                } else {
                    guildSkillData.GuildSkillSlotData.Slot.Add(skillType,        
                                                        ContentsFactoryManager.NewGuildSkill(
                                                        Skill.Enabled,
                                                        Skill.GuildSkillIndex));
                }
            }
        }

        /// <summary>
        /// Writes one row per pending join request, with guild, account and request time.
        /// </summary>
        public static void Serialize(GuildJoinDataMap guildJoinDataMap, ref GuildJoinXMLDataList guildJoinXMLDataList) {
            foreach (KeyValuePair<string, GuildJoinData> pair in guildJoinDataMap.DataMap) {
                guildJoinXMLDataList.Add(ContentsFactoryManager.NewGuildJoinXMLData(pair.Value.Guild_SN, pair.Value.Account_SN, pair.Value.RequestDateTime));
            }
        }

        /// <summary>
        /// Keys requests by the account serial as a string. An account already present, from an
        /// earlier row or from before the call, is skipped, so the first request seen for an
        /// account is kept.
        /// </summary>
        public static void Deserialize(GuildJoinXMLDataList guildJoinXMLDataList, ref GuildJoinDataMap guildJoinDataMap) {
            string accountSN = string.Empty;
            foreach (GuildJoinXMLData data in guildJoinXMLDataList) {
                accountSN = Convert.ToString(data.Account_SN);
                if(guildJoinDataMap.DataMap.ContainsKey(accountSN)) {
                    continue;
                }
   
                guildJoinDataMap.DataMap.Add(accountSN, ContentsFactoryManager.NewGuildJoinData(data.Guild_SN, data.Account_SN, data.RequestDateTime));
            }
        }


        /// <summary>
        /// The map key is the guild serial string and is written unchanged into Guild_SN; only the
        /// request time is taken from the value.
        /// </summary>
        public static void Serialize(GuildRequestDataMap guildRequestDataMap, ref GuildRequestXMLDataList guildRequestXMLDataList) {
            foreach (KeyValuePair<string, GuildRequestData> pair in guildRequestDataMap.DataMap) {
                guildRequestXMLDataList.Add(new GuildRequestXMLData() { 
                    Guild_SN = pair.Key,
                    RequestDateTime = pair.Value.RequestDateTime,
                });
            }
        }

        /// <summary>
        /// Uses the same map as above, but parses each key to long with Convert.ToInt64, which
        /// throws FormatException for a non-numeric key.
        /// </summary>
        public static void Serialize(GuildRequestDataMap guildRequestDataMap, ref SerialNumberJsonDataList serialNumberJsonDataList) {
            foreach (KeyValuePair<string, GuildRequestData> pair in guildRequestDataMap.DataMap) {
                SerialNumberJsonData data = new SerialNumberJsonData();
                data.SN = Convert.ToInt64(pair.Key);
                serialNumberJsonDataList.Add(data);
            }
        }

        /// <summary>
        /// Only Guild_SN, used as the key, and RequestDateTime come from each row; the factory's
        /// other arguments are empty strings and zeros. Add is called without a ContainsKey check.
        /// </summary>
        public static void Deserialize(GuildRequestXMLDataList guildRequestXMLDataList, ref GuildRequestDataMap guildRequestDataMap) {
            foreach (GuildRequestXMLData data in guildRequestXMLDataList) {
                guildRequestDataMap.DataMap.Add(data.Guild_SN, ContentsFactoryManager.NewGuildRequestData(string.Empty, 0, string.Empty, 0, data.RequestDateTime));
            }
        }

        /// <summary>
        /// Copies each history entry in list order, narrowing the GuildHistory value to sbyte for
        /// HistoryType.
        /// </summary>
        public static void Serialize(GuildHistoryDataList guildHistoryDataList, ref GuildHistoryXMLDataList guildHistoryXMLDataList) {
            foreach (GuildHistoryData data in guildHistoryDataList.DataList) {
                guildHistoryXMLDataList.Add(new GuildHistoryXMLData() {
                    Account_SN = data.Account_SN,
                    Content = data.Content,
                    RegDateTime = data.RegDateTime,
                    HistoryType = Convert.ToSByte(data.GuildHistory),
                });
            }
        }

        /// <summary>
        /// Appends entries in row order after any already in the list.
        /// </summary>
        public static void Deserialize(GuildHistoryXMLDataList guildHistoryXMLDataList, ref GuildHistoryDataList guildHistoryDataList) {
            foreach (GuildHistoryXMLData data in guildHistoryXMLDataList) {
                guildHistoryDataList.DataList.Add(ContentsFactoryManager.NewGuildHistoryData(data.Account_SN, data.Content, data.HistoryType, data.RegDateTime));
            }
        }

        /// <summary>
        /// Sets the three appearance fields and returns true on every path.
        /// </summary>
        public static bool Deserialize(AppearanceXMLData appearanceXMLData, ref AccountInfoData accountInfoData) {
            accountInfoData.AppearanceCharacterSN = appearanceXMLData.AppearanceCharacterSN;
            accountInfoData.AppearanceItemDeckId = appearanceXMLData.AppearanceItemDeckId;
            accountInfoData.AppearanceSkillDeckId = appearanceXMLData.AppearanceSkillDeckId;

            return true;
        }
        // 친구 리스트 xml
        public static bool Serialize(AccountSNList accountSNList, ref AccountSNListXMLData accountSNListXMLData) {
            foreach (long accountSN in accountSNList) {
                AccountSNXMLData xmlData = new AccountSNXMLData();
                xmlData.Account_SN = accountSN;
                accountSNListXMLData.Add(xmlData);
            }
            return true;
        }

        /// <summary>
        /// Builds the talent map keyed by enum names, since Convert.ToString on an enum gives its
        /// name rather than its number. Any TalentType of 6 or above is keyed under the name of
        /// eCharacterTalent.Max, so only the first such row is kept. Returns false when the map is
        /// still empty after the loop.
        /// </summary>
        public static bool Deserialize(CharacterTalentXMLDataList characterTalentXMLDataList, ref CharacterTalentDataMap characterTalentDataMap) {
            string talentType = string.Empty;
            foreach (CharacterTalentXMLData data in characterTalentXMLDataList) {
                if(6 <= data.TalentType) {
                    talentType = Convert.ToString(eCharacterTalent.Max);
                }
                else {
                    talentType = Convert.ToString((eCharacterTalent)data.TalentType);
                }

                // The first row for a key wins; later rows with the same talent, or keys already
                // in the map, are skipped.
                if(characterTalentDataMap.DataMap.ContainsKey(talentType)) {
                    continue;
                }
                characterTalentDataMap.DataMap.Add(talentType, data.TalentIndex);
            }

            if(characterTalentDataMap.DataMap.Count == 0) {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Wraps each mail serial in its own row, keeping list order.
        /// </summary>
        public static void Serialize(List<long> mailSNList, ref MailSNListXMLData mailSNListXMLData) {
            foreach(long mailSN in mailSNList) {
                MailSNXMLData data = new MailSNXMLData();
                data.MailSN = mailSN;
                mailSNListXMLData.Add(data);
            }
        }

        /// <summary>
        /// Flattens each mail's reward into the row; Convert.ToInt16 throws OverflowException for a
        /// reward count above 32767.
        /// </summary>
        public static void Serialize(MailDataList mailDataList, ref MailXMLDataList mailXMLDataList) {
            foreach(MailData data in mailDataList.DataList) {
                mailXMLDataList.Add(ContentsFactoryManager.NewMailXMLData(
                        data.MailIndex,
                        data.RewardData.RewardType,
                        data.RewardData.Value,
                        Convert.ToInt16(data.RewardData.Count),
                        data.ExpirationDateTime,
                        data.Sender));
            }
        }

        /// <summary>
        /// Writes one row per goods function entry, passing the serial, the function, the present
        /// mail index and both timestamps to the factory in that order.
        /// </summary>
        public static void Serialize(GoodsFuncDataList goodsFuncDataList, ref GoodsFuncXMLDataList goodsFuncXMLDataList) {
            foreach (GoodsFuncData data in goodsFuncDataList) {
                goodsFuncXMLDataList.Add(ContentsFactoryManager.NewGoodsFuncXMLData(
                    data.GoodsFuncSN,
                    data.GoodsFunc,
                    data.PresentMailIndex,
                    data.ExpireDateTme,
                    data.MailSendDateTime));
            }
        }

        // 아이템 창고 정보 연동 처리(클라이언트->서버)시 Json 데이타에 넣어 전송.
        public static void Serialize(ItemStorageSlotDataList itemStorageSlotDataList, ref ItemInsertStorageSlotJsonDataList itemStorageSlotJsonDataList) {
            // Each ItemStorageSlotData is passed whole to the factory, which builds the insert
            // row; the storage overload below fills the same row type field by field.
            foreach (ItemStorageSlotData data in itemStorageSlotDataList) {
                itemStorageSlotJsonDataList.Add(ContentsFactoryManager.NewItemInsertStorageSlotJsonData(data));
            }
        }

        /// <summary>
        /// Builds insert rows straight from the storage map: the slot key becomes SlotId and the
        /// item's stats are copied across.
        /// </summary>
        public static void Serialize(ItemStorageData itemStorageSlotDataList, ref ItemInsertStorageSlotJsonDataList itemStorageSlotJsonDataList) {
            foreach (KeyValuePair<string, ItemData> iter in itemStorageSlotDataList.Slot) {
                ItemInsertStorageSlotJsonData itemStorageSlotJsonData = new ItemInsertStorageSlotJsonData();
                itemStorageSlotJsonData.SlotId = Convert.ToInt32(iter.Key);
                itemStorageSlotJsonData.Count = iter.Value.Count;
                itemStorageSlotJsonData.DefencePoint = iter.Value.DefencePoint;
                itemStorageSlotJsonData.HealthPoint = iter.Value.HealthPoint;
                itemStorageSlotJsonData.Index = iter.Value.ItemIndex;
                itemStorageSlotJsonData.ReinforcementExp = iter.Value.ReinforcementExp;
                itemStorageSlotJsonData.ReinforcementLevel = iter.Value.ReinforcementLevel;
                itemStorageSlotJsonData.WeaponAttackPoint = iter.Value.WeaponAttackPoint;

                // SubOption 정보 추가.
                for (int i = 0; i < iter.Value.ItemSubOptionList.Count; i++) {
                    ItemSubOptionJsonData itemSubOptionJsonData = new ItemSubOptionJsonData();
                    itemSubOptionJsonData.Type = (sbyte)EnumUtility.ConvertToDB<eItemSubOptionType>(iter.Value.ItemSubOptionList[i].SubOptionType, eItemSubOptionType.Max, -1);
                    itemSubOptionJsonData.Value = iter.Value.ItemSubOptionList[i].SubOptionValue;

                    itemStorageSlotJsonData.SubOption.Add(itemSubOptionJsonData);
                }

                itemStorageSlotJsonDataList.Add(itemStorageSlotJsonData);
            }
        }

        /// <summary>
        /// Update counterpart of the insert overload above; each row is again built by the factory.
        /// </summary>
        public static void Serialize(ItemStorageSlotDataList itemStorageSlotDataList, ref ItemUpdateStorageSlotJsonDataList itemStorageSlotJsonDataList) {
            foreach (ItemStorageSlotData data in itemStorageSlotDataList) {
                itemStorageSlotJsonDataList.Add(ContentsFactoryManager.NewItemUpdateStorageSlotJsonData(data));
            }
        }

        // 스킬 창고 정보 연동 처리(클라이언트->서버)시 Json 데이타에 넣어 전송.
        public static void Serialize(SkillStorageSlotDataList skillStorageSlotDataList, ref SkillUpdateStorageSlotJsonDataList skillUpdateStorageSlotJsonDataList) {
            foreach (SkillStorageSlotData data in skillStorageSlotDataList) {
                skillUpdateStorageSlotJsonDataList.Add(ContentsFactoryManager.NewSkillUpdateStorageSlotJsonData(data));
            }
        }

        /// <summary>
        /// Update rows built field by field from the storage map; unlike the insert overload below,
        /// no skill index is written.
        /// </summary>
        public static void Serialize(SkillStorageData skillStorageData, ref SkillUpdateStorageSlotJsonDataList skillUpdateStorageSlotJsonDataList) {
            foreach (KeyValuePair<string, SkillData> iter in skillStorageData.Slot) {
                SkillUpdateStorageSlotJsonData data = new SkillUpdateStorageSlotJsonData();
                data.SlotId = Convert.ToInt32(iter.Key);
                data.Count = iter.Value.Count;
                data.Exp = iter.Value.Exp;
                data.Level = iter.Value.Level;
                data.ReinforcementLevel = iter.Value.ReinforcementLevel;
                data.ReinforcementRewardRate = iter.Value.ReinforcementRewardRate;
                data.TranscendenceStep = iter.Value.TranscendenceStep;
                skillUpdateStorageSlotJsonDataList.Add(data);
            }
        }

        // 스킬 창고 정보 연동 처리(클라이언트->서버)시 Json 데이타에 넣어 전송.
        public static void Serialize(SkillStorageSlotDataList skillStorageSlotDataList, ref SkillInsertStorageSlotJsonDataList skillInsertStorageSlotJsonDataList) {
            foreach (SkillStorageSlotData data in skillStorageSlotDataList) {
                skillInsertStorageSlotJsonDataList.Add(ContentsFactoryManager.NewSkillInsertStorageSlotJsonData(data));
            }
        }


        /// <summary>
        /// Insert rows from the storage map carry the skill Index along with the slot id, level,
        /// experience, reinforcement and transcendence values.
        /// </summary>
        public static void Serialize(SkillStorageData skillStorageData, ref SkillInsertStorageSlotJsonDataList skillInsertStorageSlotJsonDataList) {
            foreach (KeyValuePair<string, SkillData> iter in skillStorageData.Slot) {
                SkillInsertStorageSlotJsonData data = new SkillInsertStorageSlotJsonData();
                data.SlotId = Convert.ToInt32(iter.Key);
                data.Count = iter.Value.Count;
                data.Exp = iter.Value.Exp;
                data.Index = iter.Value.SkillIndex;
                data.Level = iter.Value.Level;
                data.ReinforcementLevel = iter.Value.ReinforcementLevel;
                data.ReinforcementRewardRate = iter.Value.ReinforcementRewardRate;
                data.TranscendenceStep = iter.Value.TranscendenceStep;
                skillInsertStorageSlotJsonDataList.Add(data);
            }
        }

        // 아이템 도감 정보 연동 처리(클라이언트->서버)시 Json 데이타로 넣어 전송.
        public static void Serialize(ItemIndexList itemIndexList, ref ItemRecordXMLDataList itemRecordXMLDataList) {
            foreach(int itemIndex in itemIndexList) {
                itemRecordXMLDataList.Add(ContentsFactoryManager.NewItemRecordXMLData(itemIndex));
            }
        }
        // 스킬 도감 정보 연동 처리(클라이언트->서버)시 Json 데이타로 넣어 전송.
        public static void Serialize(SkillIndexList skillIndexList, ref SkillRecordXMLDataList skillRecordXMLDataList)
        {
            // Skill counterpart of the item record overload.
            foreach (int skillIndex in skillIndexList)
            {
                skillRecordXMLDataList.Add(ContentsFactoryManager.NewSkillRecordXMLData(skillIndex));
            }
        }

        /// <summary>
        /// Buff keys are buff types as numeric strings and are narrowed to sbyte, and BuffValue is
        /// narrowed to short; values outside those ranges make Convert throw OverflowException.
        /// </summary>
        public static void Serialize(GuildBuffDataMap guildBuffDataMap, ref GuildBuffXMLDataList guildBuffXMLDataList) {
            foreach(KeyValuePair<string, GuildBuffData> pair in guildBuffDataMap.DataMap) {
                guildBuffXMLDataList.Add(ContentsFactoryManager.NewGuildBuffXMLData(Convert.ToSByte(pair.Key), Convert.ToInt16(pair.Value.BuffValue), pair.Value.StartDateTime));
            }
        }

        /// <summary>
        /// Keys each buff by its type cast to int and turned into a string, so type 2 becomes "2",
        /// the form Serialize parses. Add is called without a duplicate check.
        /// </summary>
        public static void Deserialize(GuildBuffXMLDataList guildBuffXMLDataList, ref GuildBuffDataMap guildBuffDataMap) {
            foreach (GuildBuffXMLData data in guildBuffXMLDataList) {
                guildBuffDataMap.DataMap.Add(Convert.ToString((int)data.BuffType), ContentsFactoryManager.NewGuildBuffData(data.BuffValue, data.StartDateTime));
            }
        }

        /// <summary>
        /// Wraps each guild serial in a row.
        /// </summary>
        public static void Serialize(List<long> guildSNList, ref GuildSNXMLDataList guildSNXMLDataList) {
            foreach (long guildSN in guildSNList) {
                guildSNXMLDataList.Add(new GuildSNXMLData() {
                    GuildSN = guildSN
                });
            }
        }

        /// <summary>
        /// Wraps each provide serial in its own row, in list order.
        /// </summary>
        public static void Serialize(List<int> provideSNList, ref ProvideSNListXMLData provideSNListXML) {
            foreach(int provideSN in provideSNList) {
                ProvideSNXMLData data = new ProvideSNXMLData();
                data.SN = provideSN;
                provideSNListXML.Add(data);
            }
        }


        /// <summary>
        /// Copies the tutorial index, skill index and skill storage slot id for each entry;
        /// SkillIndex is stored in the TutorialSkillIndex column.
        /// </summary>
        public static void Serialize(List<TutorialUpdateData> updateDataList, ref TutorialXMLDataList updateDataListXML) {
            foreach(TutorialUpdateData data in updateDataList) {
                TutorialXMLData updateData = new TutorialXMLData();
                updateData.TutorialIndex = data.TutorialIndex;
                updateData.TutorialSkillIndex = data.SkillIndex;
                updateData.SkillStorageSlotId = data.SkillStorageSlotId;

                updateDataListXML.Add(updateData);
            }
        }
    }
}
