/*
 * When the logo canvas wakes, resets Time.timeScale to 1 and initializes a manager singleton,
 * bypassing UICanvas.Awake.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
    public class UICanvas_Logo : UICanvas
    {
		//---------------------------------------------------------------------------------------
		protected override void Awake()
		{
			Time.timeScale = 1f;

			MonoSingleton<IGAWorksManager, DontDestroyable>.inst.Initialize();
		}
	}
}
