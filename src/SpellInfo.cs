/*
 * Loads the spell table into SpellInfoData rows keyed by spell index and returns a row by index,
 * or null when the index is absent. Most columns are kept as raw strings; only the index, value
 * and overlap count are parsed as integers.
 */
using UnityEngine;

/// @ 스펠 정보
public class SpellInfoData
{
    /// @ 스펠 정보
    public int Spell_Index;    /// @ 스펠 인덱스
    public string Name; /// @ 명칭
    public string Des; /// @ 설명
    public string Icon; /// @ 아이콘
    public string Category_Type; /// @ 분류
    public string Effect_Type; /// @ 효과 종류
    public string Damage_Type; /// @ 수치 종류
    public string Apply_Type; /// @ 적용 타입
    public string Calculate_Type; /// @ 계산 타입
    public string WeaponGroup; /// @ 무기 그룹
    public int Value; /// @ 수치
    public int Overlap_Count; /// @ 중첩 횟수
    public string ReleaseType; /// @ 해제 타입
    public string Reaction_Ani; /// @ 기본 반응 애니메이션
    public string Create_FX_Resource_Position; /// @ 연출 리소스 위치
    public string Create_FX; /// @ 진입 연출
    public string Create_Sound; /// @ 진입 사운드
    public string Keep_FX_Resource_Position; /// @ 연출 리소스 위치
    public string Keep_FX; /// @ 지속 연출
    public string Keep_Sound; /// @ 지속 사운드
    public string Apply_FX_Resource_Position; /// @ 연출 리소스 위치
    public string Apply_FX; /// @ 적용 연출
    public string Apply_Sound; /// @ 적용 사운드
}

public class SpellInfo : CSVLoader<SpellInfoData>
{
    public SpellInfo() : base("SpellInfo", "Data/BaseLoadInfo") { }

    /// <summary>
    /// Reads 24 columns in fixed order: the index at 0 and nine text columns after it, then Value
    /// at 10 and Overlap_Count at 11. The last twelve text columns hold the release type, the
    /// reaction animation and the create, keep and apply effect groups.
    /// </summary>
    public override void SetData(ref string[] _stat)
    {
        int nIndex = 0;
        SpellInfoData data = new SpellInfoData();
        // int.Parse throws FormatException on an empty or non-numeric cell, so these three integer
        // columns must always be filled.
        data.Spell_Index = int.Parse(_stat[nIndex++]);
        data.Name = _stat[nIndex++];
        data.Des = _stat[nIndex++];
        data.Icon = _stat[nIndex++];
        data.Category_Type = _stat[nIndex++];
        data.Effect_Type = _stat[nIndex++];
        data.Damage_Type = _stat[nIndex++];
        data.Apply_Type = _stat[nIndex++];
        data.Calculate_Type = _stat[nIndex++];
        data.WeaponGroup = _stat[nIndex++];
        data.Value = int.Parse(_stat[nIndex++]);
        data.Overlap_Count = int.Parse(_stat[nIndex++]);
        data.ReleaseType = _stat[nIndex++];
        data.Reaction_Ani = _stat[nIndex++];
        data.Create_FX_Resource_Position = _stat[nIndex++];
        data.Create_FX = _stat[nIndex++];
        data.Create_Sound = _stat[nIndex++];
        data.Keep_FX_Resource_Position = _stat[nIndex++];
        data.Keep_FX = _stat[nIndex++];
        data.Keep_Sound = _stat[nIndex++];
        data.Apply_FX_Resource_Position = _stat[nIndex++];
        data.Apply_FX = _stat[nIndex++];
        data.Apply_Sound = _stat[nIndex++];
        
        _dictionary.Add(data.Spell_Index, data);
    }

    /// <summary>
    /// Returns the row for Spell_Index, or null when no row has that index, so callers must check
    /// for null.
    /// </summary>
    public SpellInfoData GetSpellInfoData(int Spell_Index)
    {
        SpellInfoData data = null;
        if(_dictionary.ContainsKey(Spell_Index) && _dictionary.TryGetValue(Spell_Index, out data))
            return data;
        
        return null;
    }
}
