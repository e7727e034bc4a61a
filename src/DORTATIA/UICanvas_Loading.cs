/*
 * Keeps the loading screen up while the first connection is made, then animates the loading bar
 * and starts loading the next scene.
 */
using System;
using System.Collections;
using UnityEngine;

namespace DORTATIA
{
	public class UICanvas_Loading : UICanvas
	{
		protected override void Awake()
		{
			base.Awake();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLoading = (UnityEngine.Object.FindObjectOfType(typeof(UICanvas_Loading)) as UICanvas_Loading);
			MonoSingleton<SceneManager, DontDestroyable>.inst.KeepLoadingScreen();
		}

		private IEnumerator Start()
		{
			yield return base.StartCoroutine(MonoSingleton<GameMain, DontDestroyable>.inst.FirstConnection_UDW());
			// Polls once per frame until the connection check passes, with no timeout.
			while (!MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.CheckUDW())
			{
				yield return null;
			}
			UIPanel_Loading panel = base.transform.Find<UIPanel_Loading>("UI_Panel_Loading");
			// The bar coroutine is started without waiting, so it runs alongside the loading-time
			// step.
			base.StartCoroutine(panel.ProcessLoadingBar());
			yield return base.StartCoroutine(MonoSingleton<SceneManager, DontDestroyable>.inst.ProcessLoadingTime());
			// The returned load handle goes to the panel, presumably for the bar to track
			// progress.
			panel.AsyncLoading = MonoSingleton<SceneManager, DontDestroyable>.inst.LoadNextScene();
			yield break;
		}
	}
}
