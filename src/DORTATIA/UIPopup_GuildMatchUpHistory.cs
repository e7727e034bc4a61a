/*
 * Shows a guild match-up history list split by day (yesterday or today) and by strategy (attack or
 * defence), with a cached, paged row set for each of the combinations. Init takes a result packet
 * as its first argument, checks it and the UI references, rebuilds the caches, sets the toggles,
 * fills the guild header and binds the rows to a reuse scroll. Switching a toggle either sends a
 * new request or redraws rows already cached, and MainUpdate asks for the next page when the
 * scroll reaches its end. Every reply comes back through RecvPkt_GuildMatchUpHistory, which hands
 * successful ones to Refresh to merge and redraw.
 */
using Packet;
using Data = Packet.Data;
using DataType = Packet.DataType;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_GuildMatchUpHistory : UIControl
	{
		// Shortcuts to the managers, as this popup names them.
		UIManager mUIMgr { get { return UIManager.inst; } }
		DataManager mData { get { return DataManager.inst; } }
		AssetManager mAssetMgr { get { return AssetManager.inst; } }

		/// <summary>
		/// References found in Awake; CheckException refuses to fill the popup if any of them is
		/// null.
		/// </summary>
		private struct sUIView
		{
			public Toggle[]				arrTglMatchUpHistory;
			public Toggle[]				arrTglStrategy;
			public Image				imgMyGuildEmblem;
			public Text					txtMyGuildName;
			public Image				imgOpponentEmblem;
			public Text					txtOpponentName;
			public Image				imgArrow;
			public VerticalReuseScroll	reuseScroll;
		}

		/// <summary>
		/// Holds yesterday's opponent emblem and name, so a toggle back to yesterday can redraw the
		/// opponent header from cache without the packet that carried them.
		/// </summary>
		private class cPrevOpponentGuildInfo
		{
			public int emblem;
			public string name;

			public cPrevOpponentGuildInfo()
			{

			}

			public void Clear()
			{
				// An emblem of 0 makes UpdatePrevOpponentGuildInfo hide the opponent header when
				// this cache is redrawn.
				emblem = 0;
				name = string.Empty;
			}

			public void SetUp(int emblem_, string name_)
			{
				emblem = emblem_;
				name = name_;
			}
		}

		/// <summary>
		/// Paging state for one day and strategy: findStartIdx is the number of rows loaded and
		/// goes out as the next request's start, maxCount echoes the server's total, addCount and
		/// isAddScroll choose between appending to and rebuilding the scroll, and isLastPage stops
		/// MainUpdate from asking for more.
		/// </summary>
		private class cMatchHistoryInfo
		{
			public int findStartIdx;		// 시작점.
			public int maxCount;			// 최대 개수.
			public int addCount;
			public bool isAddScroll;
			public bool isLastPage;
			public List<cMatchHistoryData> listMatchHistoryData;

			public cMatchHistoryInfo()
			{
				// Clear leaves the row list alone, so the list is created here once and emptied
				// separately in UpdateMatchHistoryData.
				Clear();
				listMatchHistoryData = new List<cMatchHistoryData>();
			}

			public void Clear()
			{
				findStartIdx = 0;
				maxCount = 0;
				addCount = 0;
				isAddScroll = false;
				isLastPage = false;
			}

			/// <summary>
			/// Keeps the start index, total and rows, so cached rows can be shown again:
			/// isAddScroll false makes UpdateMatchHistoryList rebuild the scroll, and isLastPage
			/// false lets paging resume.
			/// </summary>
			public void ClearPageLoading()
			{
				addCount = 0;
				isAddScroll = false;
				isLastPage = false;
			}
		}

		private sUIView _uiView;
		private cPrevOpponentGuildInfo _prevOpponentGuildInfo = new cPrevOpponentGuildInfo();

		/// <summary>
		/// Dictionary: [MatchHistoryType], [Strategy], [MatchHistoryData].
		/// </summary>
		private Dictionary<eMatchHistory, Dictionary<eStrategy, cMatchHistoryInfo>> _dicMatchHistoryData = new Dictionary<eMatchHistory, Dictionary<eStrategy, cMatchHistoryInfo>>();

		private eMatchHistory _curMatchHistoryType;
		private eStrategy _curStrategyType;

		/// <summary>
		/// Indexed by strategy; true once yesterday's data for that strategy has been received,
		/// which lets the toggles reuse the cache instead of sending a request.
		/// </summary>
		private bool[] _arrIsYesterdayPacket = new bool[2];
		/// <summary>
		/// False while UpdateToggle sets toggles from code, so the toggle callbacks ignore those
		/// changes; MainUpdate also waits on it before paging.
		/// </summary>
		private bool _isCheckToggle;

		/// <summary>
		/// Indexed by eStrategy and placed in the y component of the arrow's rotation quaternion.
		/// </summary>
		private static readonly float[] STRATEGY_ARROWN_ROTATION_VALUE = new float[(int)eStrategy.Max]
		{
			180.0f,		// Attack
			0.0f,		// Defence
		};

		/// <summary>
		/// Each toggle delegate fixes its own enum value, so one handler per toggle group serves
		/// both of its toggles; the arrays are indexed by the enum values.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			// Match History.
			_uiView.arrTglMatchUpHistory = new Toggle[(int)eMatchHistory.Max];
			_uiView.arrTglMatchUpHistory[(int)eMatchHistory.Yesterday]	= Find<Toggle>("Panel_Popup/ToggleGroup_Day/Toggle_Yesterday");
			_uiView.arrTglMatchUpHistory[(int)eMatchHistory.Today]		= Find<Toggle>("Panel_Popup/ToggleGroup_Day/Toggle_Today");

			_uiView.arrTglMatchUpHistory[(int)eMatchHistory.Yesterday].AddEvent(delegate (bool isCheck_)
			{
				this.OnValueChanged_TglMatchHistory(isCheck_, eMatchHistory.Yesterday);
			});

			_uiView.arrTglMatchUpHistory[(int)eMatchHistory.Today].AddEvent(delegate (bool isCheck_)
			{
				this.OnValueChanged_TglMatchHistory(isCheck_, eMatchHistory.Today);
			});

			// Stategy.
			_uiView.arrTglStrategy = new Toggle[(int)eStrategy.Max];
			_uiView.arrTglStrategy[(int)eStrategy.Attack]	= Find<Toggle>("Panel_Popup/ToggleGroup_Position/Toggle_Attack");
			_uiView.arrTglStrategy[(int)eStrategy.Defence]	= Find<Toggle>("Panel_Popup/ToggleGroup_Position/Toggle_Defense");

			_uiView.arrTglStrategy[(int)eStrategy.Attack].AddEvent(delegate (bool isCheck_)
			{
				this.OnValueChanged_TglStrategy(isCheck_, eStrategy.Attack);
			});

			_uiView.arrTglStrategy[(int)eStrategy.Defence].AddEvent(delegate (bool isCheck_)
			{
				this.OnValueChanged_TglStrategy(isCheck_, eStrategy.Defence);
			});

			// Guild Info.
			_uiView.imgMyGuildEmblem	= Find<Image>("Panel_Popup/Group_Position/Image_GuildIcon");
			_uiView.txtMyGuildName		= Find<Text>("Panel_Popup/Group_Position/Text_GuildName");
			_uiView.imgOpponentEmblem	= Find<Image>("Panel_Popup/Group_Position/Image_GuildIcon_Enemy");
			_uiView.txtOpponentName		= Find<Text>("Panel_Popup/Group_Position/Text_GuildName_Enemy");

			// Body.
			_uiView.imgArrow	= Find<Image>("Panel_Popup/Group_List/Image_Cross");
			_uiView.reuseScroll	= Find<VerticalReuseScroll>("Panel_Popup/Group_List/Mask");

			// Else.
			Find<Button>("Panel_Popup/Button_Close").AddEvent(OnClick_BtnClose);
		}

		/// <summary>
		/// The row prefab loaded here is the one UpdateMatchHistoryList later takes with GetEntry.
		/// </summary>
		public override IEnumerator Load(params object[] args_)
		{
			yield return StartCoroutine(mAssetMgr.LoadEntryAsync<UIEntry_GuildMatchUpHistory>());
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// With no arguments, or with a packet that fails CheckException, nothing is built and
			// the popup stays unfilled.
			if (false == args_.IsNullOrEmpty())
			{
				PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo = args_[0] as PKTGuildMatchUpHistoryResult;

				// 체크.
				if (true == CheckException(pktGuildMatchUpHistoryInfo))
				{
					// InitData must come first, as the later steps index the dictionary it builds;
					// UpdateToggle then sets the current day that the yesterday flag, header and
					// data steps read.
					InitData();
					InitView();

					// Update UI.
					UpdateToggle(pktGuildMatchUpHistoryInfo);
					UpdateYesterdayPacket();
					UpdateGuildInfo(pktGuildMatchUpHistoryInfo);
					UpdateMatchHistoryData(pktGuildMatchUpHistoryInfo);
					// Attack matches the strategy InitData just set; the list is drawn from the
					// current day and strategy fields.
					UpdateMatchHistoryList(_curMatchHistoryType, eStrategy.Attack);
				}
			}
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
		}

		public override void Hide()
		{
			// Resets the scroll bar so the next opening starts at the top.
			_uiView.reuseScroll.ClearScrollBarValue();

			base.Hide();
		}

		public override void MainUpdate()
		{
			base.MainUpdate();

			// Paging trigger: a request goes out each frame these all hold, and a failing reply
			// stops it by setting isLastPage in RecvPkt_GuildMatchUpHistory.
			if (	false == NetworkManager.inst.IsSendingPacket
				&&	true == _isCheckToggle
				&&	true == _dicMatchHistoryData.ContainsKey(_curMatchHistoryType)
				&&	true == _dicMatchHistoryData[_curMatchHistoryType].ContainsKey(_curStrategyType)
				&&	false == _dicMatchHistoryData[_curMatchHistoryType][_curStrategyType].isLastPage
				&&	true == _uiView.reuseScroll.GetScrollEnd()
			)
			{
				SendPkt_GuildMatchUpHistory();
			}
		}

		/// <summary>
		/// Rejects a bad packet and any UI reference Awake could not find.
		/// </summary>
		private bool CheckException(PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo_)
		{
			if (false == CheckServerDataException(pktGuildMatchUpHistoryInfo_))
				return false;
			if (null == _uiView.arrTglMatchUpHistory || null == _uiView.arrTglStrategy)
				return false;
			if (	null == _uiView.imgMyGuildEmblem || null == _uiView.txtMyGuildName
				||	null == _uiView.imgOpponentEmblem || null == _uiView.txtOpponentName
				||	null == _uiView.imgArrow
				||	null == _uiView.reuseScroll
			)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Used on Init and on every reply; the packet and its three lists must all be present
		/// before any row is built.
		/// </summary>
		private bool CheckServerDataException(PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo_)
		{
			if (	null == pktGuildMatchUpHistoryInfo_
				||	null == pktGuildMatchUpHistoryInfo_.AtteckerList
				||	null == pktGuildMatchUpHistoryInfo_.DefenderList
				||	null == pktGuildMatchUpHistoryInfo_.GuildMatchUpHistoryMessageList
			)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rebuilds both dictionary levels from scratch, one empty paging cache per day and
		/// strategy, and forgets the yesterday flags and previous opponent.
		/// </summary>
		private void InitData()
		{
			_prevOpponentGuildInfo.Clear();
			_dicMatchHistoryData.Clear();

			// Global.
			_dicMatchHistoryData.Add(eMatchHistory.Yesterday, new Dictionary<eStrategy, cMatchHistoryInfo>());
			_dicMatchHistoryData.Add(eMatchHistory.Today, new Dictionary<eStrategy, cMatchHistoryInfo>());

			// Each.
			for (int i = 0; i < (int)eMatchHistory.Max; ++i)
			{
				for (int j = 0; j < (int)eStrategy.Max; ++j)
				{
					_dicMatchHistoryData[(eMatchHistory)i].Add((eStrategy)j, new cMatchHistoryInfo());
				}
			}

			// Clear packet.
			for (int i = 0; i < _arrIsYesterdayPacket.Length; ++i)
			{
				_arrIsYesterdayPacket[i] = false;
			}

			// Matches the Attack toggle that UpdateToggle turns on.
			_curStrategyType = eStrategy.Attack;
		}

		private void InitView()
		{
			_uiView.imgArrow.transform.rotation = new Quaternion(0, STRATEGY_ARROWN_ROTATION_VALUE[(int)_curStrategyType], 0, 0);
		}

		private void UpdateToggle(PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo_)
		{
			_isCheckToggle = false;
			// Any time value other than Today is shown as yesterday.
			_curMatchHistoryType = (pktGuildMatchUpHistoryInfo_.GuildMatchUpHistoryTime == DataType.eGuildMatchUpHistoryTime.Today) ? eMatchHistory.Today : eMatchHistory.Yesterday;

			if (eMatchHistory.Yesterday == _curMatchHistoryType)
			{
				mUIMgr.UpdateToggleIsOn(ref _uiView.arrTglMatchUpHistory, (int)_curMatchHistoryType, true);
			}
			else
			{
				mUIMgr.UpdateToggleIsOn(ref _uiView.arrTglMatchUpHistory, (int)_curMatchHistoryType, false);
			}

			mUIMgr.UpdateToggleIsOn(ref _uiView.arrTglStrategy, (int)eStrategy.Attack, true);
			_isCheckToggle = true;
		}

		/// <summary>
		/// Records that yesterday's data for the current strategy is now held; it runs for every
		/// processed packet and only acts while yesterday is selected.
		/// </summary>
		private void UpdateYesterdayPacket()
		{
			if (eMatchHistory.Yesterday == _curMatchHistoryType)
			{
				_arrIsYesterdayPacket[(int)_curStrategyType] = true;
			}
		}

		/// <summary>
		/// The own guild and today's opponent come from DataManager's stored info load result, not
		/// from the history packet; without that result the header is left unchanged.
		/// </summary>
		private void UpdateGuildInfo(PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo_)
		{
			if (	null == mData.GUILD_MATCHUP_DATA
				||	null == mData.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD
			)
			{
				return;
			}

			PKTGuildMatchUpMyInfoLoadResult todayOpponentGuildInfo = mData.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD;

			UpdateMyGuildInfo(todayOpponentGuildInfo);
			UpdateOpponentGuildInfo(pktGuildMatchUpHistoryInfo_, todayOpponentGuildInfo);
		}

		private void UpdateMyGuildInfo(PKTGuildMatchUpMyInfoLoadResult pktGuildMatchUpMyInfo_)
		{
			sImageData imageData = mAssetMgr.FindImage_GuildMarkIcon(pktGuildMatchUpMyInfo_.GuildEmblem);

			// If the icon lookup lacks a material or sprite, the image keeps its previous source.
			if (null != imageData.Material && null != imageData.Sprite)
			{
				_uiView.imgMyGuildEmblem.SetSource(imageData);
			}
			_uiView.txtMyGuildName.text = pktGuildMatchUpMyInfo_.GuildName;
		}

		/// <summary>
		/// Yesterday reads the opponent from the history packet; today reads it from the stored
		/// info result and leaves the header unchanged if that is null.
		/// </summary>
		private void UpdateOpponentGuildInfo(PKTGuildMatchUpHistoryResult prevOpponentGuildInfo_, PKTGuildMatchUpMyInfoLoadResult todayOpponentGuildInfo_)
		{
			if (eMatchHistory.Yesterday == _curMatchHistoryType)
			{
				UpdatePrevOpponentGuildInfo(prevOpponentGuildInfo_.PrevOpponentEmblem, prevOpponentGuildInfo_.PrevOpponentGuildName);
			}
			else if (null != todayOpponentGuildInfo_)
			{
				UpdateTodayOpponentGuildInfo(todayOpponentGuildInfo_.OpponentEmblem, todayOpponentGuildInfo_.OpponentGuildName);
			}
		}

		private void UpdateTodayOpponentGuildInfo(int guildEmblem_, string guildName_)
		{
			// An emblem of 0 or below hides the emblem and name; for example emblem 0 hides both.
			if (0 < guildEmblem_)
			{
				sImageData imageData = mAssetMgr.FindImage_GuildMarkIcon(guildEmblem_);

				// When the icon lookup fails, the emblem keeps its previous source and visibility,
				// while the name is still set and shown.
				if (null != imageData.Material && null != imageData.Sprite)
				{
					_uiView.imgOpponentEmblem.SetSource(imageData);
					_uiView.imgOpponentEmblem.Show();
				}
				_uiView.txtOpponentName.text = guildName_;
				_uiView.txtOpponentName.Show();
			}
			else
			{
				_uiView.imgOpponentEmblem.Hide();
				_uiView.txtOpponentName.Hide();
			}
		}

		private void UpdatePrevOpponentGuildInfo(int guildEmblem_, string guildName_)
		{
			if (0 < guildEmblem_)
			{
				sImageData imageData = mAssetMgr.FindImage_GuildMarkIcon(guildEmblem_);

				if (null != imageData.Material && null != imageData.Sprite)
				{
					_uiView.imgOpponentEmblem.SetSource(imageData);
					_uiView.imgOpponentEmblem.Show();
				}
				_uiView.txtOpponentName.text = guildName_;
				_uiView.txtOpponentName.Show();

				// Caches the pair so the toggle callbacks can redraw this header later; the else
				// branch clears it, so a later redraw hides the header again.
				_prevOpponentGuildInfo.SetUp(guildEmblem_, guildName_);
			}
			else
			{
				_uiView.imgOpponentEmblem.Hide();
				_uiView.txtOpponentName.Hide();
				_prevOpponentGuildInfo.Clear();
			}
		}

		/// <summary>
		/// Merges one page into the current cache. Example: an empty cache gets a page of 20 rows
		/// with MaxCount 50, so it resets, holds 20 rows, findStartIdx 20, maxCount 50; the next
		/// page of 20 with MaxCount 50 appends, giving addCount 20, isAddScroll true and
		/// findStartIdx 40. A changed MaxCount such as 52 wipes the cache and keeps only the new
		/// page.
		/// </summary>
		private void UpdateMatchHistoryData(PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo_)
		{
			cMatchHistoryInfo matchHistoryInfo = _dicMatchHistoryData[_curMatchHistoryType][_curStrategyType];

			// 새로 갱신되어야 하는건지, 추가될 것인지 체크.
			if (0 == matchHistoryInfo.maxCount || matchHistoryInfo.maxCount != pktGuildMatchUpHistoryInfo_.MaxCount)
			{
				matchHistoryInfo.Clear();
				matchHistoryInfo.listMatchHistoryData.Clear();
			}
			// Add
			else
			{
				// 추가되는 수.
				matchHistoryInfo.addCount = pktGuildMatchUpHistoryInfo_.GuildMatchUpHistoryMessageList.Count;
				matchHistoryInfo.isAddScroll = true;
			}

			// Update Data.
			for (int i = 0; i < pktGuildMatchUpHistoryInfo_.GuildMatchUpHistoryMessageList.Count; ++i)
			{
				Data.GuildMatchUpHistoryMessage historyData = pktGuildMatchUpHistoryInfo_.GuildMatchUpHistoryMessageList[i];
				cMatchHistoryData matchHistoryData = new cMatchHistoryData();
				matchHistoryData.SetUp(historyData.StageStopType);

				// Joins each message to its summaries by account number; the first match wins, and
				// a message with no match keeps its row without that side's user data.
				for (int j = 0; j < pktGuildMatchUpHistoryInfo_.AtteckerList.Count; ++j)
				{
					Data.GuildMatchUpHistorySummaryData atteckerData = pktGuildMatchUpHistoryInfo_.AtteckerList[j];

					if (atteckerData.AccountSN == historyData.AtteckerSN)
					{
						matchHistoryData.SetAtteckerUserData(atteckerData);
						break;
					}
				}

				for (int j = 0; j < pktGuildMatchUpHistoryInfo_.DefenderList.Count; ++j)
				{
					Data.GuildMatchUpHistorySummaryData defenderData = pktGuildMatchUpHistoryInfo_.DefenderList[j];

					if (defenderData.AccountSN == historyData.DefenderSN)
					{
						matchHistoryData.SetDefenderUserData(defenderData);
						break;
					}
				}

				// Add.
				matchHistoryInfo.listMatchHistoryData.Add(matchHistoryData);
			}

			// 다음 idx 갱신.
			matchHistoryInfo.findStartIdx = matchHistoryInfo.listMatchHistoryData.Count;

			// 일단 업데이트 마무리 하기전에 갱신해준다.
			matchHistoryInfo.maxCount = pktGuildMatchUpHistoryInfo_.MaxCount;
		}

		private void UpdateMatchHistoryList(eMatchHistory matchHistoryType_, eStrategy strategyType_)
		{
			// Works on the cache of the current day and strategy fields.
			cMatchHistoryInfo matchHistoryInfo = _dicMatchHistoryData[_curMatchHistoryType][_curStrategyType];

			// 기존의 리스트가 새롭게 추가.
			if (true == matchHistoryInfo.isAddScroll)
			{
				// Appends only the new rows; the rows already bound stay in place.
				_uiView.reuseScroll.Add(matchHistoryInfo.addCount);
			}
			// 새롭게 갱신.
			else
			{
				UIEntry_GuildMatchUpHistory entry = mAssetMgr.GetEntry<UIEntry_GuildMatchUpHistory>();
				// Rebuilds the scroll for all cached rows. The binder captures this cache object
				// and reads the current day and strategy when each row is bound; the rank counts
				// down from the total, so with maxCount 50 index 0 shows 50 and index 49 shows 1.
				_uiView.reuseScroll.SetUp(entry.gameObject, matchHistoryInfo.listMatchHistoryData.Count, delegate (RectTransform rect_, int idx_)
				{
					int curUserRank = (matchHistoryInfo.maxCount - idx_);
					rect_.GetComponent<UIEntry_GuildMatchUpHistory>().SetUp(matchHistoryInfo.listMatchHistoryData[idx_], _curMatchHistoryType, _curStrategyType, curUserRank);
				});
				_uiView.reuseScroll.ClearScrollBarValue();
			}
		}

		/// <summary>
		/// Handles every reply after Init; the toggles and own-guild info are left as they are.
		/// </summary>
		private void Refresh(PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo_)
		{
			if (false == CheckServerDataException(pktGuildMatchUpHistoryInfo_))
				return;

			// Update
			UpdateYesterdayPacket();
			UpdateOpponentGuildInfo(pktGuildMatchUpHistoryInfo_, mData.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD);
			UpdateMatchHistoryData(pktGuildMatchUpHistoryInfo_);
			UpdateMatchHistoryList(_curMatchHistoryType, _curStrategyType);
		}

		#region CALLBACK
		public void OnValueChanged_TglMatchHistory(bool isCheck_, eMatchHistory matchHistoryType_)
		{
			// Ignores unchecks, changes made from code and reselecting the current day.
			if (false == isCheck_ || false == _isCheckToggle || _curMatchHistoryType == matchHistoryType_)
				return;

			_curMatchHistoryType = matchHistoryType_;

			// Today is always refetched; yesterday is refetched only if its data for the current
			// strategy has not arrived yet.
			if (eMatchHistory.Today == _curMatchHistoryType || false == _arrIsYesterdayPacket[(int)_curStrategyType])
			{
				// Clear sets the start index and total to 0, so the request starts over and the
				// reply replaces the cached rows.
				_dicMatchHistoryData[_curMatchHistoryType][_curStrategyType].Clear();

				SendPkt_GuildMatchUpHistory();
			}
			else
			{
				// Shows the cached rows again: a full rebuild from the kept list, with paging
				// allowed again.
				_dicMatchHistoryData[_curMatchHistoryType][_curStrategyType].ClearPageLoading();
				UpdatePrevOpponentGuildInfo(_prevOpponentGuildInfo.emblem, _prevOpponentGuildInfo.name);
				UpdateMatchHistoryList(_curMatchHistoryType, _curStrategyType);
			}
		}

		/// <summary>
		/// Same rules as the day toggle, after turning the arrow to the new strategy.
		/// </summary>
		public void OnValueChanged_TglStrategy(bool isCheck_, eStrategy strategyType_)
		{
			if (false == isCheck_ || false == _isCheckToggle || _curStrategyType == strategyType_)
				return;

			_curStrategyType = strategyType_;

			_uiView.imgArrow.transform.rotation = new Quaternion(0, STRATEGY_ARROWN_ROTATION_VALUE[(int)strategyType_], 0, 0);

			if (eMatchHistory.Today == _curMatchHistoryType || false == _arrIsYesterdayPacket[(int)_curStrategyType])
			{
				_dicMatchHistoryData[_curMatchHistoryType][_curStrategyType].Clear();

				SendPkt_GuildMatchUpHistory();
			}
			else
			{
				_dicMatchHistoryData[_curMatchHistoryType][_curStrategyType].ClearPageLoading();
				UpdatePrevOpponentGuildInfo(_prevOpponentGuildInfo.emblem, _prevOpponentGuildInfo.name);
				UpdateMatchHistoryList(_curMatchHistoryType, _curStrategyType);
			}
		}

		public void OnClick_BtnClose()
		{
			mUIMgr.ClosePopup();
		}

		// About, Packet
		private void SendPkt_GuildMatchUpHistory()
		{
			PKTGuildMatchUpHistory pkt = new PKTGuildMatchUpHistory();
			pkt.AccountSN				= mData.AccountSN;
			pkt.AuthKey					= mData.AuthKey;
			pkt.GuildMatchUpHistoryType	= (_curStrategyType == eStrategy.Attack) ? DataType.eGuildMatchUpHistoryType.Atteck : DataType.eGuildMatchUpHistoryType.Defense;
			pkt.GuildMatchUpHistoryTime	= (_curMatchHistoryType == eMatchHistory.Yesterday) ? DataType.eGuildMatchUpHistoryTime.Yesterday : DataType.eGuildMatchUpHistoryTime.Today;

			cMatchHistoryInfo matchHistoryInfo = _dicMatchHistoryData[_curMatchHistoryType][_curStrategyType];
			// After Clear both go out as 0; otherwise they continue from the loaded rows and echo
			// the last total.
			pkt.FindStartIndx = matchHistoryInfo.findStartIdx;
			pkt.MaxCount = matchHistoryInfo.maxCount;

			NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildMatchUpHistory);
		}

		private void RecvPkt_GuildMatchUpHistory(Packet.Base.IPacket pkt_)
		{
			// A reply of another type, or null, is ignored.
			PKTGuildMatchUpHistoryResult pktGuildMatchUpHistoryInfo = pkt_ as PKTGuildMatchUpHistoryResult;

			if (null == pktGuildMatchUpHistoryInfo)
				return;

			switch(pktGuildMatchUpHistoryInfo.ResultCode)
			{
			// A missing opponent is handled as a success, so the list still updates and the header
			// follows the opponent data in the packet.
			case PKTGuildMatchUpHistoryResult.eResultCode.CANNOT_FIND_OPPONENT:
			case PKTGuildMatchUpHistoryResult.eResultCode.SUCCEED:
				{
					Refresh(pktGuildMatchUpHistoryInfo);
				}
				break;

			case PKTGuildMatchUpHistoryResult.eResultCode.NOT_GUILD_MEMBER:
				{
					// Runs when the message popup is confirmed: clears the guild data, closes this
					// popup and returns to the lobby main.
					Action action = delegate ()
					{
						mData.GuildDataClear(false);
						mUIMgr.ClosePopup();
						mUIMgr.CanvasLobby.MoveToLobbyMain();
					};

					mUIMgr.CanvasLobby.ShowOneButtonPopup(pktGuildMatchUpHistoryInfo, pktGuildMatchUpHistoryInfo.ResultCode, null, null, action);
				}
				break;

			default:
				{
					// 마지막 갱신을 종료.
					_dicMatchHistoryData[_curMatchHistoryType][_curStrategyType].isLastPage = true;
					mUIMgr.CurCanvas.ShowOneButtonPopup(pktGuildMatchUpHistoryInfo, pktGuildMatchUpHistoryInfo.ResultCode);
				}
				break;
			}
		}
		#endregion CALLBACK
	}
}
