/*
 * Caches, on Awake, the current stage's data and its matching text-table entry for derived result
 * panels to read.
 */
using UnityEngine;

namespace DORTATIA {
	public class UIPanel_StageResultBase : UIPanel {
		protected StageInfoData			_curStageInfoData;
		protected Txt_StageInfoData		_curTxtStageInfoData;

		protected override void Awake() {
			base.Awake();

			_curStageInfoData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			// Must run after the assignment above, since the lookup is keyed by its Stage_Index.
			_curTxtStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(_curStageInfoData.Stage_Index);
		}
	}
}
