/*
 * Keeps the client's friend state on the shared DataManager: game and platform friend lists,
 * pending accept requests, recommendations, invite counts and the helper chosen for a dungeon run.
 * InitFriendInfo takes a server FriendInfo and rebuilds each list through the private Set helpers.
 * It then folds the per-category new marks into the lobby's friend mark, so that last step must
 * come after the lists are rebuilt. FriendUpdate, called repeatedly, reopens the
 * IsFriendInfoPacket flag a set number of whole-second ticks after ClearFriendInfoPacketData
 * closes it. The comparison methods order cFriendData lists for List.Sort.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using VELDANIA;
using Packet;
using Packet.Data;
using Packet.DataType;

namespace DORTATIA
{
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>	//Friend
	{
		/// <summary>
		/// True after InitFriendData, and again once FriendUpdate has counted enough second ticks;
		/// false from ClearFriendInfoPacketData until then.
		/// </summary>
		public bool IsFriendInfoPacket 
		{
			get { return _isFriendInfoPacket;}
			private set {}
		}

		public int PLATFORM_INVITE_COUNT
		{
			get { return _PlatformInviteCount;}
			set { _PlatformInviteCount = value;}
		}

		public int REWARD_INVITE_COUNT
		{
			get { return _RewardInviteCount;}
			set { _RewardInviteCount = value;}
		}

		/// <summary>
		/// Starts at -1 from InitFriendData; GetFriendData treats any negative index as no friend
		/// and returns null.
		/// </summary>
		public int FriendHelpIndex
		{
			get { return _friendHelpIndex;}
			set { _friendHelpIndex = value;}
		}

		/// <summary>
		/// Returns the live list object; SetGameFriend clears and refills this same instance, so
		/// callers holding it see each rebuild.
		/// </summary>
		public List<cFriendData> ListGameFriend
		{
			get { return _listGameFriend;}
			private set {}
		}

		public List<cFriendData> ListPlatformFriend
		{
			get { return _listPlatformFriend;}
			private set {}
		}

		public List<cFriendSummaryData> ListAcceptStandby
		{
			get { return _listAcceptStandby;}
			private set {}
		}

		public List<cFriendSummaryData> ListRecommend
		{
			get { return _listRecommend;}
			private set {}
		}

		public cFriendHelp FRIEND_HELP_DATA
		{
			get { return _friendHelpData; }
			private set {}
		}
			
		/// <summary>
		/// Closes the flag and zeroes both counters so FriendUpdate counts from scratch; with the
		/// stored second at 0, the next FriendUpdate call counts a tick at once.
		/// </summary>
		public void ClearFriendInfoPacketData()
		{
			_isFriendInfoPacket = false;
			_friendInfoPacketTime = 0.0f;
			_friendInfoPacketNextTime = 0.0f;
		}

		public void FriendUpdate()
		{
			if(_isFriendInfoPacket == false)
			{
				// Truncates to whole seconds and counts a tick only when the second differs from
				// the one stored on the previous call, so calls at 10.2, 10.7 and 11.1 seconds add
				// two ticks. Gaps are not filled: a call at 15 after one at 11 adds one tick, not
				// four.
				int currentTime = (int)Time.realtimeSinceStartup;
				if (currentTime != _friendInfoPacketNextTime)
				{
					_friendInfoPacketTime++;
					if (_friendInfoPacketTime >= CHECK_FRIEND_INFO_PACKET)
					{
						_isFriendInfoPacket = true;
					}
				}
				_friendInfoPacketNextTime = currentTime;
			}
		}

		public cFriendData GetFriendData(int friendIdx_)
		{
			// Any index outside 0 to Count-1 of ListGameFriend, including the -1 default, yields
			// null.
			if (friendIdx_ > -1)
			{
				int friendMax = MonoSingleton<DataManager, DontDestroyable>.inst.ListGameFriend.Count;
				if (friendIdx_ < friendMax)
				{
					return MonoSingleton<DataManager, DontDestroyable>.inst.ListGameFriend[friendIdx_];
				}
			}
			return null;
		}

		// 친구 지원 데이터 초기화
		public void SetFriendHelpData(cFriendData friendData_, PKTAdventureStartResult pkt_) { _friendHelpData.SetUp(friendData_, pkt_); }
		public void SetFriendHelpData(cFriendData friendData_, PKTStoryDungeonStartResult pkt_) { _friendHelpData.SetUp(friendData_, pkt_); }

		// 친구 지원 시간 변경 선택적 업데이트
		public void SetFriendHelpTime(DateTime dtTime_)
		{
			if(_friendHelpData == null)
			{
				return;
			}
			_friendHelpData.SetUseDateTime(dtTime_);
		}

		public void InitFriendInfo(FriendInfo friendInfo_)
		{
			if(friendInfo_ == null)
			{
				return;
			}

			// Each setter leaves its list as it was when its part of the packet is null.
			// SetFriendNewMark reads the per-category marks that SetGameFriend and
			// SetAcceptStanedBy set, so it must run after them.
			SetGameFriend(friendInfo_.GameFriend);
			SetPlatformFriend(friendInfo_.PlatformFriend);
			SetAcceptStanedBy(friendInfo_.AcceptStandbyList);
			SetFriendNewMark();
			_PlatformInviteCount = friendInfo_.PlatformInviteCount;
			_RewardInviteCount = friendInfo_.RewardInviteCount;
		}

		public void InitRecommend(List<FriendSummaryData> RecommendList_)
		{
			if(RecommendList_ == null)
			{
				return;
			}
			// Replaces the whole list and skips the player's own AccountSN, so a server list of 5
			// that includes the player yields 4 entries.
			_listRecommend.Clear();
			for(int i = 0; i < RecommendList_.Count; ++i)
			{
				if(RecommendList_[i].AccountSN == AccountSN)
				{
					continue;
				}

				cFriendSummaryData data = new cFriendSummaryData();
				data.SetUp(RecommendList_[i]);
				_listRecommend.Add(data);
			}
		}

		public void InitRecommendSelect(FriendSummaryData friendSummaryData_)
		{
			if(friendSummaryData_ == null)
			{
				return;
			}
			// Replaces rather than appends, leaving exactly one recommendation.
			_listRecommend.Clear();
			cFriendSummaryData data = new cFriendSummaryData();
			data.SetUp(friendSummaryData_);
			_listRecommend.Add(data);
		}

		/// <summary>
		/// Comparers for List.Sort: the Sort variants order ascending by nickname, level or last
		/// login time, and the Reverse variants swap the arguments to order descending;
		/// FriendUseTimeSort orders by UseDateTime ascending.
		/// </summary>
		public int FriendNameSort(cFriendData Source_, cFriendData Target_)			
		{
			return Source_.FRIEND_SUMMARY_DATA.NickName.CompareTo(Target_.FRIEND_SUMMARY_DATA.NickName);
		}

		public int FriendNameReverse(cFriendData Source_, cFriendData Target_)	
		{
			return Target_.FRIEND_SUMMARY_DATA.NickName.CompareTo(Source_.FRIEND_SUMMARY_DATA.NickName);
		}

		public int FriendLevelSort(cFriendData Source_, cFriendData Target_)		
		{
			return Source_.FRIEND_SUMMARY_DATA.Level.CompareTo(Target_.FRIEND_SUMMARY_DATA.Level);
		}

		public int FriendLevelReverse(cFriendData Source_, cFriendData Target_)	
		{
			return Target_.FRIEND_SUMMARY_DATA.Level.CompareTo(Source_.FRIEND_SUMMARY_DATA.Level);
		}

		public int FriendConnectSort(cFriendData Source_, cFriendData Target_)		
		{
			return Source_.FRIEND_SUMMARY_DATA.LoginDateTime.CompareTo(Target_.FRIEND_SUMMARY_DATA.LoginDateTime);
		}

		public int FriendConnectReverse(cFriendData Source_, cFriendData Target_)	
		{
			return Target_.FRIEND_SUMMARY_DATA.LoginDateTime.CompareTo(Source_.FRIEND_SUMMARY_DATA.LoginDateTime);
		}

		public int FriendUseTimeSort(cFriendData Source_, cFriendData Target_)		
		{
			return Source_.UseDateTime.CompareTo(Target_.UseDateTime); 
		}

		void InitFriendData()
		{
			// The flag starts open here, whereas ClearFriendInfoPacketData closes it.
			_isFriendInfoPacket = true;
			_friendInfoPacketTime = 0.0f;
			_friendInfoPacketNextTime = 0.0f;
			_friendHelpIndex = -1;
		}

		void SetGameFriend(FriendDataSortedDictionary GameFriend_)
		{
			if(GameFriend_ == null)
			{
				return;
			}

			_listGameFriend.Clear();
			// The list follows the SortedDictionary's key order, not the order the server sent.
			SortedDictionary<string, FriendData>.Enumerator itGameFriend = GameFriend_.FriendDataMap.GetEnumerator();
			while(itGameFriend.MoveNext())
			{
				cFriendSummaryData sumData = new cFriendSummaryData();
				sumData.SetUp(itGameFriend.Current.Value.FriendSummaryData);
				cFriendData data = new cFriendData();
				data.SetUp(sumData, itGameFriend.Current.Value);
				_listGameFriend.Add(data);

				// Marks the game-friend category new when any friend's PointSendDateTime is not
				// today; the loop only ever sets this mark, and it is cleared below only when the
				// list ends up empty. Each friend is also handed to AddChatFriendRequest with
				// account and nickname on every rebuild.
				if(!DateUtility.IsSameDay(data.PointSendDateTime, DateTime.Now))
				{
					SetNewMark_Friend(eNewMark_Friend.Game, true);
				}

				AddChatFriendRequest(data.FRIEND_SUMMARY_DATA.AccountSN, data.FRIEND_SUMMARY_DATA.NickName);
			}

			if(_listGameFriend.Count == 0)
			{
				SetNewMark_Friend(eNewMark_Friend.Game, false);
			}
		}

		void SetPlatformFriend(FriendDataSortedDictionary PlatformFriend_)
		{
			if(PlatformFriend_ == null)
			{
				return;
			}

			_listPlatformFriend.Clear();
			SortedDictionary<string, FriendData>.Enumerator itPlatFriend = PlatformFriend_.FriendDataMap.GetEnumerator();
			while(itPlatFriend.MoveNext())
			{
				cFriendSummaryData sumData = new cFriendSummaryData();
				sumData.SetUp(itPlatFriend.Current.Value.FriendSummaryData);
				cFriendData data = new cFriendData();
				data.SetUp(sumData, itPlatFriend.Current.Value);
				_listPlatformFriend.Add(data);
			}
		}

		void SetAcceptStanedBy(List<FriendSummaryData> AcceptStandbyList_)
		{
			if(AcceptStandbyList_ == null)
			{
				return;
			}

			_listAcceptStandby.Clear();
			for(int i = 0; i < AcceptStandbyList_.Count; ++i)
			{
				cFriendSummaryData data = new cFriendSummaryData();
				data.SetUp(AcceptStandbyList_[i]);
				_listAcceptStandby.Add(data);
			}

			// The accept category's mark mirrors whether any request is pending.
			if(_listAcceptStandby.Count == 0)
			{
				SetNewMark_Friend(eNewMark_Friend.Accept, false);
			}
			else
			{
				SetNewMark_Friend(eNewMark_Friend.Accept, true);
			}
		}

		void SetFriendNewMark()
		{
			// Sets the lobby friend mark true and stops as soon as any category below
			// eNewMark_Friend.Max is marked; it ends false only when every category is unmarked.
			for(int i = 0; i < (int)eNewMark_Friend.Max; ++ i)
			{
				if(GetNewMark_Friend((eNewMark_Friend)i) == false)
				{
					SetNewMark_Lobby(eNewMark_Lobby.Friend, false);
				}
				else
				{
					SetNewMark_Lobby(eNewMark_Lobby.Friend, true);
					break;
				}
			}
		}
	}
}
