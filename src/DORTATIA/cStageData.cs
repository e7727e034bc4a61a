/*
 * Describes one stage entry. Setup stores its type, zone and stage index and fetches the matching
 * StageInfoData and text rows from TableManager, and the getters expose them.
 */
using UnityEngine;

namespace DORTATIA
{
	[System.Serializable]
	public class cStageData
	{
		public STAGE_TYPE StageType
		{
			get{ return _stageType; }
		}

		public int ZoneIndex
		{
			get { return _zoneIndex; }
		}

		public int StageIndex
		{
			get { return _stageIndex; }
		}

		public StageInfoData StageInfoData
		{
			get { return _stageInfoData; }
		}

		public Txt_StageInfoData StageTxtInfoData
		{
			get { return _stageTxtInfoData; }
		}

		public bool IsBlank
		{
			// A stage index of zero marks an unused entry, and a new instance is in that state
			// until Setup runs.
			get { return _stageIndex == 0; }
		}

		public void Setup( int zoneIndex_, int stageIndex_, STAGE_TYPE stageType_ )
		{
			_stageType = stageType_;
			_zoneIndex = zoneIndex_;
			_stageIndex = stageIndex_;
			// Both table rows are looked up by stage index alone; the zone index is only stored.
			_stageInfoData = TableManager.inst.GetStageInfoData( stageIndex_ );
			_stageTxtInfoData = TableManager.inst.GetTxt_StageInfoData( stageIndex_ );
		}

		//--------------------------------------------------------
		[SerializeField]
		protected STAGE_TYPE	_stageType;
		[SerializeField]
		protected int			_zoneIndex;
		[SerializeField]
		protected int			_stageIndex;
		[SerializeField]
		protected StageInfoData _stageInfoData;
		[SerializeField]
		protected Txt_StageInfoData	_stageTxtInfoData;
	}

}
