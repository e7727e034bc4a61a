/*
 * Shows the guild race result and records the outcome. Init runs SetUp, which opens chat if stage
 * chat is on, fills damage, time bonus, battle time and total score from the battle HUD, and sends
 * the total to guild chat. It then updates the play counts kept in DataManager and sets flags that
 * mark the battle as stopped and ended. The two buttons reset the collected rewards and
 * friend-help data and load the lobby scene, opening either the guild race panel or the main lobby
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;

namespace DORTATIA
{
	public class UIPanel_GuildRaceResult : UIPanel_StageResultBase 
	{
		Text _txtDamageScore = null;
		Text _txtTimeBonusScore = null;
		Text _txtBattleTime = null;
		Text _txtMyScore = null;
		/// <summary>
		/// Set by OnClick_BtnResultState just before ProcessResult_GuildRace reads it to pick the
		/// destination panel.
		/// </summary>
		eGuildRaceResultStateBtn	_curResultStateBtnType;
		
		protected override void Awake()
		{
			base.Awake();
			_txtDamageScore = Find<Text>("Image_Damage/Text_DamageValue");
			_txtTimeBonusScore = Find<Text>("Image_TimePoint/Text_TimeValue");
			_txtBattleTime = Find<Text>("Image_BattleTime/Text_TimeValue");
			_txtMyScore = Find<Text>("Image_MyScore/Text_MyScoreValue");
			Find<Button>("Button_GuildRace").AddEvent(OnClick_BtnGotoGuildRace);
			Find<Button>("Button_Lobby").AddEvent(OnClick_BtnGotoLobbyMain);
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);
			SetUp ();
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
		}

		void Clear()
		{
			// Zeroes the collected EXP and gold and releases friend help, so none of it carries
			// into the next stage.
			DataManager.inst.Stage_Collect_EXP = 0;
			DataManager.inst.Stage_Collect_GOLD = 0;
			DataManager.inst.FRIEND_HELP_DATA.ReleaseFriendData();
		}
		
		void SetUp()
		{
			// Chat is opened before the battle's chat popups are hidden, so it stays reachable on
			// the result screen.
			if (DataManager.inst.IsStageChat)
				UIManager.inst.OpenPanelEx(eUIPanelType.ChatMain);
			
			UIManager.inst.CanvasBattle.HidePopupChatAll();
			
			SetGuildRaceResult();
			
			SetStageConstraint();
			
			SetFlag();
			
			DataManager.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
		}
		
		void SetGuildRaceResult()
		{
			SetDamageScore();
			SetTimeBonusScore();
			SetBattleTime();	
			SetMyScore();
		}

		void SetDamageScore()
		{
			int damageScore = UIManager.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.DamageScore);  
			_txtDamageScore.text = damageScore.ToStringMoney() + TableManager.inst.GetTxtMessage(20267);
		}

		void SetTimeBonusScore()
		{
			int timebonusScore = UIManager.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.TimeBonusScore);  
			_txtTimeBonusScore.text = timebonusScore.ToStringMoney() + TableManager.inst.GetTxtMessage(20267);
		}

		void SetBattleTime()
		{
			StageController __stageCS = GameObjectManager.inst.GetStageContrl();
			if(null == __stageCS) return;
			
			int __curHour = 0;
			int __curMinute = 0;
			// The elapsed battle time is cut to whole seconds and handed with hour and minute to
			// GameUtil.GetCurrentTime by reference. Only minute and second are shown, each padded
			// to two digits.
			int __curSecond = (int)__stageCS.Get_BattleFollow_Time();
			GameUtil.GetCurrentTime(ref __curHour, ref __curMinute, ref __curSecond);
			
			_txtBattleTime.text = __curMinute.ToString("00") + ":" + __curSecond.ToString("00");
		}

		void SetMyScore()
		{
			string myScore = UIManager.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.MyScore).ToStringMoney(); 
			System.Text.StringBuilder	sbTxt  = new System.Text.StringBuilder();
			sbTxt.Append(myScore);
			sbTxt.Append(TableManager.inst.GetTxtMessage(20267));
			_txtMyScore.text = sbTxt.ToString();

			// The formatted total is sent to guild chat each time SetMyScore runs, which happens
			// once per Init.
			SendGuildSystemChatMsg(myScore);
		}

		void SendGuildSystemChatMsg(string myScore_)
		{
			// The message template receives the player's nickname as argument 0 and the formatted
			// score as argument 1.
			string __systemMessage = string.Format(TableManager.inst.GetTxtMessage(20996), DataManager.inst.NickName, myScore_);
			DataManager.inst.SendPkt_Say(__systemMessage, Packet.DataType.eChatMessageType.GuildSystem);
		}
	
		void SetStageConstraint()
		{
			// 스테이지 클리어하면 클리어 그룹 횟수 증가
			Packet.Data.StageConstraintDataMap		__map 			= DataManager.inst.StageConstraintData;
			
			if(null == __map)
				return;
			
			StageInfoData				__stageInfoData	= DataManager.inst.CurStageInfoData;
			
			if(null == __stageInfoData)
				return;
				
			// The map is keyed by the play count group as a string, so stages that share a group
			// share one counter.
			if(__map.DataMap.ContainsKey(__stageInfoData.Play_CountGroup.ToString()))
			{
				Packet.Data.StageConstraintData		__data 			= __map.DataMap[__stageInfoData.Play_CountGroup.ToString()];
				
				// When plays are already at the limit, this clear counts as a paid replay, capped
				// at RePlay_Count. With Play_Count 3 and PlayCount 3, CashReplayCount rises by
				// one, PlayCount goes to 4 and is then clamped back to 3.
				if(__data.PlayCount >= __stageInfoData.Play_Count)
				{
					__data.CashReplayCount++;
					
					if(__data.CashReplayCount > __stageInfoData.RePlay_Count)
						__data.CashReplayCount = __stageInfoData.RePlay_Count;
				}

				__data.PlayCount++;

				if(__data.PlayCount > __stageInfoData.Play_Count)
					__data.PlayCount = __stageInfoData.Play_Count;
				
				__data.PlayCountGroupId = __stageInfoData.Play_CountGroup;
			}
			else
			{
				// A group seen for the first time gets a new record whose PlayCount is raised by
				// one from its initial value and which is stored under the group key.
				Packet.Data.StageConstraintData		__data = new Packet.Data.StageConstraintData();
				__data.PlayCount++;
				__data.PlayCountGroupId = __stageInfoData.Play_CountGroup;
				__map.DataMap.Add(__data.PlayCountGroupId.ToString(), __data); 
			}

		}
		
		void SetFlag()
		{
			// These flags tell the battle canvas, the HUD and DataManager that the guild race has
			// stopped and the battle scene is over.
			UIManager.inst.CanvasBattle.SetAdvancedTime(true);
			
			UIManager.inst.CanvasBattle.PanelStageHUD.IsGuildRaceStop = true;
			DataManager.inst.IsStageStopPacket = true;
			
			UIManager.inst.CanvasBattle.IsBattleSceneEnd = true;
		}

		void ProcessResult_GuildRace()
		{
			switch(this._curResultStateBtnType)
			{
				case eGuildRaceResultStateBtn.Lobby:
					UIManager.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
					SceneManager.inst.LoadScene(eSceneType.Lobby, null);				
					break;
				case eGuildRaceResultStateBtn.Stage:
					UIManager.inst.FirstLobbyPanel = eUIPanelType.GuildRace;
					SceneManager.inst.LoadScene(eSceneType.Lobby, null);					
					// After the lobby load is requested, a nonzero backed-up character EXP is
					// written back as the current EXP.
					if(DataManager.inst.BackUpCharacterExp != 0)
						DataManager.inst.CharacterExp = DataManager.inst.BackUpCharacterExp;
					break;
			}
		}

		#region OnClick_Callback
		void OnClick_BtnGotoGuildRace()
		{
			Clear();
			UIManager.inst.FirstLobbyPanel = eUIPanelType.GuildRace;
			SceneManager.inst.LoadScene(eSceneType.Lobby, null);		
		}
	
		void OnClick_BtnGotoLobbyMain()
		{
			Clear();
			UIManager.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
			SceneManager.inst.LoadScene(eSceneType.Lobby, null);
		}

		/// <summary>
		/// Clears the same stage data as Clear, then restores the current stage info from the
		/// result base. Only the GuildRace stage type leads to a scene change.
		/// </summary>
		public void OnClick_BtnResultState(eGuildRaceResultStateBtn type_)
		{
			DataManager.inst.Stage_Collect_EXP = 0;
			DataManager.inst.Stage_Collect_GOLD = 0;
			DataManager.inst.FRIEND_HELP_DATA.ReleaseFriendData();
			DataManager.inst.CurStageInfoData = _curStageInfoData;
			this._curResultStateBtnType = type_;
			STAGE_TYPE stageType = DataManager.inst.CurStageInfoData .Stage_Type;
			
			switch(stageType)
			{
				case STAGE_TYPE.GuildRace:
					ProcessResult_GuildRace();
					break;
			}
			
		}
		#endregion OnClick_Callback
	}
}
