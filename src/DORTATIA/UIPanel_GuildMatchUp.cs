using System.Collections;
using Packet;
using Packet.Data;
using UnityEngine.UI;

namespace DORTATIA
{
	/// <summary>
	/// Guild match-up panel of the PvP screen (eUIPanelType.GuildMatchUp). It lists the guild's members by their
	/// season ranking (GUILD_MATCHUP_DATA.MYGUILDMEMBER_SEASONRANK, which its openers load). Its ready button loads
	/// the opponent guild's members and opens GuildMatchUpSelect, where the opponent is picked; its reward
	/// notice button opens the rewards popup.
	/// </summary>
	public class UIPanel_GuildMatchUp : UIPanel
	{
		private VerticalReuseScroll _reuseScroll;

		/// <summary>
		/// True once the player's guild is matched with its opponent for the season
		/// (GuildMatchUpMyInfoLoad).
		/// </summary>
		public bool isGuildMatchUpStart
		{
			get
			{
				PKTGuildMatchUpMyInfoLoadResult myInfo = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD;
				return myInfo != null && myInfo.IsMatching;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			Find<Button>("Panel_GuildMatchUp/Button_Ready").AddEvent(OnClick_ReadyGuildMatch_Btn);
			Find<Button>("Panel_GuildMatchUp/Button_RewardNotice").AddEvent(OnClick_RewardNotice_Btn);
			_reuseScroll = Find<VerticalReuseScroll>("Panel_GuildMatchUp/Group_List");
		}

		public override IEnumerator Load(params object[] args_)
		{
			// the member rows are cloned from the entry prefab
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildMatchUpMember>());
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);
			GuildMatchUpOpponentSummaryDataList ranking = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.MYGUILDMEMBER_SEASONRANK;
			_reuseScroll.SetUp(MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildMatchUpMember>().GameObject, ranking.Count, (rect_, index_) =>
			{
				rect_.GetComponent<UIEntry_GuildMatchUpMember>().SetUp(ranking[index_]);
			});
			_reuseScroll.ClearScrollBarValue();
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
		}

		public void OnClick_ReadyGuildMatch_Btn()
		{
			if (isGuildMatchUpStart == false)
			{
				return;
			}

			PKTGuildMatchUpOpponentGuildMemberList pkt = new PKTGuildMatchUpOpponentGuildMemberList();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.DailyCalculateSequence = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.DailyCalculateSequence;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_GuildMatchUpOpponentGuildMemberList);
		}

		/// <summary>
		/// The match-up's rewards (a day's results, the season's ranks and honor), as the arena's and the guild race's
		/// reward notice buttons open theirs.
		/// </summary>
		public void OnClick_RewardNotice_Btn()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildMatchUpReward);
		}

		private void RecvPkt_GuildMatchUpOpponentGuildMemberList(Packet.Base.IPacket pkt_)
		{
			PKTGuildMatchUpOpponentGuildMemberListResult result = (PKTGuildMatchUpOpponentGuildMemberListResult)pkt_;
			switch (result.ResultCode)
			{
				case PKTGuildMatchUpOpponentGuildMemberListResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_VSINFO = result.GuildMatchUpOpponentDataList;
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildMatchUpSelect, result);
					break;
				case PKTGuildMatchUpOpponentGuildMemberListResult.eResultCode.NOT_GUILD_MEMBER:
				case PKTGuildMatchUpOpponentGuildMemberListResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
					MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
					break;
			}
		}
	}
}
