/*
 * Loads slot unlock rules, one per level, parsing the unlock type and the target as enums and
 * storing each row under its Level. The rules are stored only, with no lookup method here beyond
 * the base loader.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	//' ==================================================
	//' class : CharacterSlotInfoData
	//' date   : 2015.04.10
	//' 캐릭터 슬롯 정보 클래스
	//' ==================================================
	public class CharacterSlotInfoData
	{
		public int                   Level;                        // 레벨
		public eOpenSlotType         OpenSlot_Type;			       // 슬롯 해금 타입
		public int                   OpenSlot_Value;	           // 슬롯 해금 타입값
		public eOpenSlotTarget       OpenSlot_Target;	           // 슬롯 타겟
		public int                   OpenSlot_Count;	           // 슬롯 갯수

	}

	//' ==================================================
	//' class : CharacterSlotInfo
	//' date   : 2015.04.10
	//' 캐릭터 슬롯 정보 Loader
	//' ==================================================
	public class CharacterSlotInfo : CSVLoader<CharacterSlotInfoData>
    {
		public CharacterSlotInfo()
			: base("CharacterSlotInfo", "Data/BaseLoadInfo")
		{
		}

		#region override function
		/// <summary>
		/// Reads five columns in order (level, unlock type, its value, target and count), and any
		/// later columns are ignored.
		/// </summary>
		public override void SetData (ref string[] columns_)
		{
			int idx = 0;

			CharacterSlotInfoData info  = new CharacterSlotInfoData ();
			info.Level                  = ParseInt( columns_[idx++] );
			info.OpenSlot_Type          = ParseEnum<eOpenSlotType> (columns_[idx++], true );
			info.OpenSlot_Value         = ParseInt( columns_[idx++] );
			info.OpenSlot_Target        = ParseEnum<eOpenSlotTarget> (columns_[idx++], true );
			info.OpenSlot_Count         = ParseInt( columns_[idx++] );

			idx++;

			// Level is the key, so only one unlock rule can exist per level, and a repeated level
			// makes Add throw.
			_dictionary.Add (info.Level, info);
		}
		#endregion
    }
}
