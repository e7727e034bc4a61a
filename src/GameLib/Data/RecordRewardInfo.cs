/*
 * Reward entry linking to records of one eRecordDataType; the constructor stores the caller's
 * LinkDataIndex array reference, so later changes to that array show here.
 */
using System;
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{	
	public class RecordRewardInfo
	{
		public RecordRewardInfo(int index, eRecordDataType linkDataType, int[] linkDataIndex, int mail_Index)
		{
			Index = index;
			LinkDataType = linkDataType;
			LinkDataIndex = linkDataIndex;
			Mail_Index = mail_Index;			
		}
		
		public int Index { get; set; }
		public eRecordDataType LinkDataType {get; set; }
		public int[] LinkDataIndex{ get; set; }
		public int Mail_Index{ get; set; }
	}
}
