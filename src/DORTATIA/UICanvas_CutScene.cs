/*
 * Holds the cut-scene panel, found by child name on Awake, and registers itself with the UI
 * manager. Update handles Escape or a forced back press under the same four conditions as the
 * other canvases, but an empty back-button stack exits the cut scene instead of asking to quit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UICanvas_CutScene : UICanvas
	{
		public UIPanel_CutScene PanelCutScene { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasCutScene = (UnityEngine.Object.FindObjectOfType(typeof(UICanvas_CutScene)) as UICanvas_CutScene);
			// PanelCutScene is null if no child named UI_Panel_CutScene exists, and the
			// empty-stack branch in Update would then fail.
			this.PanelCutScene = base.transform.Find<UIPanel_CutScene>("UI_Panel_CutScene");
		}

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) || MonoSingleton<UIManager, DontDestroyable>.inst.IsForceBackButton)
			{
				if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && !MonoSingleton<UIManager, DontDestroyable>.inst.IsWaitingPopup && MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton && MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd())
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.ForceOutBackButton();
					MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
					if (this._stackBackButton.IsNullOrEmpty<Action>())
					{
						this.PanelCutScene.OnClick_BtnExit();
					}
					else
					{
						// Peek runs the top action without removing it from the stack.
						Action action = this._stackBackButton.Peek();
						if (action != null)
						{
							action();
						}
					}
					MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
				}
			}
		}
	}
}
