/*
 * Shows the guild's stat buffs during a stage. Awake binds the slots Slot_01 to Slot_03 to buff
 * types 0 to 2. Start then fills each slot from DataManager's guild buff dictionary and hides any
 * slot whose buff is absent or null.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;
using DataType = Packet.DataType;
using System.Collections.Generic;
using System.Text;

namespace DORTATIA
{
	public class UIPanel_StageGuildBuff : UIPanel 
	{
		struct sGuildBuff
		{
			public Transform	tmGroup;
			public Text			txtValue;
		}

		Dictionary<DataType.eGuildBuff,sGuildBuff> 		_dicGuildBuff = new Dictionary<DataType.eGuildBuff, sGuildBuff>();

		protected override void Awake()
		{
			base.Awake();

			for(int i = 0; i < 3; i++)
			{
				string path = "Group_GuildBuff/Slot_0" + (i+1).ToString();

				sGuildBuff stGuildBuff;

				// Each slot's group transform is kept so the whole slot can be hidden, and its
				// Text_Buff child holds the value.
				stGuildBuff.tmGroup = Find(path);
				stGuildBuff.txtValue = stGuildBuff.tmGroup.Find<Text>( "Text_Buff" );

				// The slot position decides the buff type: Slot_01 is buff type 0, Slot_02 is type
				// 1, and so on.
				DataType.eGuildBuff guildBuffType = (DataType.eGuildBuff)i;

				if(false == this._dicGuildBuff.ContainsKey(guildBuffType))
					this._dicGuildBuff.Add(guildBuffType, stGuildBuff);
			}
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
		}

		void SetUp()
		{
			var it = this._dicGuildBuff.GetEnumerator();

			while(it.MoveNext())
			{
				DataType.eGuildBuff guildBuffType = it.Current.Key;
				sGuildBuff buffValue = it.Current.Value;

				// The buff dictionary is keyed by the enum's number as a string, so buff type 1 is
				// looked up as "1".
				string index = ((int)guildBuffType).ToString();

				if(DataManager.inst.DIC_GUILD_BUFF_DATA.ContainsKey(index))
				{
					Packet.Data.GuildBuffData buffData = DataManager.inst.DIC_GUILD_BUFF_DATA[index];

					// A key that maps to a null entry is treated like a missing buff and the slot
					// is hidden.
					if(null == buffData)
					{
						buffValue.tmGroup.gameObject.Hide();
						continue;
					}

					buffValue.txtValue.text = GetBuffValue(guildBuffType, buffData);
					
					buffValue.tmGroup.gameObject.Show();

				}
				else
				{
					buffValue.tmGroup.gameObject.Hide();
				}
			}
		}

		/// <summary>
		/// Builds the label for the buff type, then " + ", the value and a percent sign. A
		/// BuffValue of 5 gives the label followed by " + 5%". A type outside the three cases gets
		/// no label.
		/// </summary>
		string GetBuffValue(DataType.eGuildBuff guildBuffType_, Packet.Data.GuildBuffData guildBuffData_)
		{
			StringBuilder sbStr  = new StringBuilder ();

			switch(guildBuffType_)
			{
				case DataType.eGuildBuff.HP:
					sbStr.Append(TableManager.inst.GetTxtMessage(20495));
					break;

				case DataType.eGuildBuff.ATK:
					sbStr.Append(TableManager.inst.GetTxtMessage(20496));
					break;

				case DataType.eGuildBuff.DEF:
					sbStr.Append(TableManager.inst.GetTxtMessage(20497));
					break;
			}

			sbStr.Append(" + ");
			sbStr.Append(guildBuffData_.BuffValue.ToString());
			sbStr.Append("%");

			return sbStr.ToString();
		}

	}
}
