/*
 * Panel shown when a stage begins; on Show it resets its size delta.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPanel_StageBegin : UIPanel 
	{
		
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
		}
	}
}
