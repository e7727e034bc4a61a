/*
 * Shows a confirmation popup for rewards just received: a single mail, a batch of mails, an arena
 * rank or participation reward, a guild attendance reward or a guild buff. Init hides every
 * widget, then dispatches on its first argument to one Init* path, which fills only the icon and
 * text fields it needs from table lookups. The mail paths add amounts per reward type into a
 * shared array. GetRewardMsg turns that array into colored text lines, and SetGoodsEvent turns it
 * into top-menu currency effects. Show plays a sound chosen by the single mail's reward type, and
 * the confirm button closes the popup.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using Packet.DataType;

namespace DORTATIA
{
	public class UIPopup_RewardConfirm : UIControl
	{
		private Image		_imgRewardIcon;
		private Text		_txtFirstContent;
		private Text		_txtLastContent;
		private Text		_txtListContent;
		/// <summary>
		/// Reward type of the last single mail shown; only the MailOne path of Init assigns it, and
		/// Show reads it to pick a sound.
		/// </summary>
		private eRewardType	_rewardType;

		/// <summary>
		/// Running totals per reward type, indexed by the integer value of eRewardType; Clear
		/// zeroes it on each Init so amounts from an earlier opening never add into the next.
		/// </summary>
		private int[] _arrMailValue = new int[14];

		protected override void Awake()
		{
			base.Awake();

			_imgRewardIcon = Find<Image>("Panel_Popup/Image_Item");
			_txtFirstContent = Find<Text>("Panel_Popup/Image_Item/Text_Item");
			_txtLastContent = Find<Text>("Panel_Popup/Image_Item/Text_ArenaJoin");
			_txtListContent = Find<Text>("Panel_Popup/Text_ItemList");

			Find<Button>("Panel_Popup/Button_Confirm").AddEvent(OnClick_BtnClose);
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// Hiding everything first means each path shows only what it sets, and a lookup that
			// finds no row leaves the popup blank instead of showing the previous content.
			Clear();

			// The first argument picks the path and fixes what the remaining ones must be, e.g.
			// Arena expects (Arena, eArenaReward, int rank) and MailList expects (MailList,
			// List<cMailData>).
			eRewardConfirmType eRewardConfirmType = (eRewardConfirmType)args_[0];
			switch (eRewardConfirmType)
			{
			case eRewardConfirmType.MailOne:
				MonoSingleton<DataManager>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
				cMailData mailData = (cMailData)args_[1];
				InitMailReward(mailData);
				_rewardType = mailData.RewardType;
				break;
			case eRewardConfirmType.MailList:
				List<cMailData> listMailData = (List<cMailData>)args_[1];
				InitMailReward(listMailData);
				break;
			case eRewardConfirmType.Arena:
				eArenaReward arenaRewardType = (eArenaReward)args_[1];
				int rank = (int)args_[2];
				InitArenaReward(arenaRewardType, rank);
				break;
			case eRewardConfirmType.GuildAttendance:
				int attendanceCount = (int)args_[1];
				InitGuildAttendanceReward(attendanceCount);
				break;
			case eRewardConfirmType.GuildBuff:
				eGuildBuff buffType = (eGuildBuff)args_[1];
				InitGuildBuff(buffType);
				break;
			}
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			// Only dungeon-power and contribute-point rewards have a sound here; every other type
			// plays nothing.
			if (_rewardType == eRewardType.DungeonPower)
				StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((int)UI_SFX.UI_DUNGEON_POWER, 0f));
			else if (_rewardType == eRewardType.ContributePoint)
				StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((int)UI_SFX.UI_CONTRIBUTE_POINT, 0f));
		}

		private void Clear()
		{
			_imgRewardIcon.gameObject.Hide();
			_txtFirstContent.gameObject.Hide();
			_txtLastContent.gameObject.Hide();
			_txtListContent.gameObject.Hide();

			for (int i = 0; i < _arrMailValue.Length; ++i)
				_arrMailValue[i] = 0;
		}

		private void SetRewardIcon(eGuildBuff buffType_)
		{
			sImageData data = MonoSingleton<AssetManager>.inst.FindImage_GuildBuffIcon(buffType_);

			_imgRewardIcon.SetSource(data);
			_imgRewardIcon.gameObject.Show();
		}

		private void SetRewardIcon(string rewardIconPath_)
		{
			sImageData data = MonoSingleton<AssetManager>.inst.FindImage_RewardConfirmIcon(rewardIconPath_);

			_imgRewardIcon.SetSource(data);
			_imgRewardIcon.gameObject.Show();
		}

		private void SetFirstContent(string msg_)
		{
			_txtFirstContent.text = msg_;
			_txtFirstContent.gameObject.Show();
		}

		private void SetLastContent(string msg_)
		{
			_txtLastContent.text = msg_;
			_txtLastContent.gameObject.Show();
		}

		private void SetListContent(string msg_)
		{
			_txtListContent.text = msg_;
			_txtListContent.gameObject.Show();
		}

		private void InitMailReward(cMailData mailData_)
		{
			if (mailData_ == null) return;

			// Mails of these four kinds take their icon from the mail panel's resource for the
			// reward type; all others look the icon up by mail index in the mail table and show no
			// icon if that row is missing.
			if (mailData_.IsGlobalMail || mailData_.IsShopPackageMail || 
				mailData_.IsCustomMail || mailData_.IsEventMail)
			{
				string rewardIconPath = MonoSingleton<UIManager>.inst.CanvasLobby.PanelMailMain.GetMailGlobalResource(mailData_.RewardType);
				SetRewardIcon(rewardIconPath);
			}
			else
			{
				MailInfoData mailInfo = MonoSingleton<TableManager>.inst.GetMailInfoData(mailData_.MailIndex);
				if (mailInfo != null)
					SetRewardIcon(mailInfo.RewardIcon);
			}

			// Only one slot becomes non-zero, so GetRewardMsg yields at most one line; reading
			// index 0 relies on RewardValue being positive, since zero or negative totals produce
			// no line.
			_arrMailValue[(int)mailData_.RewardType] += mailData_.RewardValue;
			List<string> listMsg = GetRewardMsg();
			SetFirstContent(listMsg[0]);

			SetGoodsEvent();
		}

		private void InitMailReward(List<cMailData> listMailData_)
		{
			if (listMailData_ == null) return;

			// Totals are summed per type before formatting, so lines are grouped by type and
			// ordered by the type's integer value, not by mail order; Gold mails of 100 and 50
			// plus a Cash mail of 10 give two lines, one for 150 and one for 10.
			SetSumMailList(listMailData_);

			string content = string.Empty;

			List<string> listMsg = GetRewardMsg();
			for (int i = 0; i < listMsg.Count; ++i)
			{
				string txt = listMsg[i];
				if (i < listMsg.Count - 1) txt += "\n";	// 마지막 줄은 공백 x
				content += txt;
			}

			SetListContent(content);

			SetGoodsEvent();
		}

		private void InitArenaReward(eArenaReward arenaRewardType_, int rank_)
		{
			// Battle reads the rank-reward tables; any other value reads the join-reward tables,
			// both keyed by the rank argument, and the data row and text row must both exist or
			// nothing is shown.
			if (arenaRewardType_ == eArenaReward.Battle)
			{
				ArenaRank_RewardInfoData arenaRankReward = MonoSingleton<TableManager>.inst.GetArenaRankRewardInfo(rank_);
				Txt_ArenaRank_RewardInfoData TxtArenaRankReward = MonoSingleton<TableManager>.inst.GetTxtArenaRankRewardInfo(rank_);

				if (arenaRankReward != null && TxtArenaRankReward != null)
				{
					SetRewardIcon(arenaRankReward.RewardIcon);
					var rankMsg = "<color=#ffa500ff>" + TxtArenaRankReward.RankText + "</color>";
					SetFirstContent(rankMsg);
					SetLastContent(MonoSingleton<TableManager>.inst.GetTxtMessage(20591));
				}
			}
			else
			{
				ArenaJoin_RewardInfoData arenaJoinReward = MonoSingleton<TableManager>.inst.GetArenaJoinRewardInfo(rank_);
				Txt_ArenaJoin_RewardInfoData TxtArenaJoinReward = MonoSingleton<TableManager>.inst.GetTxtArenaJoinRewardInfo(rank_);

				if (arenaJoinReward != null && TxtArenaJoinReward != null)
				{
					SetRewardIcon(arenaJoinReward.RewardIcon);
					var rankMsg = "<color=#ffa500ff>" + TxtArenaJoinReward.RankText + "</color>";
					SetFirstContent(rankMsg);
					SetLastContent(MonoSingleton<TableManager>.inst.GetTxtMessage(20592));
				}
			}
		}

		/// <summary>
		/// The attendance count selects the table row; without a row the popup stays blank.
		/// </summary>
		private void InitGuildAttendanceReward(int AttendanceCount_)
		{
			Txt_Guild_AttendanceRewardInfoData GuildAttendanceReward = MonoSingleton<TableManager>.inst.GetGuildAttendRewardInfoData(AttendanceCount_);

			if (GuildAttendanceReward != null)
			{
				SetRewardIcon(GuildAttendanceReward.RewardIcon);
				SetFirstContent(MonoSingleton<TableManager>.inst.GetTxtMessage(20558));
			}
		}

		private void InitGuildBuff(eGuildBuff buffType_)
		{
			int buffType = (int)buffType_;

			// The buff dictionary is keyed by the enum's integer written as a string, so a buff
			// whose value is 2 looks up "2"; a buff not in the dictionary shows nothing.
			if (MonoSingleton<DataManager>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(buffType.ToString()))
			{
				StringBuilder content = new StringBuilder();

				// Only HP, ATK and DEF get a label; any other buff type starts directly with the
				// space.
				switch (buffType_)
				{
				case eGuildBuff.HP:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20587));
					break;
				case eGuildBuff.ATK:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20588));
					break;
				case eGuildBuff.DEF:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20589));
					break;
				}

				// With a stored buff value of 5 the text becomes the label, then " 5%", then the
				// suffix message.
				content.Append(" ");
				content.Append(MonoSingleton<DataManager>.inst.DIC_GUILD_BUFF_DATA[buffType.ToString()].BuffValue.ToString());
				content.Append("%");
				content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20828));

				SetRewardIcon(buffType_);
				SetFirstContent(content.ToString());
			}
		}

		/// <summary>
		/// Adds each mail's value to its type's slot, so several mails of one type add into one
		/// total.
		/// </summary>
		private void SetSumMailList(List<cMailData> listMailData_)
		{
			for (int i = 0; i < listMailData_.Count; i++)
			{
				cMailData mailData = listMailData_[i];
				_arrMailValue[(int)mailData.RewardType] += mailData.RewardValue;
			}
		}

		/// <summary>
		/// Builds one line per slot above zero, in slot order: a color tag, the amount formatted by
		/// ToStringMoney, a space, the table label for the type, the closing tag, then a shared
		/// suffix message.
		/// </summary>
		private List<string> GetRewardMsg()
		{
			List<string> listRetMsg = new List<string>();

			for (int i = 0; i < _arrMailValue.Length; ++i)
			{
				int value = _arrMailValue[i];
				if (0 < value)
				{
					StringBuilder content = new StringBuilder();

					content.Append("<color=#ffa500ff>" + value.ToStringMoney() + " ");

					eRewardType eReward = (eRewardType)i;
					switch (eReward)
					{
					case eRewardType.Gold:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20645) + "</color>");
						break;
					case eRewardType.Cash:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20646) + "</color>");
						break;
					case eRewardType.FriendshipPoint:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20647) + "</color>");
						break;
					case eRewardType.AdventurePower:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20640) + "</color>");
						break;
					case eRewardType.ArenaPower:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20642) + "</color>");
						break;
					case eRewardType.GuildRacePower:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20643) + "</color>");
						break;
					case eRewardType.GuildMatchUpPower:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20644) + "</color>");
						break;
					case eRewardType.DungeonPower:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20641) + "</color>");
						break;
					case eRewardType.ContributePoint:
						content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(12059) + "</color>");
						break;
					}

					content.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20639));
					listRetMsg.Add(content.ToString());
				}
			}

			return listRetMsg;
		}

		/// <summary>
		/// Starts a top-menu effect with the total for only Gold, Cash, FriendshipPoint and
		/// AdventurePower, the last mapped to StagePower; other positive types appear in text but
		/// get no effect.
		/// </summary>
		private void SetGoodsEvent()
		{
			for (int i = 0; i < _arrMailValue.Length; ++i)
			{
				int value = _arrMailValue[i];
				if (0 < value)
				{
					eRewardType eReward = (eRewardType)i;
					switch (eReward)
					{
					case eRewardType.Gold:
						MonoSingleton<UIManager>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.Gold, value);
						break;
					case eRewardType.Cash:
						MonoSingleton<UIManager>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.Cash, value);
						break;
					case eRewardType.FriendshipPoint:
						MonoSingleton<UIManager>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.FriendShipPoint, value);
						break;
					case eRewardType.AdventurePower:
						MonoSingleton<UIManager>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.StagePower, value);
						break;
					}
				}
			}
		}

		private void OnClick_BtnClose()
		{
			MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
		}
	}
}
