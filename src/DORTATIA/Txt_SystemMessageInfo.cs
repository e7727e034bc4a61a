using System.Collections.Generic;
using Packet;
using Packet.Base;

namespace DORTATIA
{
    public class Txt_SystemMessageInfoData
    {
        public int Index;
        public ePacketId PacketId;
        public string ResultCode;
        public string Message;
    }

    /// <summary>
    /// Multi-key: one packet id maps to several result-code messages.
    /// </summary>
    public class Txt_SystemMessageInfo : CSVLoaderMultiKey<Txt_SystemMessageInfoData>
    {
        public Txt_SystemMessageInfo() : 
            base("Txt_SystemMessageInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] column_)
        {
            int column = 0;

            Txt_SystemMessageInfoData data = new Txt_SystemMessageInfoData();
            data.Index = ParseInt(column_[column++]);
            data.PacketId = ParseEnum<ePacketId>(column_[column++], true);
            // Rows whose packet id does not parse (default 0, which no packet has) are dropped before
            // the rest of the row is read.
            if (data.PacketId == default(ePacketId))
                return;

            // ResultCode is kept raw so it can be compared with the ToString of the result enum.
            data.ResultCode = column_[column++];
            data.Message = ParseString(column_[column++], true);
            
            // Grouped by packet id cast to int, not by Index.
            _dictionary.Add((int)data.PacketId, data);
        }

        /// <summary>
        /// 서버의 결과 코드에 대응되는 메세지 출력
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pkt_"></param>
        /// <param name="resultCode_"></param>
        /// <returns></returns>
        public string GetMessage<T>(IPacket pkt_, T resultCode_)
        {
            // If no message matches, the result code's own name is returned, so the result is
            // never null.
            string result = resultCode_.ToString();

            List<Txt_SystemMessageInfoData> mssages = GetData((int)pkt_.GetPacketId());
            if (mssages.IsNullOrEmpty())
                return result;

            // The first matching row wins when a result code repeats.
            Txt_SystemMessageInfoData message = mssages.Find(data => data.ResultCode == result);
            if (message == null)
                return result;

            // The table index is appended for reference. For example, index 12 with message "Fail"
            // gives "Fail (12)".
            return message.Message + " (" + message.Index + ")"; 
        }
    }
}
