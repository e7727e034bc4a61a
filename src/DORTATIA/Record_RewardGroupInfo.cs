/*
 * Holds two reward loaders. Record_RewardGroupInfo keeps one row per Index with a cost, icon,
 * count and mail index. Record_RewardInfo groups rows by Index and picks one of them by its
 * eRecordDataType.
 */
using System.Collections.Generic;

namespace DORTATIA
{
    public class Record_RewardGroupInfoData
    {
        public int Index;
        public int TradeCost;
        public string Reward_Icon;
        public string Reward_Count;
        public int Mail_Index;
    }

    public class Record_RewardGroupInfo : CSVLoader<Record_RewardGroupInfoData>
    {
        public Record_RewardGroupInfo()
            :base( "Record_RewardGroupInfo", "Data/BaseLoadInfo" )
        {
        }

        public override void SetData( ref string[] column_ )
        {
            int index = 0;
            Record_RewardGroupInfoData data = new Record_RewardGroupInfoData();

            data.Index = ParseInt( column_[ index++ ] );
            data.TradeCost = ParseInt( column_[ index++ ] );
            data.Reward_Icon = ParseString( column_[ index++ ] );
            // Reward_Icon and Reward_Count are kept as text through ParseString, unlike the
            // numeric columns around them.
            data.Reward_Count = ParseString( column_[ index++ ] );
            data.Mail_Index = ParseInt( column_[ index++ ] );

            _dictionary.Add( data.Index, data );
        }
    }

    public class Record_RewardInfoData
    {
        public int Index;
        public Packet.DataType.eRecordDataType LinkData;
        public int[] ArrLinkDataIndex;
        public int Mail_Index;
    }

    public class Record_RewardInfo : CSVLoaderMultiKey<Record_RewardInfoData>
    {
        public Record_RewardInfo()
            :base( "Record_RewardInfo", "Data/BaseLoadInfo" )
        {
        }

        public override void SetData( ref string[] fields_ )
        {
            int index = 0;
            Record_RewardInfoData data = new Record_RewardInfoData();

            data.Index = ParseInt( fields_[ index++ ] );
            data.LinkData = ParseEnum< Packet.DataType.eRecordDataType >( fields_[ index++ ] );
            // Twelve link indices are read from columns 2 through 13, so Mail_Index comes from
            // column 14 and a row needs 15 fields.
            data.ArrLinkDataIndex = new int[ 12 ];
            for( int i = 0; i < data.ArrLinkDataIndex.Length; ++i )
                data.ArrLinkDataIndex[ i ] = ParseInt( fields_[ index++ ] );
            data.Mail_Index = ParseInt( fields_[ index++ ] );

            _dictionary.Add( data.Index, data );
        }

        /// <summary>
        /// Adds a two-argument overload over the inherited GetData(int). An empty or missing group
        /// gives null. Within a group, List.Find returns the first row whose LinkData matches, or
        /// null if none does.
        /// </summary>
        public Record_RewardInfoData GetData( int index_, Packet.DataType.eRecordDataType linkDataType_ )
        {
            List< Record_RewardInfoData > data = GetData( index_ );

            if ( data.IsNullOrEmpty() ) return null;

            return data.Find( ( data_ ) => data_.LinkData == linkDataType_ );
        }
    }
}
