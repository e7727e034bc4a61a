/*
 * Caches the player's guild state on DataManager and rebuilds it from server packet maps: members,
 * join requests, the browsable guild list, history, joiners, visited-guild members, skills and
 * buffs. Each Make method taking a map or list clears its cache first and refills it. The Select
 * variants append, replace with one entry or patch a single key. MakeGuildMemberData finds the
 * player's own entry by account SN and keeps it in _MyGuildMemberData as the same object held in
 * the member list. SetGuildMemberGrade and SetGuildAttendance then update both, GuildDataClear
 * resets the state, and the comparers order the lists for List.Sort.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Packet;
using Packet.Data;
using Packet.DataType;

namespace DORTATIA
{
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>	//Guild
	{
		public cAccountGuildInfoData ACCOUNT_GUILD_INFO_DATA
		{
			get { return _AccountGuildInfoData;}
			private set {}
		}

		public cGuildInfoData MY_GUILD_INFO_DATA
		{
			get { return _MyGuildInfoData;}
			private set {}
		}

		public cGuildMemberData MY_GUILD_MEMBER_DATA
		{
			get { return _MyGuildMemberData;}
			private set {}
		}

		public Dictionary<string, GuildSkillData> DIC_GUILD_SKILL_DATA
		{
			get { return _dicGuildSkillData;}
			private set {}
		}

		/// <summary>
		/// Returns whichever dictionary is current; MakeGuildBuffData swaps in the packet's map, so
		/// a reference taken before that call does not follow later changes.
		/// </summary>
		public Dictionary<string, GuildBuffData> DIC_GUILD_BUFF_DATA
		{
			get { return _dicGuildBuffData;}
			private set {}
		}

		public List<cGuildMemberData> LIST_GUILD_MEMBER_DATA
		{
			get { return _listGuildMemberData;}
			private set {}
		}

		public List<cGuildRequestData> LIST_GUILD_REQUEST_DATA
		{
			get { return _listGuildRequestData;}
			private set {}
		}

		public List<cGuildListData> LIST_GUILD_LIST_DATA
		{
			get { return _listGuildListData;}
			private set {}
		}

		/// <summary>
		/// Kept newest first by REG_TIME; MakeGuildHistoryDataSelect caps it at 100 entries.
		/// </summary>
		public List<cGuildHistoryData> LIST_GUILD_HISTORY_DATA
		{
			get { return _listGuildHistoryData;}
			private set {}
		}

		public List<cGuildJoinData> LIST_GUILD_JOIN_DATA
		{
			get { return _listGuildJoinData;}
			private set {}
		}

		public List<cGuildMemberData> LIST_GUILD_VISIT_MEMBER_DATA
		{
			get { return _listGuildVisitMemberData; }
			private set {}
		}

		public cGuildRaceData GUILD_RACE_INFO
		{
			get { return _guildRaceData; }
			private set {}
		}

		public GuildMatchUpData GUILD_MATCHUP_DATA
		{
			get { return guildMatchData; }
			set { guildMatchData = value;}
		}

		public GuildMatchUpConfigData GuildMatchUpConfigData
		{
			get { return _guildMatchUpConfigData; }
			set { _guildMatchUpConfigData = value; }
		}

		public int LimitGuildJoinCount
		{
			get { return _limitGuildJoinCount; }
			set { _limitGuildJoinCount = value; }
		}

		public bool IsShowStageGuildBuff
		{
			get { return _isShowStageGuildBuff; }
			set { _isShowStageGuildBuff = value; }
		}

		public bool IsJoiningGuild
		{
			get { return _isJoiningGuild; }
			set { _isJoiningGuild = value; }
		}

		public bool IsGuildMatchHistoryVisit
		{
			get { return _isGuildMatchHistoryVisit; }
			set { _isGuildMatchHistoryVisit = value; }
		}

		public void GuildDataClear(bool isChatState = false)
		{
			// Resets the guild point display to 0 and empties every list and dictionary here, but
			// leaves _MyGuildMemberData, the race data, match-up data, match-up config and skill
			// minimum table as they are.
			IsGuildChatLogin = false;
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGuildPoint(0);

			// A chat-state clear keeps the guild match-up deck; any other call resets it.
			if(!isChatState)
				_AccountGuildInfoData.ApplyGuildMatchUpDeckInit(0);
			
			_AccountGuildInfoData.Apply_GuildSN(0);
			_AccountGuildInfoData.Apply_GuildName(string.Empty);
			_AccountGuildInfoData.Apply_GuildAttendanceReward(DateTime.MinValue);
			_listGuildMemberData.Clear();
			_listGuildRequestData.Clear();
			_listGuildListData.Clear();
			_listGuildHistoryData.Clear();
			_listGuildJoinData.Clear();
			_listGuildVisitMemberData.Clear();
			_dicGuildSkillData.Clear();
			_dicGuildBuffData.Clear();
			SetNewMark_Guild(eNewMark_Guild.AttendanceReward, false);
			SetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward, false);
			SetNewMark_Guild(eNewMark_Guild.GuildMatchSeasonReward, false);
			SetNewMark_Guild(eNewMark_Guild.GuildRaceReward, false);
			SetNewMark_PvP(ePvPMain.GuildMatchUp, false);
			SetNewMark_PvP(ePvPMain.Siege, false);
		}

		public void SetGuildMemberGrade(cGuildMemberData TargetGuildMemberData_)
		{
			for(int i = 0; i < _listGuildMemberData.Count; ++ i)
			{
				// Master handover in one pass: the player's own row and cached record drop to
				// Normal, and the row whose ACCOUNT_SN matches the target rises to Master.
				if(_listGuildMemberData[i].ACCOUNT_SN == _MyGuildMemberData.ACCOUNT_SN)
				{
					_MyGuildMemberData.Apply_Grade(eGuildGrade.Normal);
					_listGuildMemberData[i].Apply_Grade(eGuildGrade.Normal);
				}	

				if(_listGuildMemberData[i].ACCOUNT_SN == TargetGuildMemberData_.ACCOUNT_SN)
				{
					_listGuildMemberData[i].Apply_Grade(eGuildGrade.Master);
				}			
			}

			// Remove drops the first entry equal to the passed object, which is then reinserted at
			// index 0 so the new master heads the list.
			_listGuildMemberData.Remove(TargetGuildMemberData_);
			_listGuildMemberData.Insert(0, TargetGuildMemberData_);
		}

		public int SetGuildAttendance(PKTGuildAttendanceResult pkt_)
		{
			// Returns the index of the player's own row; 0 is also returned when no row matches.
			// Both the cached record and that row are marked attended.
			int selectIndex = 0;
			for(int i = 0; i < _listGuildMemberData.Count; ++ i)
			{
				if(_listGuildMemberData[i].ACCOUNT_SN == _MyGuildMemberData.ACCOUNT_SN)
				{
					selectIndex = i;
					_MyGuildMemberData.Apply_Attendance(true);
					_listGuildMemberData[i].Apply_Attendance(true);
					break;
				}			
			}

			// The attendance time is stored whether or not a row was found.
			_AccountGuildInfoData.Apply_GuildAttendance(pkt_.GuildAttendanceDateTime);

			return selectIndex;
		}
			
		public void MaxGuildSkillData(GuildSkillSlotData GuildSkillSlotData_)
		{
		}

		public void SetGuildSkillMinData(eGuildSkill type_, int index_)
		{
			// First value wins: a later call for a type already present is ignored, and
			// GetGuildSkillMinData returns -1 for a type never set.
			if(_dicGuildSkillMinData.ContainsKey(type_) == false)
			{
				_dicGuildSkillMinData.Add(type_, index_);
			}
		}

		public int GetGuildSkillMinData(eGuildSkill type_)
		{
			if(_dicGuildSkillMinData.ContainsKey(type_) == false)
			{
				return -1;
			}

			return _dicGuildSkillMinData[type_];
		}

		public void MakeGuildSkillData(GuildSkillSlotData GuildSkillSlotData_)
		{
			if(GuildSkillSlotData_ == null)
			{
				return;
			}
			// Builds one GuildSkillData per level, keyed "1" to "10". Each holds a slot per
			// eGuildSkill value, keyed by that value's number as a string, with the table's skill
			// index for that type and level.
			_dicGuildSkillData.Clear();
			for(int i = 1; i <= 10; ++i)
			{
				GuildSkillData data = new GuildSkillData();
				for(int j = 0; j < (int)eGuildSkill.Max; ++ j)
				{
					GuildSkill skill = new GuildSkill();
					skill.Enabled = false;
					skill.GuildSkillLevel = i;
					skill.GuildSkillIndex = MonoSingleton<TableManager, DontDestroyable>.inst.GUILD_INFO_SKILL.GetGuildSkillIndex((eGuildSkill)j, i);
					string index = j.ToString();
					if(data.GuildSkillSlotData.Slot.ContainsKey(index) == false)
					{
						data.SkillLevel = i;
						data.GuildSkillSlotData.Slot.Add(index, skill);
					}

					// A slot is enabled when the guild's current level for that type is at least
					// this level. A guild with slot "2" at level 3 gets type 2 enabled at levels 1
					// to 3 and disabled at 4 to 10; types missing from the guild's slots stay
					// disabled at every level.
					if(GuildSkillSlotData_.Slot.ContainsKey(index) == true)
					{
						GuildSkill curSkill = GuildSkillSlotData_.Slot[index];
						if(data.GuildSkillSlotData.Slot.ContainsKey(index) == true)
						{
							GuildSkill dataSkill = data.GuildSkillSlotData.Slot[index];
							if(dataSkill.GuildSkillLevel <= curSkill.GuildSkillLevel)
							{
								dataSkill.Enabled = true;
							}
						}
					}
				}
				if(_dicGuildSkillData.ContainsKey(i.ToString()) == false)
				{
					_dicGuildSkillData.Add(i.ToString(), data);
				}
			}
		}

		public void MakeGuildSkillDataSelect(GuildInfo_SkillInfoData GuildSkillInfoData_)
		{
			if(GuildSkillInfoData_ != null)
			{
				// Finds the level entry by Type_Level and the slot by the skill type's number. If
				// the level entry is missing nothing changes; otherwise the slot is enabled with
				// the new index, and created first if absent.
				string type = ((int)GuildSkillInfoData_.SkillType).ToString();
				if(_dicGuildSkillData.ContainsKey(GuildSkillInfoData_.Type_Level.ToString()) == true)
				{
					GuildSkillData data = _dicGuildSkillData[GuildSkillInfoData_.Type_Level.ToString()];
					if(data.GuildSkillSlotData.Slot.ContainsKey(type) == true)
					{
						GuildSkill skill = data.GuildSkillSlotData.Slot[type];
						skill.Enabled = true;
						skill.GuildSkillIndex = GuildSkillInfoData_.index;
					}
					else
					{
						GuildSkill skill = new GuildSkill();
						skill.Enabled = true;
						skill.GuildSkillIndex = GuildSkillInfoData_.index;
						data.GuildSkillSlotData.Slot.Add(type, skill);
					}
				}
			}
		}

		public void SetGuildBuffStat()
		{
		}

		public void MakeGuildBuffData(GuildBuffDataMap GuildBuffDataMap_)
		{
			if(GuildBuffDataMap_ != null)
			{
				// The packet's dictionary object itself becomes the cache, so later Select and
				// Remove calls and GuildDataClear change that same object; a null map keeps the
				// old cache.
				_dicGuildBuffData = GuildBuffDataMap_.DataMap;
			}	
		}

		public void MakeGuildBuffDataSelect(eGuildBuff eGuildBuff_, int BuffValue_, DateTime dtStartTime_)
		{
			// Buff keys are the enum's number as a string, the same form RemoveGuildBuffDataSelect
			// builds with Convert.ToInt32. An existing entry is updated in place; otherwise a new
			// one is added.
			string type = ((int)eGuildBuff_).ToString();
			if(_dicGuildBuffData.ContainsKey(type))
			{
				GuildBuffData buffData = _dicGuildBuffData[type];
				buffData.BuffValue = BuffValue_;
				buffData.StartDateTime = dtStartTime_;
			}
			else
			{
				GuildBuffData buffData = new GuildBuffData();
				buffData.BuffValue = BuffValue_;
				buffData.StartDateTime = dtStartTime_;
				_dicGuildBuffData.Add(type, buffData);
			}
		}

		public void RemoveGuildBuffDataSelect(eGuildBuff eGuildBuff_)
		{
			// Removing a key that is absent does nothing.
			_dicGuildBuffData.Remove(System.Convert.ToInt32(eGuildBuff_).ToString());
		}

		public void MakeGuildMemberData(GuildMemberDataMap GuildMemberDataMap_)
		{
			if(GuildMemberDataMap_ != null)
			{
				_listGuildMemberData.Clear();
				Dictionary<string, GuildMemberData>.Enumerator itGuildMember = GuildMemberDataMap_.DataMap.GetEnumerator();
				while(itGuildMember.MoveNext())
				{
					cGuildMemberData data = new cGuildMemberData();
					data.SetUp(itGuildMember.Current.Value);
					_listGuildMemberData.Add(data);
					// Compares against _accountSN to pick the player's own entry; if none matches,
					// _MyGuildMemberData keeps its earlier value. The contribution point goes to
					// GameManager only when positive, so 0 leaves the display as it was.
					if(data.ACCOUNT_SN == _accountSN)
					{
						_MyGuildMemberData = data;

						int iGuildContributePoint = itGuildMember.Current.Value.GuildContributePoint;
						if(iGuildContributePoint > 0)
						{
							MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGuildPoint(iGuildContributePoint);
						}
					}
				}

				// CompareTo with Source first puts lower GRADE values first.
				_listGuildMemberData.Sort(SortDesc_GuildMemberGrade);
			}
		}

		public void MakeGuildMemberDataSelect(GuildMemberDataMap GuildMemberDataMap_)
		{
			if(GuildMemberDataMap_ != null)
			{
				// Appends to the existing list without clearing, sorting or updating
				// _MyGuildMemberData.
				Dictionary<string, GuildMemberData>.Enumerator itGuildMember = GuildMemberDataMap_.DataMap.GetEnumerator();
				while(itGuildMember.MoveNext())
				{
					cGuildMemberData data = new cGuildMemberData();
					data.SetUp(itGuildMember.Current.Value);
					_listGuildMemberData.Add(data);
				}
			}
		}

		public void MakeGuildRequestData(GuildRequestDataMap GuildRequestDataMap_)
		{
			if(GuildRequestDataMap_ != null)
			{
				_listGuildRequestData.Clear();
				Dictionary<string, GuildRequestData>.Enumerator itGuildRequest = GuildRequestDataMap_.DataMap.GetEnumerator();
				while(itGuildRequest.MoveNext())
				{
					cGuildRequestData data = new cGuildRequestData();
					// Map keys are guild SNs as strings and are parsed to long; long.Parse throws
					// on a key that is not a number.
					data.SetUp(long.Parse(itGuildRequest.Current.Key), itGuildRequest.Current.Value);
					_listGuildRequestData.Add(data);
				}
			}
		}

		public void MakeGuildRequestDataSelect(long GuildSN_, GuildRequestData GuildRequestData_)
		{
			if(GuildRequestData_ != null)
			{
				cGuildRequestData data = new cGuildRequestData();
				data.SetUp(GuildSN_, GuildRequestData_);
				_listGuildRequestData.Add(data);
			}
		}

		public void MakeGuildListData(GuildListDataList GuildListDataList_, Dictionary<string, GuildSkillSlotData> dicGuildSkillSlotdata_)
		{
			if(GuildListDataList_ != null && dicGuildSkillSlotdata_ != null)
			{
				_listGuildListData.Clear();
				for(int i = 0; i < GuildListDataList_.Count; ++i)
				{
					// The player's own guild is left out of the list, and a guild with no entry in
					// the skill map gets null skill data.
					if(GuildListDataList_[i].Guild_SN == _AccountGuildInfoData.GUILD_SN)
					{
						continue;
					}
					cGuildListData data = new cGuildListData();
					if(dicGuildSkillSlotdata_.ContainsKey(GuildListDataList_[i].Guild_SN.ToString()) == false)
					{
						data.SetUp(GuildListDataList_[i], null);
					}
					else
					{
						GuildSkillSlotData skillData = dicGuildSkillSlotdata_[GuildListDataList_[i].Guild_SN.ToString()];
						data.SetUp(GuildListDataList_[i], skillData);	
					}
					_listGuildListData.Add(data);
				}
			}
		}

		public void MakeGuildListDataSelect(GuildListData GuildListData_, GuildSkillSlotData GuildSkillSlotData_)
		{
			if(GuildListData_ != null && GuildSkillSlotData_ != null)
			{
				// Replaces the list with this single guild, and only when both arguments are
				// present.
				_listGuildListData.Clear();
				cGuildListData data = new cGuildListData();
				data.SetUp(GuildListData_, GuildSkillSlotData_);
				_listGuildListData.Add(data);
			}
		}

		public void MakeGuildHistoryData(GuildHistoryDataList GuildHistoryDataList_)
		{
			if(GuildHistoryDataList_ != null)
			{
				_listGuildHistoryData.Clear();
				for(int i = 0; i < GuildHistoryDataList_.DataList.Count; ++i)
				{
					GuildHistoryData data = GuildHistoryDataList_.DataList[i];
					// A System text that starts and ends with a double quote loses both, so "Hi"
					// with quotes becomes Hi; a Talk text with a quote at neither end gets wrapped
					// in quotes. Content must hold at least one character because its first and
					// last characters are read.
					if(data.GuildHistory == eGuildHistory.System)
					{
						// "[첨자색상]명성이[-] +690 올라 [000099]800[-]위가 됐어요."
						// 위, 맨 앞, 맨 뒤에 따옴표 들어가서(ex [부타명령어][ffffff]"{0}"[-][객체삭제])  이건 한 번 지워준다
						var _PrefixDecoCode = data.Content[0];
						var _PostfixDecoCode = data.Content[data.Content.Length-1];

						if( object.Equals(_PrefixDecoCode, '"') &&
							object.Equals(_PostfixDecoCode, '"') )
						{
							data.Content = data.Content.Substring(1, data.Content.Length-2);
						}
					}
					else if( data.GuildHistory == eGuildHistory.Talk )
					{
						// 얘는 따옴표가 없어서 넣어준다.
						var _PrefixDecoCode = data.Content[0];
						var _PostfixDecoCode = data.Content[data.Content.Length - 1];

						if( !object.Equals(_PrefixDecoCode, '"') &&
						    !object.Equals(_PostfixDecoCode, '"') )
						{
							data.Content = "\"" + data.Content + "\"";
						}
					}

					cGuildHistoryData historyData = new cGuildHistoryData();
					historyData.SetUp(data);
					_listGuildHistoryData.Add(historyData);
				}
				// Orders newest first by REG_TIME.
				_listGuildHistoryData.Sort(GuildHistoryRegDateTimeReverse);
			}
		}

		public void MakeGuildHistoryDataSelect(GuildHistoryData GuildHistoryData_)
		{
			if(GuildHistoryData_ != null)
			{
				// With the list newest first, a full list drops its last, oldest entry before the
				// new one goes to index 0, so 100 entries stay 100.
				if(_listGuildHistoryData.Count >= 100)
				{
					int iDeleteIndex = _listGuildHistoryData.Count - 1;
					_listGuildHistoryData.Remove(_listGuildHistoryData[iDeleteIndex]);
				}

				// Unlike MakeGuildHistoryData, this wraps Talk text without checking for existing
				// quotes, and it changes the passed packet object.
				if(GuildHistoryData_.GuildHistory == eGuildHistory.Talk)
				{
					//이렇게 하지않아도 낙양에서는 따옴표 적용하는 것으로 보임. 
					//아랍권에서는 적용이 되지 않는다고하여 추가. 
					GuildHistoryData_.Content = "\""+GuildHistoryData_.Content+"\"";
				}

				cGuildHistoryData data = new cGuildHistoryData();
				data.SetUp(GuildHistoryData_);
				_listGuildHistoryData.Insert(0, data);
			}
		}

		public void MakeGuildJoinData(GuildJoinDataMap GuildJoinDataMap_)
		{
			if(GuildJoinDataMap_ != null)
			{
				_listGuildJoinData.Clear();
				Dictionary<string, GuildJoinData>.Enumerator itGuildJoin = GuildJoinDataMap_.DataMap.GetEnumerator();
				while(itGuildJoin.MoveNext())
				{
					cGuildJoinData data = new cGuildJoinData();
					data.SetUp(itGuildJoin.Current.Value);
					_listGuildJoinData.Add(data);
				}
			}
		}

		public void MakeGuildVisitMemberData(GuildMemberDataMap GuildMemberDataMap_)
		{
			if(GuildMemberDataMap_ != null)
			{
				// Members of a visited guild go to their own list and never touch
				// _MyGuildMemberData; they are sorted by grade like the player's own guild.
				_listGuildVisitMemberData.Clear();
				Dictionary<string, GuildMemberData>.Enumerator it = GuildMemberDataMap_.DataMap.GetEnumerator();
				while(it.MoveNext())
				{
					cGuildMemberData data = new cGuildMemberData();
					data.SetUp(it.Current.Value);
					_listGuildVisitMemberData.Add(data);
				}
				_listGuildVisitMemberData.Sort(SortDesc_GuildMemberGrade);
			}
		}

		/// <summary>
		/// Member comparers for List.Sort: SortDesc_GuildMemberGrade and SortAsc_GuildMemberLevel
		/// order ascending and SortDesc_GuildMemberLevel descending. SortAsc_GuildMemberConnect
		/// puts the latest login first and SortDesc_GuildMemberConnect the earliest.
		/// </summary>
		public int SortDesc_GuildMemberGrade(cGuildMemberData Source_, cGuildMemberData Target_)	
		{ 
			return Source_.GRADE.CompareTo(Target_.GRADE); 
		}

		public int SortAsc_GuildMemberLevel(cGuildMemberData Source_, cGuildMemberData Target_)	
		{ 
			return Source_.LEVEL.CompareTo(Target_.LEVEL); 
		}

		public int SortDesc_GuildMemberLevel(cGuildMemberData Source_, cGuildMemberData Target_)	
		{ 
			return Target_.LEVEL.CompareTo(Source_.LEVEL); 
		}

		public int SortAsc_GuildMemberConnect(cGuildMemberData Source_, cGuildMemberData Target_)
		{ 
			return Target_.LAST_LOGIN_DATE_TIME.CompareTo(Source_.LAST_LOGIN_DATE_TIME); 
		}

		public int SortDesc_GuildMemberConnect(cGuildMemberData Source_, cGuildMemberData Target_)
		{ 
			return Source_.LAST_LOGIN_DATE_TIME.CompareTo(Target_.LAST_LOGIN_DATE_TIME); 
		}

		/// <summary>
		/// Joiner nickname order: ascending here, descending in the Reverse variant.
		/// </summary>
		public int GuildJoinNameSort(cGuildJoinData Source_, cGuildJoinData Target_)			
		{
			return Source_.NICKNAME.CompareTo(Target_.NICKNAME);
		}

		public int GuildJoinNameReverse(cGuildJoinData Source_, cGuildJoinData Target_)
		{
			return Target_.NICKNAME.CompareTo(Source_.NICKNAME);
		}

		public int GuildHistoryRegDateTimeReverse(cGuildHistoryData Source_, cGuildHistoryData Target_)
		{
			return Target_.REG_TIME.CompareTo(Source_.REG_TIME);
		}
	}
}
