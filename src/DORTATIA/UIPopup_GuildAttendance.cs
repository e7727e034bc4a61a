/*
 * Fills a popup with one entry per row of the guild attendance reward table and closes it through
 * the lobby canvas when the confirm button is pressed. Awake caches the mask, grid and button and
 * hides the mask. Show reveals the mask again. SetUp runs once, from Start, and reuses entries
 * kept in a list, creating new ones only when the table has more rows than the list.
 */
using System.Collections.Generic;
using Packet;

using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_GuildAttendance : UIControl
    {
        private Transform _tmMask;
        private Transform _tmContent;
        private Button _btnClose;

        /// <summary>
        /// Entries are reused by position on each fill, and the list only grows.
        /// </summary>
        private List<UIEntry_GuildAttendance> _ListAttendReward = new List<UIEntry_GuildAttendance>();



        // UNITY CALLBACKS

        protected override void Awake()
        {
            base.Awake();

            _tmMask = Find("Panel_Popup/Mask");
            _tmContent = Find("Panel_Popup/Mask/Grid");
            _btnClose = Find("Panel_Popup/Button_Confirm").GetComponent<Button>();

            _btnClose.onClick.AddListener(OnClick_BtnClose);

            // The grid under the mask stays hidden until Show runs.
            _tmMask.Hide();
        }

        protected override void Start()
        {
            base.Start();

            SetUp();
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
            _tmMask.Show();
        }

        private void SetUp()
        {
            int idx = 0;

            Dictionary<int, Txt_Guild_AttendanceRewardInfoData>.Enumerator etr = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILD_ATTENDANCE_REWARD.GetEnumerator();

            while (etr.MoveNext())
            {
                // For example, if the list holds 2 entries and the table has 3 rows, the pass with
                // idx 2 creates and adds the third entry.
                if (idx >= _ListAttendReward.Count)
                {
                    UIEntry_GuildAttendance guildRewardEntry = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_GuildAttendance>();
                    guildRewardEntry.transform.SetParent(_tmContent);
                    guildRewardEntry.transform.ResetScale();
                    guildRewardEntry.transform.ResetRotation();
                    guildRewardEntry.name = "item" + "_" + idx;

                    _ListAttendReward.Add(guildRewardEntry);
                }

                _ListAttendReward[idx].Show();
                // Each entry receives its table key and looks up its own reward data from it.
                _ListAttendReward[idx].SetUp(etr.Current.Key);
                idx++;
            }
        }

        private void OnClick_BtnClose()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }
    }
}
