/*
 * Loads the RecordInfo_Skill table into records keyed by RecordIndex, dropping rows whose
 * SubCategoryIndex is 0. It answers two questions. The first is which record matches a skill at a
 * given reinforce level. The second is which grouped "_All" subcategory a record's weapon-specific
 * subcategory belongs to.
 */
using UnityEngine;
using System;

namespace DORTATIA
{
    public class RecordInfo_SkillData
    {
        public int                      RecordIndex;
        public eRecordSkillCategory     Category;
        public eRecordSkillSubCategory  SubCategory;
        public int                      SubCategoryIndex;
        public int                      SkillIndex;
        public int                      Reinforce;
        public int                      Index_Group;
    }

    public class RecordInfo_Skill : CSVLoader<RecordInfo_SkillData>
    {
        public RecordInfo_Skill()
            :base( "RecordInfo_Skill", "Data/BaseLoadInfo" )
        {
        }

        /// <summary>
        /// Same layout as the item records up to SubCategory, with the second column skipped,
        /// followed by SkillIndex, Reinforce and Index_Group, for eight columns in all.
        /// </summary>
        public override void SetData( ref string[] column_ )
        {
            int index = 0;
            RecordInfo_SkillData data = new RecordInfo_SkillData();

            data.RecordIndex = ParseInt( column_[ index++ ] );
            index++;
            data.SubCategoryIndex = ParseInt( column_[ index++ ] );

            // The method returns here before the remaining columns are parsed, so such rows need
            // not hold valid numbers there.
            if ( data.SubCategoryIndex.Equals( 0 ) ) return;

            data.Category = ParseEnum< eRecordSkillCategory >( column_[ index++ ] );
            data.SubCategory = ParseEnum< eRecordSkillSubCategory >( column_[ index++ ] );

            data.SkillIndex = ParseInt( column_[ index++ ] );            
            data.Reinforce = ParseInt( column_[ index++ ] );
            data.Index_Group = ParseInt( column_[ index++ ] );

            _dictionary.Add( data.RecordIndex, data );
        }

        /// <summary>
        /// Both SkillIndex and Reinforce must match. The scan visits every record, so the last
        /// match wins, and null is returned when nothing matches.
        /// </summary>
        public RecordInfo_SkillData GetDataBySkillIndex( int skillIndex_, int reinforce_ )
        {
            RecordInfo_SkillData result = null;

            _dictionary.Each( ( data_ ) => {
                if ( data_.Value.SkillIndex.Equals( skillIndex_ ) && data_.Value.Reinforce.Equals( reinforce_ ) )
                    result = data_.Value;
            } );
            return result;
        }

        /// <summary>
        /// Example: a record with SubCategory Special2_DualBlade maps to Special2_All, and
        /// Normal3_MakingMaterial maps to Normal3_All. Any subcategory not listed, including the
        /// _All values themselves, falls through to Max. It reads only its argument, so a null
        /// argument throws NullReferenceException.
        /// </summary>
        public eRecordSkillSubCategory GetRecordSkillSubCategoryAll( RecordInfo_SkillData recordInfoData_ )
        {
            switch ( recordInfoData_.SubCategory )
            {
            case eRecordSkillSubCategory.Special1_ArcaneSword:
            case eRecordSkillSubCategory.Special1_PsychicBow:
            case eRecordSkillSubCategory.Special1_BlazePistol:
            case eRecordSkillSubCategory.Special1_MentalStaff:
            case eRecordSkillSubCategory.Special1_DualBlade:
            case eRecordSkillSubCategory.Special1_EnergyGauntlet: return eRecordSkillSubCategory.Special1_All;
            case eRecordSkillSubCategory.Special2_ArcaneSword:
            case eRecordSkillSubCategory.Special2_PsychicBow:
            case eRecordSkillSubCategory.Special2_BlazePistol:
            case eRecordSkillSubCategory.Special2_MentalStaff:
            case eRecordSkillSubCategory.Special2_DualBlade:
            case eRecordSkillSubCategory.Special2_EnergyGauntlet: return eRecordSkillSubCategory.Special2_All;
            case eRecordSkillSubCategory.Normal2_ArcaneSword:
            case eRecordSkillSubCategory.Normal2_PsychicBow:
            case eRecordSkillSubCategory.Normal2_BlazePistol:
            case eRecordSkillSubCategory.Normal2_MentalStaff:
            case eRecordSkillSubCategory.Normal2_DualBlade:
            case eRecordSkillSubCategory.Normal2_EnergyGauntlet: return eRecordSkillSubCategory.Normal2_All;
            case eRecordSkillSubCategory.Normal3_EvolvementMaterial:
            case eRecordSkillSubCategory.Normal3_MakingMaterial: return eRecordSkillSubCategory.Normal3_All;
            }

            return eRecordSkillSubCategory.Max;
        }
    }

}
