/*
 * Skill record subcategories, grouped by eSkillRecordCategory name prefix and numbered in one
 * unbroken run from 0, so Max 33 is the count.
 */
namespace Packet.Define
{
    public enum eSkillRecordSubCategory
    {
        /// <summary>
        /// Each of the first four blocks holds an All entry plus the six weapon types also listed
        /// in eItemRecordSubCategory.
        /// </summary>
        Special1_All = 0,
        Special1_ArcaneSword = 1,
        Special1_PsychicBow = 2,
        Special1_BlazePistol = 3, 
        Special1_MentalStaff = 4,
        Special1_DualBlade = 5,
        Special1_EnergyGauntlet = 6,
        Special2_All = 7,
        Special2_ArcaneSword = 8,
        Special2_PsychicBow = 9,
        Special2_BlazePistol = 10,
        Special2_MentalStaff = 11,
        Special2_DualBlade = 12,
        Special2_EnergyGauntlet = 13,
        Normal1_All = 14,
        Normal1_ArcaneSword = 15,
        Normal1_PsychicBow = 16,
        Normal1_BlazePistol = 17, 
        Normal1_MentalStaff = 18,
        Normal1_DualBlade = 19, 
        Normal1_EnergyGauntlet = 20,
        Normal2_All = 21,
        Normal2_ArcaneSword = 22,
        Normal2_PsychicBow = 23,
        Normal2_BlazePistol = 24,
        Normal2_MentalStaff = 25, 
        Normal2_DualBlade = 26, 
        Normal2_EnergyGauntlet = 27,
        /// <summary>
        /// Each All value is seven times its category value: Normal2 is 3, so Normal2_All is 21,
        /// and Normal3 at 4 gives 28, followed by four material entries.
        /// </summary>
        Normal3_All = 28,
        Normal3_EvolvementMaterial = 29,
        Normal3_MakingMaterial = 30,
        Normal3_ReinforceMaterial = 31,
        Normal3_TranscendMaterial = 32,
        Max = 33,
    }
}
