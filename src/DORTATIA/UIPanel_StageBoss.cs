/*
 * Shows a boss's group name and name, looked up by monster index in the monster text table.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UIPanel_StageBoss : UIPanel 
	{
		Text _txtGroupName = null;
		Text _txtBossName = null;
		
		protected override void Awake()
		{
			base.Awake();
			this._txtGroupName = Find<Text>("Text_BossGroupName");
			this._txtBossName = Find<Text>("Text_BossName");
		}
		
		public override void Show()
		{
			base.Show();
		}

		public void SetupBossName(int monsterIndex_)
		{
			// The looked-up data is used without a null check, so the index must exist in the
			// table.
			Txt_MonsterInfoData data = TableManager.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterIndex_);
			this._txtGroupName.text = data.Group_Name;
			this._txtBossName.text = data.Name;
		}
	}
}
