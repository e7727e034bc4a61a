/*
 * Loads the QuestInfo table into QuestInfoData records, grouping rows by Quest_Index through the
 * multi-key loader. The steps of one quest, told apart by Quest_Step, therefore sit under one key.
 */
using Packet.DataType;

namespace DORTATIA
{
    public class QuestInfoData
    {
        public int Quest_Index;
        public int Quest_Step;
        public eMissionRepeat RepeatType;
        public string Des;
        public eQuestProgressType ProgressType;
        public eQuestProgressGroup ProgressGroup;
        public int Progress_Target;
        public int Progress_Count;
        public int Mail_Index;
    }

    public class QuestInfo : CSVLoaderMultiKey<QuestInfoData>
    {
        public QuestInfo()
            : base("QuestInfo", "Data/BaseLoadInfo")
        {
        }        

        /// <summary>
        /// Nine columns in fixed order: the three type columns go through Util.ParseEnum and the
        /// numeric ones through int.Parse, which throws on a blank cell.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int _idx = 0;
            QuestInfoData data = new QuestInfoData();

            data.Quest_Index    = int.Parse(_stat[_idx++]);
            data.Quest_Step     = int.Parse(_stat[_idx++]);
            data.RepeatType     = Util.ParseEnum<eMissionRepeat>(_stat[_idx++], false);
            data.Des            = _stat[_idx++];
            data.ProgressType   = Util.ParseEnum< eQuestProgressType >(_stat[_idx++], false);
            data.ProgressGroup  = Util.ParseEnum< eQuestProgressGroup >(_stat[_idx++], false);
            data.Progress_Target= int.Parse(_stat[_idx++]);
            data.Progress_Count = int.Parse(_stat[_idx++]);
            data.Mail_Index     = int.Parse(_stat[_idx++]);

            _dictionary.Add(data.Quest_Index, data);
        }
    }
}
