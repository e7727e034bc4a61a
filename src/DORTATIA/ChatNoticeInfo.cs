/*
 * Loads chat notice entries into a multi-key table by index, so several notice types can share one
 * index, and finds the entry for a given type and index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
	public class ChatNoticeInfoData
	{
		public eChatInfo ChatInfoType;
		public int 		index;
		public string 	name;
		public string	grade;
	}

	public class ChatNoticeInfo : CSVLoaderMultiKey<ChatNoticeInfoData>
	{
		public ChatNoticeInfo()
			: base("ChatNoticeInfo", "Data/BaseLoadInfo")
		{
		}

		#region override function
		public override void SetData (ref string[] columns_)
		{
			int idx = 0;
			ChatNoticeInfoData info = new ChatNoticeInfoData ();
			
			info.ChatInfoType	= ParseEnum<eChatInfo>(columns_[idx++], true);
			info.index			= ParseInt(columns_[idx++]);
			info.name			= ParseString(columns_[idx++], false);
			info.grade			= ParseString(columns_[idx++], false);

			_dictionary.Add (info.index, info);
		}
		#endregion

		/// <summary>
		/// Takes all rows stored under index_ and returns the first whose ChatInfoType matches. It
		/// returns null when the index has no rows or none match, and with two rows of one type
		/// under one index the earlier one wins.
		/// </summary>
		public ChatNoticeInfoData GetChatNoticeInfoData(eChatInfo ChatInfoType_, int index_)
		{
			List<ChatNoticeInfoData> chatNoticeInfoDataList = GetData (index_);
			if(chatNoticeInfoDataList == null || chatNoticeInfoDataList.Count <= 0)
				return null;

			for (int i = 0; i < chatNoticeInfoDataList.Count; i++) 
			{
				if(chatNoticeInfoDataList[i].ChatInfoType == ChatInfoType_)
					return chatNoticeInfoDataList[i];
			}

			return null;
		}
	}
}
