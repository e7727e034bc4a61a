/*
 * Fills one row of an arena ranking list from a server summary record and lets the player visit
 * the account shown in that row. Awake binds the child widgets into _ArenaUI once and wires the
 * visit button. SetUp copies the record into _ArenaData, and every setter after it reads that copy
 * rather than the argument; the eArenaRank value decides which rank icon, rank label and score
 * column appear. A click sends a visit request for the row's account, and the reply either loads
 * visit data and opens the visit panel or shows an error popup. SetUp must have run before a
 * click, because the request uses _ArenaData.AccountSN, which is still 0 until then.
 */
namespace DORTATIA
{
    using Packet;
    using Packet.Data;
    using Packet.DataType;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIEntry_ArenaRank : UIControl
    {
        /// <summary>
        /// Hall-of-fame rows always use this icon index, whatever rank the record holds.
        /// </summary>
        private static readonly int TOP_RANK_INDEX = 1;
        /// <summary>
        /// _ArenaData is a struct field, so calling Apply on it changes the stored copy in place.
        /// </summary>
        private sArenaData _ArenaData;
        private sArenaUI _ArenaUI;

        protected override void Awake()
        {
            base.Awake();

            this._ArenaUI.imgCharIcon = Find<Image>("Image_SkillIllust");
            this._ArenaUI.imgCharGradeIcon = Find<Image>("Image_SkillIllust/Image_Grade");
            this._ArenaUI.imgGuildIcon = Find<Image>("Image_GuildIcon");
            this._ArenaUI.imgRankIcon = Find<Image>("Image_RankIcon");
            this._ArenaUI.txtAccountId = Find<Text>("Text_Name");
            this._ArenaUI.txtCharLevel = Find<Text>("Text_Level");
            this._ArenaUI.txtGuildName = Find<Text>("Text_GulidName");
            this._ArenaUI.txtRankValue = Find<Text>("Text_RankValue");
            this._ArenaUI.txtScore = Find<Text>("Text_Score");
            this._ArenaUI.btnVisit = Find<Button>("Button_Join");
            // The handler is added once here, so rows that are set up again do not register it a
            // second time.
            this._ArenaUI.btnVisit.AddEvent(new Action(this.OnClick_BtnVisit));
        }

        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
        }

        public void SetUp(ArenaOpponentSummaryData ArenaData_, eArenaRank ArenaRankType_)
        {
            // A null record changes nothing, so a reused row keeps showing what it showed before.
            if (ArenaData_ != null)
            {
                // The copy has to happen first, because each setter below reads _ArenaData.
                this._ArenaData.Apply(ArenaData_);
                this.SetCharIcon();
                this.SetCharGradeIcon();
                this.SetRankIcon(ArenaRankType_);
                // Hides or shows the guild icon and guild name together, before their contents are
                // filled in.
                this.SetGuildUX();
                this.SetGuildEmblem();
                this.SetAccountId();
                this.SetCharLevel();
                this.SetGuildName();
                this.SetRankValue(ArenaRankType_);
                this.SetScore(ArenaRankType_);
                this.SetVisitBtn();
            }
        }

        private void SetCharIcon()
        {
            this._ArenaUI.imgCharIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(this._ArenaData.CostumIdx);
        }

        private void SetCharGradeIcon()
        {
            // A grade equal to Max hides the badge. Any other grade loads that grade's sprite and
            // shows it again, in case it was hidden before.
            if (this._ArenaData.CharacterGrade == eCharacterGrade.Max)
            {
                this._ArenaUI.imgCharGradeIcon.gameObject.Hide();
            }
            else
            {
                this._ArenaUI.imgCharGradeIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(this._ArenaData.CharacterGrade);
                this._ArenaUI.imgCharGradeIcon.gameObject.Show();
            }
        }

        private void SetRankIcon(eArenaRank ArenaRankType_)
        {
            // PlayRank rows map the rank through GetJoinIndex into the join icon set. HOFRank rows
            // use the fixed top icon. Every other type maps the rank through GetRankIndex into the
            // rank icon set.
            if (ArenaRankType_ == eArenaRank.PlayRank)
            {
                int joinIndex = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelArena.GetJoinIndex(this._ArenaData.Rank);
                this._ArenaUI.imgRankIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaJoin(joinIndex);
            }
            else if (ArenaRankType_ == eArenaRank.HOFRank)
            {
                this._ArenaUI.imgRankIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaRank(TOP_RANK_INDEX);
            }
            else
            {
                int rankIndex = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelArena.GetRankIndex(this._ArenaData.Rank);
                this._ArenaUI.imgRankIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaRank(rankIndex);
            }
        }

        private void SetGuildUX()
        {
            // A null or empty guild name hides both the guild icon and the guild name text.
            if (this._ArenaData.GuildName.IsNullOrEmptyString())
            {
                this._ArenaUI.imgGuildIcon.gameObject.Hide();
                this._ArenaUI.txtGuildName.gameObject.Hide();
            }
            else
            {
                this._ArenaUI.imgGuildIcon.gameObject.Show();
                this._ArenaUI.txtGuildName.gameObject.Show();
            }
        }

        private void SetGuildEmblem()
        {
            // The emblem is loaded only when there is a guild, so a guildless row keeps its old
            // sprite on the hidden image.
            if (!this._ArenaData.GuildName.IsNullOrEmptyString())
            {
                sImageData guildEmblemData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(this._ArenaData.GuildEmblem);
                this._ArenaUI.imgGuildIcon.SetSource(guildEmblemData);
            }
        }

