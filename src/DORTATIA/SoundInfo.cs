using UnityEngine;

namespace DORTATIA
{
    /// @ 사운드 정보
    public class SoundInfoData
    {
        /// @ 사운드 정보
        public int Sound_Index; /// @ 사운드 인덱스
        public eSoundLayerType Layer_Type; /// @ 종류 
        public eSoundUseType Use_Type; /// @ 사용 타입 
        public eSoundLoopType Loop_Type; /// @ 순환 종류 
        public string Resource; /// @ 리소스 
        public float Start_Delay; /// @ 재생 딜레이 
        public float Volume; /// @ 볼륨 
        public float Pitch; /// @ 피치 
    }

    /// <summary>
    /// Single-key table with one row per sound index.
    /// </summary>
    public class SoundInfo : CSVLoader<SoundInfoData>
    {
        public SoundInfo() : base("SoundInfo", "Data/BaseLoadInfo") { }

        /// <summary>
        /// Enum columns use ParseEnum, so sheet cell text has to match the enum names.
        /// </summary>
        public override void SetData(ref string[] column_)
        {
            int nIndex = 0;
            SoundInfoData data = new SoundInfoData();
            data.Sound_Index = ParseInt(column_[nIndex++]); /// @ 사운드 인덱스
            data.Layer_Type = ParseEnum<eSoundLayerType>(column_[nIndex++]); /// @ 레이어 타입
            data.Use_Type = ParseEnum<eSoundUseType>(column_[nIndex++]); /// @ 사용 타입

            data.Loop_Type = ParseEnum<eSoundLoopType>(column_[nIndex++]); /// @ 순환 종류
            data.Resource = ParseString(column_[nIndex++]); /// @ 리소스
            data.Start_Delay = ParseFloat(column_[nIndex++]); /// @ 재생 딜레이
            data.Volume = ParseFloat(column_[nIndex++]); /// @ 볼륨

            data.Pitch = ParseFloat(column_[nIndex++]); /// @ 피치
            
            _dictionary.Add(data.Sound_Index, data);
        }
    }
}
