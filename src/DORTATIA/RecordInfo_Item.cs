/*
 * Loads the RecordInfo_Item table, keeping only rows with a nonzero SubCategoryIndex, and lets
 * callers find a record by the item it refers to.
 */
using UnityEngine;
using System;

namespace DORTATIA
{
    public class RecordInfo_ItemData
    {
        public int                  RecordIndex;
        public eRecordItemCategory    Category;
        public eRecordItemSubCategory SubCategory;
        public int                  SubCategoryIndex;
        public int                  ItemIndex;
    }

    public class RecordInfo_Item : CSVLoader< RecordInfo_ItemData >
    {
        public RecordInfo_Item()
            :base( "RecordInfo_Item", "Data/BaseLoadInfo" )
        {
        }

        public override void SetData( ref string[] column_ )
        {
            int index = 0;
            RecordInfo_ItemData data = new RecordInfo_ItemData();

            data.RecordIndex = ParseInt( column_[ index++ ] );
            // The second column is skipped without being read, so SubCategoryIndex comes from the
            // third.
            index++;
            data.SubCategoryIndex = ParseInt( column_[ index++ ] );

            // A row with SubCategoryIndex 0 returns before Category, SubCategory and ItemIndex are
            // parsed, and is not stored.
            if( data.SubCategoryIndex.Equals( 0 ) )
                return;

            data.Category = ParseEnum< eRecordItemCategory >( column_[ index++ ] );
            data.SubCategory = ParseEnum< eRecordItemSubCategory >( column_[ index++ ] );
            data.ItemIndex = ParseInt( column_[ index++ ] );

            _dictionary.Add( data.RecordIndex, data );
        }

        /// <summary>
        /// Scans every record without stopping early, so when several share an ItemIndex the last
        /// one visited is returned; null means no match.
        /// </summary>
        public RecordInfo_ItemData GetDataByItemIndex( int index_ )
        {
            RecordInfo_ItemData result = null;

            _dictionary.Each( ( data_ ) => {
                if( data_.Value.ItemIndex.Equals( index_ ) )
                    result = data_.Value;
            });
            return result;
        }

    }
}