        private void SetAccountId()
        {
            this._ArenaUI.txtAccountId.text = this._ArenaData.NickName;
        }

        private void SetCharLevel()
        {
            this._ArenaUI.txtCharLevel.text = this._ArenaData.CharLevel.ToStringLevel();
        }

        private void SetGuildName()
        {
            this._ArenaUI.txtGuildName.text = this._ArenaData.GuildName;
        }

        private void SetRankValue(eArenaRank ArenaRankType_)
        {
            // Rank is stored zero-based, so a Rank of 0 is shown as 1. HOF rows put a space
            // between the number and message 20854. Other rows append message 20251 with no space.
            long RankIdx = this._ArenaData.Rank + 1;
            if (ArenaRankType_ == eArenaRank.HOFRank)
            {
                this._ArenaUI.txtRankValue.text = RankIdx + " " + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20854);
            }
            else
            {
                this._ArenaUI.txtRankValue.text = RankIdx + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20251);
            }
        }

        private void SetScore(eArenaRank ArenaRankType_)
        {
            if (ArenaRankType_ == eArenaRank.PlayRank)
            {
                string strPlayCount = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20253);
                // "###,##0" groups thousands and always shows at least one digit: 1234567 becomes
                // "1,234,567" and 0 becomes "0", using the current culture's separator. PlayRank
                // rows show PlayCount and all other rows show Score.
                this._ArenaUI.txtScore.text = this._ArenaData.PlayCount.ToString("###,##0") + strPlayCount;
            }
            else
            {
                string strScore = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20267);
                this._ArenaUI.txtScore.text = this._ArenaData.Score.ToString("###,##0") + strScore;
            }
        }

        private void SetVisitBtn()
        {
            // The player's own row gets a disabled button, so it cannot send a visit request for
            // itself.
            if (this._ArenaData.AccountSN == MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
            {
                this._ArenaUI.btnVisit.DisableEx();
            }
            else
            {
                this._ArenaUI.btnVisit.EnableEx();
            }
        }

        private void OnClick_BtnVisit()
        {
            // Clicks are ignored while another packet is in flight, so repeated taps send one
            // request.
            if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                this.SendPkt_ArenaOpponentVisit();
            }
        }

        private void SendPkt_ArenaOpponentVisit()
        {
            // The request carries the caller's own AccountSN and AuthKey, with the row's account
            // as the visit target.
            PKTFriendVisit structure = new PKTFriendVisit
            {
                AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN,
                AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey,
                FriendAccountSN = this._ArenaData.AccountSN
            };
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(structure, new Action<Packet.Base.IPacket>(this.RecvPkt_ArenaOpponentVisit));
        }

        private void RecvPkt_ArenaOpponentVisit(Packet.Base.IPacket pkt_)
        {
            // The cast assumes the reply is a PKTFriendVisitResult; any other packet type throws
            // InvalidCastException.
            PKTFriendVisitResult result = (PKTFriendVisitResult)pkt_;
            PKTFriendVisitResult.eResultCode resultCode = result.ResultCode;
            if (resultCode == PKTFriendVisitResult.eResultCode.SUCCEED)
            {
                // Visit data is set up before the visit panel opens, so the panel can read it.
                MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.ArenaOpponent, this._ArenaData.AccountSN, this._ArenaData.NickName, result);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);
            }
            else
            {
                // Any code other than SUCCEED goes to a one-button popup that is given the result
                // code.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendVisitResult.eResultCode>((Packet.Base.IPacket)result, result.ResultCode, null, null, null);
            }
        }

        /// <summary>
        /// A flat copy of the summary record. The strings are copied by reference.
        /// </summary>
        private struct sArenaData
        {
            public long Rank;
            public int Score;
            public long PlayCount;
            public int CharLevel;
            public int CostumIdx;
            public long AccountSN;
            public int GuildEmblem;
            public string NickName;
            public string GuildName;
            public eCharacterGrade CharacterGrade;
            public void Apply(ArenaOpponentSummaryData ArenaData_)
            {
                this.Rank = ArenaData_.Rank;
                this.Score = ArenaData_.Score;
                this.PlayCount = ArenaData_.PlayCount;
                this.CharLevel = ArenaData_.CharacterLevel;
                this.CostumIdx = ArenaData_.CostumeIndex;
                this.AccountSN = ArenaData_.AccountSN;
                this.GuildEmblem = ArenaData_.GuildEmblem;
                this.NickName = ArenaData_.Nickname;
                this.GuildName = ArenaData_.GuildName;
                this.CharacterGrade = ArenaData_.CharacterGrade;
            }
        }

        private enum eGuildUX
        {
            CharLevel,
            CharName,
            Max
        }

        /// <summary>
        /// Widget references found in Awake and reused on every SetUp.
        /// </summary>
        private struct sArenaUI
        {
            public Image imgCharIcon;
            public Image imgCharGradeIcon;
            public Image imgGuildIcon;
            public Image imgRankIcon;
            public Text txtAccountId;
            public Text txtCharLevel;
            public Text txtGuildName;
            public Text txtRankValue;
            public Text txtScore;
            public Button btnVisit;
        }
    }
}
