/*
 * Summarises a guild: serial, name, level, emblem, free-join flag, buff level, skill slots, member
 * count, status, and master account and nickname. Copy overwrites one instance with another's
 * values, and the companion list type starts empty.
 */
using System;
using System.Collections.Generic;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class CommonOpponentSummaryGuildData
    {
        public long Guild_SN { get; set; }
        public string GuildName { get; set; }
        public int GuildLevel { get; set; }
        public int Emblem { get; set; }
        public bool FreeJoin { get; set; }
        public int GuildBuffLevel { get; set; }
        public GuildSkillSlotData GuildSkillSlotData { get; set; }
        public int GuildMemberCount { get; set; }
        public eGuildStatus GuildStatus { get; set; }
        public long GuildMasterAccountSN { get; set; }
        public string GuildMasterNickName { get; set; }

        public CommonOpponentSummaryGuildData()
        {
            // The skill slot object is created once here. Initialize and Copy both reuse it rather
            // than replacing it.
            GuildSkillSlotData = new GuildSkillSlotData();

            Initialize();
        }

        public void Initialize()
        {
            Guild_SN = 0;
            GuildName = String.Empty;
            GuildLevel = 0;
            Emblem = 0;
            FreeJoin = false;
            GuildBuffLevel = 0;
            GuildSkillSlotData.Initialize();
            GuildMasterAccountSN = 0;
            GuildMasterNickName = String.Empty;
            GuildMemberCount = 0;
            // Status resets to eGuildStatus.Normal rather than to a Max value.
            GuildStatus = eGuildStatus.Normal;
        }

        /// <summary>
        /// Copies every field from rhs into this object. rhs is passed by ref but is only read.
        /// </summary>
        public void Copy(ref CommonOpponentSummaryGuildData rhs)
        {
            this.Guild_SN = rhs.Guild_SN;
            this.GuildName = rhs.GuildName;
            this.GuildLevel = rhs.GuildLevel;
            this.Emblem = rhs.Emblem;
            this.FreeJoin = rhs.FreeJoin;
            this.GuildBuffLevel = rhs.GuildBuffLevel;
            this.GuildMemberCount = rhs.GuildMemberCount;
            this.GuildMasterAccountSN = rhs.GuildMasterAccountSN;
            this.GuildMasterNickName = rhs.GuildMasterNickName;
            this.GuildStatus = rhs.GuildStatus;

            // Clears this object's own slot collection, then adds each key and value from rhs. The
            // two objects end up with separate collections holding the same keys.
            GuildSkillSlotData.Slot.Clear();
            foreach (KeyValuePair<string, GuildSkill> iter in rhs.GuildSkillSlotData.Slot)
            {
                GuildSkillSlotData.Slot.Add(iter.Key, iter.Value);
            }
        }
    }

    public class CommonOpponentSummaryGuildDataList : List<CommonOpponentSummaryGuildData>
    {


        /// <summary>
        /// The constructor calls Initialize, which clears the list, so a new list starts empty.
        /// </summary>
        public CommonOpponentSummaryGuildDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }

}
