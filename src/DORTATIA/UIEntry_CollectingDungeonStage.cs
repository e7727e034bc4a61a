/*
 * Renders one stage row of the collecting-dungeon list and keeps its lock overlay and countdown
 * current. Awake caches the child widgets by path, SetUp fills the row from table and server data,
 * and the owning panel then calls update once per second. SetUp stores the countdown, use type and
 * server command number in fields that update, SetTimer, SetDailyCount and the start button read
 * later, so SetUp must run before any of them. The start button loads skill storage and then item
 * storage before it opens the stage-start panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIEntry_CollectingDungeonStage : UIControl
	{
		private Transform _tmLock;
		private Transform _tmHighlight;
		private Image _imgRewardIcon;
		private Text _txtTitle;
		private Text _txtSubTitle;
		private Text _txtLastTime;
		private Text _txtPlayCount;
		private Text _txtCurCount;
		private Button _btnStart;
		private Button _btnInfo;

		private bool _IsDailyCheck;
		private bool _IsAlwaysCheck;
		private static readonly int ONE_SECOND = 1;
		private static readonly int EMPTY_SECOND = 0;
		private static readonly int CHECK_SERVER_COMMANDSN = 0;

		/// <summary>
		/// Seconds left in the countdown; SetUp seeds it and each update call lowers it by one
		/// until it reaches zero.
		/// </summary>
		private int _CurrentSecond;
		private int _MaxPlayCount;
		private int _ServerCommandSN;
		private eUseType _useType;

		StageInfoData _curStageInfoData;

		protected override void Awake ()
		{
			base.Awake ();

			_tmLock = Find ("UnLockShadow");
			_tmHighlight = Find ("Button_Info/Mask_Light");

			_imgRewardIcon = Find<Image> ("Image_Item/Image");
			_txtTitle = Find<Text> ("Text_Title");
			_txtSubTitle = Find<Text> ("Text_Reward");
			_txtLastTime = Find<Text> ("Text_TimeValue");

			_txtPlayCount = Find<Text> ("Text_PlayCount");
			_txtCurCount = Find<Text> ("Text_Remine");
			_btnStart = Find<Button> ("Button_Start");
			_btnInfo = Find<Button> ("Button_Info");

			_txtPlayCount.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (12162) + " : ";

			Find<Text> ("Text_Time").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20668);
		}

		public override void Show ()
		{
			base.Show ();
			SetSizeDeltaToOne ();
		}

		/// <summary>
		/// Returns without touching anything when either the stage table row or the text data is
		/// missing, so the row keeps whatever it showed before.
		/// </summary>
		public void SetUp (int ZoneIndex_, int StageIndex_, Txt_StageInfoData txt_StageInfoData_, eUseType UseType_, int CollectingSecond_, int ServerCommandSN_)
		{
			_curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData (StageIndex_);

			if (_curStageInfoData == null || txt_StageInfoData_ == null)
				return;

			// SetData must run before SetDailyCount, whose season reset compares against
			// _ServerCommandSN. SetDailyTime must also run before SetDailyCount, because
			// SetDailyHighlight reads the lock overlay state that SetDailyTime leaves.
			SetData(UseType_, ServerCommandSN_);
			SetDailyTime (ZoneIndex_, UseType_, CollectingSecond_);
			SetDailyIcon (txt_StageInfoData_);
			SetDailyTitle (txt_StageInfoData_);
			SetDailySubTitle (txt_StageInfoData_);
			SetDailyCount (UseType_, _curStageInfoData);
			SetDailyLocked (UseType_);

			_btnStart.SetEvent(OnClick_BtnStageStart);
			_btnInfo.SetEvent(OnClick_BtnStageSkillRank);
		}

		/// <summary>
		/// Only the text changes, and the DataManager counts stay as they are. It shows zero plays
		/// against the maximum stored by the last SetDailyCount (a maximum of 5 gives "00/05") and
		/// restores the play-count label.
		/// </summary>
		public void ClearPlayCount()
		{
			_txtCurCount.text = "00/" + _MaxPlayCount.ToString ("00");
			_txtPlayCount.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (12162) + " : ";
		}

		public void update()
		{
			// At zero the lock is hidden only for Always rows. The value is clamped, so later
			// calls stay on this branch.
			if (_CurrentSecond <= UIEntry_CollectingDungeonStage.EMPTY_SECOND) 
			{
				if (_IsAlwaysCheck)
				{
					_tmLock.gameObject.Hide ();
				}
				else
				{
					_tmLock.gameObject.Show ();
				}
					
				_CurrentSecond = UIEntry_CollectingDungeonStage.EMPTY_SECOND;
			}
			else
			{
				// While time remains, the lock follows _IsDailyCheck from SetDailyLocked. Starting
				// at 3, three calls reach 0 and the fourth takes the zero branch.
				if (_IsDailyCheck) 
				{
					_tmLock.gameObject.Hide ();
				}
				else 
				{
					_tmLock.gameObject.Show ();
				}
					
				_CurrentSecond -= UIEntry_CollectingDungeonStage.ONE_SECOND;
			}

			SetTimer ();
		}

		private void SetData(eUseType UseType_, int ServerCommandSN_)
		{
			_useType = UseType_;
			_ServerCommandSN = ServerCommandSN_;
		}

		/// <summary>
		/// Shows the lock first, then decides. For non-Always rows the countdown comes from
		/// CollectingSecond_: zero or less keeps the lock, and otherwise the lock is hidden when
		/// today's weekday value equals the use type or the type is Season. Always rows hide the
		/// lock, skip SetTimer and leave _CurrentSecond unchanged, so the label keeps the text set
		/// here.
		/// </summary>
		private void SetDailyTime (int ZoneIndex_, eUseType UseType_, int CollectingSecond_)
		{
			_tmLock.gameObject.Show ();
			_txtLastTime.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20723);

			if (UseType_ != eUseType.Always)
			{
				_CurrentSecond = CollectingSecond_;

				if (_CurrentSecond <= UIEntry_CollectingDungeonStage.EMPTY_SECOND) 
				{
					_tmLock.gameObject.Show ();
				}
				else 
				{
					// The DayOfWeek name is parsed into eWeekType and compared as an int with
					// eUseType, so weekday use types depend on the two enums sharing numbering.
					eWeekType eCurType = Util.ParseEnum<eWeekType>(DateTime.Now.DayOfWeek.ToString(), false, true);
					if ((int)eCurType == (int)UseType_ || UseType_ == eUseType.Season || UseType_ == eUseType.Always) 
					{
						_tmLock.gameObject.Hide ();
					}
					else 
					{
						_tmLock.gameObject.Show ();
					}
				}

				SetTimer ();
				_IsAlwaysCheck = false;
			}
			else 
			{
				if (UseType_ == eUseType.Always)
				{
					_tmLock.gameObject.Hide ();
					_IsAlwaysCheck = true;
				}
			}
		}

		private void SetDailyIcon (Txt_StageInfoData txt_StageInfoData_)
		{
			// Only the first reward icon is used. With no reward row, the image keeps its previous
			// sprite.
			Txt_StageRewardInfoData data = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtStageRewardInfoData (txt_StageInfoData_.Stage_Index);
			if (data != null) 
			{
				_imgRewardIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward (data.RewardIcon[0]);
			}
		}

		private void SetDailyTitle (Txt_StageInfoData txt_StageInfoData_)
		{
			_txtTitle.text = txt_StageInfoData_.Stage_Name;
		}

		private void SetDailySubTitle (Txt_StageInfoData txt_StageInfoData_)
		{
			_txtSubTitle.text = txt_StageInfoData_.Stage_SubName;
		}

		private void SetDailyCount(eUseType UseType_, StageInfoData stageInfoData_)
		{
			// Without constraint data, neither the count text nor the highlight is updated.
			Packet.Data.StageConstraintDataMap conStraintDataMap = MonoSingleton<DataManager, DontDestroyable>.inst.StageConstraintData;
			if (conStraintDataMap == null) 
			{
				return;
			}
				
			int curPlayCount = 0;
			Packet.Data.StageConstraintData conStraintData = null;
			// The map is keyed by the play-count group number as text. A missing group shows zero
			// plays.
			if (conStraintDataMap.DataMap.ContainsKey (stageInfoData_.Play_CountGroup.ToString ()))
			{
				conStraintData = conStraintDataMap.DataMap [stageInfoData_.Play_CountGroup.ToString ()];
				if (conStraintData.PlayCountGroupId == stageInfoData_.Play_CountGroup) 
				{
					// For Season stages, a stored command number that is nonzero and differs from
					// this row's clears both counters on the object held in the map. The row's
					// number is then written back, so the reset happens once per new season
					// command.
					if (UseType_ == eUseType.Season) 
					{
						if (conStraintData.ServerCommandSN != UIEntry_CollectingDungeonStage.CHECK_SERVER_COMMANDSN && conStraintData.ServerCommandSN != _ServerCommandSN) 
						{
							conStraintData.PlayCount = 0;
							conStraintData.CashReplayCount = 0;
						}
						conStraintData.ServerCommandSN = _ServerCommandSN;
					}
					// Clamps the stored count. A stored 7 with Play_Count 5 becomes 5 and shows
					// "05/05".
					if (conStraintData.PlayCount > stageInfoData_.Play_Count) 
					{
						conStraintData.PlayCount = stageInfoData_.Play_Count;
					}
					curPlayCount = conStraintData.PlayCount;
				}
			}
				
			string playCount = curPlayCount.ToString ("00");
			string maxPlayCount = stageInfoData_.Play_Count.ToString ("00");
			_txtCurCount.text = playCount + "/" + maxPlayCount;
			_MaxPlayCount = stageInfoData_.Play_Count;
				
			SetDailyHighlight (curPlayCount);
			SetCompleteCount (conStraintData, stageInfoData_);
		}

		/// <summary>
		/// The highlight is shown exactly when the lock overlay is inactive.
		/// </summary>
		private void SetDailyHighlight (int CurCount_)
		{
			if (_tmLock.gameObject.activeSelf) 
			{
				_tmHighlight.gameObject.Hide ();
			} else 
			{
				_tmHighlight.gameObject.Show ();
			}
		}
			
		/// <summary>
		/// Stages with neither a replay price nor a replay count keep the normal count. Once plays
		/// reach the maximum, the label and counter switch to cash replays; for example, 1 of 3
		/// shows "01/03".
		/// </summary>
		private void SetCompleteCount(Packet.Data.StageConstraintData stageConstraintData_, StageInfoData stageInfoData_)
		{
			if (stageConstraintData_ == null) 
			{
				return;
			}		

			if (stageInfoData_.RePlay_Price == 0 && stageInfoData_.RePlay_Count == 0) 
			{
				return;
			}

			if (stageConstraintData_.PlayCount >= stageInfoData_.Play_Count) 
			{
				_txtPlayCount.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (12163) + " : ";

				string replayCount = stageConstraintData_.CashReplayCount.ToString ("00");
				string replayMaxCount = stageInfoData_.RePlay_Count.ToString ("00");
				_txtCurCount.text = replayCount + "/" + replayMaxCount;
			} 
		}

		/// <summary>
		/// _IsDailyCheck is read only by update, where it decides the lock while time remains. It
		/// uses the same weekday rule as SetDailyTime.
		/// </summary>
		private void SetDailyLocked (eUseType UseType_)
		{
			eWeekType eCurType = Util.ParseEnum<eWeekType>(DateTime.Now.DayOfWeek.ToString(), false, true);

			if ((int)eCurType == (int)UseType_ || UseType_ == eUseType.Season || UseType_ == eUseType.Always) 
			{
				_IsDailyCheck = true;
			}
			else 
			{
				_IsDailyCheck = false;
			}
		}

		/// <summary>
		/// Shows only the largest unit that GetCurrentTime reports as nonzero (hours, then minutes,
		/// then seconds), then any seconds it leaves in remainSecond. With nothing left, Always
		/// rows show their table text and others show "00:00:00".
		/// </summary>
		private void SetTimer()
		{
			int Hour = 0;
			int Min = 0;
			int Sec = 0;
			int remainSecond = _CurrentSecond;

			GameUtil.GetCurrentTime (ref Hour, ref Min, ref Sec, ref remainSecond);

			if (Hour > 0) 
			{
				_txtLastTime.text = Hour.ToString() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20669);
			} 
			else if (Min > 0) 
			{
				_txtLastTime.text = Min.ToString() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20670);
			} 
			else if (Sec > 0) 
			{
				_txtLastTime.text = Sec.ToString() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20671);
			} 
			else if (remainSecond > 0)
			{
				_txtLastTime.text = remainSecond.ToString() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20672);
			} 
			else if (_useType == eUseType.Always)
			{
				_txtLastTime.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage (20723);
			} 
			else 
			{
				_txtLastTime.text = "00:00:00";
			} 
		}

		/// <summary>
		/// Does nothing until SetUp has found stage data.
		/// </summary>
		private void OnClick_BtnStageSkillRank ()
		{
			if (_curStageInfoData == null) 
			{
				return;
			}
			MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx (eUIPanelType.StageSkillRank, _curStageInfoData.Stage_Index, null);
		}

		private void OnClick_BtnStageStart()
		{
			// The nested callbacks make the item load start only after the skill load finishes,
			// and the stage-start panel open only after both.
			MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad (ePacketDataLoad.SkillStorage, () =>
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad (ePacketDataLoad.ItemStorage, () =>
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx (eUIPanelType.StageStart, _curStageInfoData, _ServerCommandSN);
				});
			});
		}
	}
}
