/*
 * Shows a hot-time popup with one slot for each of four buff event types, each slot holding a lock
 * shadow, an effect value, a position text and a time range. Awake binds the slots to children
 * Group_01 to Group_04 in the order those types appear among the enum values 0 to 25. Show refills
 * the slots from DataManager's real-time event list each time the popup opens. Every slot is first
 * reset to its locked default, and then events whose period contains the current time fill in
 * their rate, message and times.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;

using Packet;
using Packet.Data;
using Packet.Define;

namespace DORTATIA
{
    public class UIPopup_HotTimeEvent : UIControl
    {
        /// <summary>
        /// Slot widgets; since the fields are Unity object references, copies of this struct taken
        /// from the dictionary still update the same widgets.
        /// </summary>
        struct sHotTimeEvent
        {
            public Transform   tmLocked;
            public Text  txtValue;
            public Text  txtApplyPos;
            public Text  txtTime;
        }

        Dictionary<eRealTimeEventType, sHotTimeEvent> _dicHotTimeEvent = new Dictionary<eRealTimeEventType, sHotTimeEvent>();
        private Text _txtHelp;

        protected override void Awake()
        {
            base.Awake ();

            int index = 1;
            // Walks enum values 0 to 25 and keeps only the four buff types; index grows only for
            // kept types, so the first kept type binds Group_01, the next Group_02, and so on.
            for (int i = 0; i < 26; ++i )
            {
                eRealTimeEventType eventType = (eRealTimeEventType)i;

                if (eventType != eRealTimeEventType.CostChange_ExperienceBuff  &&
                    eventType != eRealTimeEventType.CostChange_GoldBuff  &&
                    eventType != eRealTimeEventType.CostChange_SkillDroupRateBuff  &&
                    eventType != eRealTimeEventType.CostChange_ItemDroupRateBuff )
                {
                    continue;
                }

                string strPath = "Group_HotTime/Group_Buff/Group_0" + index.ToString();
                sHotTimeEvent hotTimeEvent;
                
                Transform tm_Buff = Find(strPath);
                hotTimeEvent.tmLocked = tm_Buff.Find("Image_Shadow");
                hotTimeEvent.txtValue = tm_Buff.Find<Text>("Text_Effect");
                hotTimeEvent.txtApplyPos = tm_Buff.Find<Text>("Text_Stage");
                hotTimeEvent.txtTime = tm_Buff.Find<Text>("Text_Time");

                hotTimeEvent.tmLocked.gameObject.Show();
                // Default text shown in all three fields until an active event replaces it.
                string strDefault = MonoSingleton<TableManager>.inst.GetTxtMessage(25223);
                hotTimeEvent.txtValue.text = strDefault;
                hotTimeEvent.txtApplyPos.text = strDefault;
                hotTimeEvent.txtTime.text = strDefault;

                if (_dicHotTimeEvent.ContainsKey(eventType) == false)
                {
                    _dicHotTimeEvent.Add(eventType, hotTimeEvent);
                }

                index++;
            }

           _txtHelp = Find<Text>("Group_HotTime/Text_Notice");

            Find<Button>("Group_HotTime/Button_Close").AddEvent(OnClick_BtnClose);
        }
        
        //------------------------------------------------------------------------------
        // Open
        //------------------------------------------------------------------------------
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            SetUp();
        }

        void SetUp() 
        {
            RealTimeEventSystemDataList realTimeEventList = MonoSingleton<DataManager>.inst.RealTimeEventList;

            //전체 잠금 이미지 보이기
            Dictionary<eRealTimeEventType, sHotTimeEvent>.Enumerator iter =_dicHotTimeEvent.GetEnumerator();
            // Resets every slot before reading events, so a slot whose event has ended since the
            // last open goes back to locked.
            while(iter.MoveNext())
            {
                SetBuffLocked(iter.Current.Value);
            }

            //시간이 설정된 요소들 잠금 이미지 끄기
            for (int i = 0; i < realTimeEventList.Count; i++)
            {
                var hotTime = realTimeEventList[i];
                // A null entry ends SetUp at once, leaving that entry and all later ones in their
                // locked state.
                if (hotTime == null)
                {
                    return;
                }

                if (hotTime.SectionDateTimeFormat.Count > 0)
                {
                    DateTime startTime;
                    DateTime endTime = DateTime.MinValue;
                    // Only the first section's start and end strings are parsed; an event is
                    // skipped if either fails to parse or its type has no slot.
                    if (DateTime.TryParse(hotTime.SectionDateTimeFormat[0].StartFormat, out startTime) &&
                        DateTime.TryParse(hotTime.SectionDateTimeFormat[0].EndFormat, out endTime) &&
                        _dicHotTimeEvent.ContainsKey(hotTime.EventCommandType) )
                    {
                        sHotTimeEvent time = _dicHotTimeEvent[hotTime.EventCommandType];
                        // Details appear when the event's overall window contains now, but the
                        // shadow is lifted only when the first section's window also contains now,
                        // so an event between sections shows its values behind the shadow.
                        if (hotTime.StartDateTime <= DateTime.Now && hotTime.EndDateTime >= DateTime.Now)
                        {
                            if (startTime <= DateTime.Now && endTime >= DateTime.Now) {
                                time.tmLocked.Hide();
                            }

                            SetBuffValue(time, hotTime);
                            SetBuffApplyPos(time, hotTime);
                            SetBuffTime(time, hotTime, startTime, endTime);
                        }
                    }
                }
            }
        }

        void SetBuffLocked(sHotTimeEvent hotTimeEvent_)
        {
            hotTimeEvent_.tmLocked.gameObject.Show();
            string strDefault = MonoSingleton<TableManager>.inst.GetTxtMessage(25223);
            hotTimeEvent_.txtValue.text = strDefault;
            hotTimeEvent_.txtApplyPos.text = strDefault;
            hotTimeEvent_.txtTime.text = strDefault;
        }

        void SetBuffValue(sHotTimeEvent hotTimeEvent_, RealTimeEventSystemData hotTimeData_)
        {
            // Rate is scaled to a whole percent with truncation, e.g. 0.5 becomes 50 and the text
            // "+50%".
            int rate = (int)(hotTimeData_.Rate * 100);
            string strValue = "+" + rate.ToString() + "%";
            hotTimeEvent_.txtValue.text = strValue;
        }

        void SetBuffApplyPos(sHotTimeEvent hotTimeEvent_, RealTimeEventSystemData hotTimeData_)
        {
            hotTimeEvent_.txtApplyPos.text = hotTimeData_.Message;
        }

        void SetBuffTime(sHotTimeEvent hotTimeEvent_, RealTimeEventSystemData hotTimeData_, DateTime dtStartTime_, DateTime dtEndTime_)
        {
            // The day comes from the event's overall start or end date, while hour and minute come
            // from the parsed section times.
            string strStartTime = GetBuffTime(hotTimeData_.StartDateTime.Day, dtStartTime_);
            string strEndTime = GetBuffTime(hotTimeData_.EndDateTime.Day, dtEndTime_);
            // Example: day 3 at 09:05 to day 4 at 18:30 gives "03", the day suffix, " 09 : 05", a
            // line break, then " ~ 04", the suffix and " 18 : 30".
            hotTimeEvent_.txtTime.text = strStartTime + "\n ~ " + strEndTime;

        }

        string GetBuffTime(int day_, DateTime buffDateTime_)
        {
            var txt = new StringBuilder();
            // Builds a two-digit day, the table day suffix, a space, a two-digit hour, " : " and a
            // two-digit minute.
            txt.Append(day_.ToString("00"));
            txt.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(25226)); //"일"
            txt.Append(" ");
            txt.Append(buffDateTime_.Hour.ToString("00"));
            txt.Append(" : ");
            txt.Append(buffDateTime_.Minute.ToString("00"));
            return txt.ToString();
        }
        
        //------------------------------------------------------------------------------
        // Btn
        //------------------------------------------------------------------------------
        private void OnClick_BtnClose()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
        }
    }

}
