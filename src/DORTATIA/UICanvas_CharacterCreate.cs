/*
 * Drives the character-creation screen: it registers itself with the UI manager, then loads the
 * sprite atlas and the character-create panel, reveals the panel, shows character selection and
 * the environment, and only then removes the loading screen and enables the back button. Each
 * start-up step waits for the previous coroutine to finish. Update handles Escape or a forced back
 * press by running the top action of the back-button stack, or asking to quit when that stack is
 * empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UICanvas_CharacterCreate : UICanvas
	{
		public UIPanel_CharacterCreate PanelCharacterCreate
		{
			get
			{
				// Valid only after Start has added the panel to _dictPanel; the as cast yields
				// null if the stored panel is another type.
				return this._dictPanel[eUIPanelType.CharacterCreate] as UIPanel_CharacterCreate;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// FindObjectOfType returns the first loaded instance of this type, which need not be
			// this one if several exist.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasCharacterCreate = (UnityEngine.Object.FindObjectOfType(typeof(UICanvas_CharacterCreate)) as UICanvas_CharacterCreate);
		}

		private IEnumerator Start()
		{
			yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSpriteAtlas());
			UIPanel obj_Panel = null;
			// The callback copies the loaded panel into obj_Panel so the following steps can use
			// it once this coroutine completes.
			yield return base.StartCoroutine(this.LoadPanelPrefabAsync(eUIPanelType.CharacterCreate, delegate(UIPanel panel_)
			{
				obj_Panel = panel_;
				return;
			}));
			this._dictPanel.Add(eUIPanelType.CharacterCreate, obj_Panel);
			// Zero scale keeps the panel invisible while its Load coroutine runs; scale is set
			// back to one just before Show.
			obj_Panel.LocalScale = Vector3.zero;
			yield return base.StartCoroutine(obj_Panel.Load(new object[0]));
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForEndOfFrame();
			obj_Panel.LocalScale = Vector3.one;
			obj_Panel.Show();
			yield return base.StartCoroutine(this.PanelCharacterCreate.ShowSelectCharacter());
			yield return base.StartCoroutine(MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCharacterCreate.ShowEnvironment());
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForEndOfFrame();
			// The loading screen is removed only after the panel and environment are shown, so the
			// player never sees a half-built screen.
			yield return base.StartCoroutine(MonoSingleton<SceneManager, DontDestroyable>.inst.DestroyLoadingScreen());
			yield return new WaitForEndOfFrame();
			MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
			yield break;
		}

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) || MonoSingleton<UIManager, DontDestroyable>.inst.IsForceBackButton)
			{
				// All four checks must pass: no packet in flight, no waiting popup, back button
				// enabled, and scene loading finished.
				if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && !MonoSingleton<UIManager, DontDestroyable>.inst.IsWaitingPopup && MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton && MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd())
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.ForceOutBackButton();
					// The back button stays disabled while the action runs and is enabled again
					// afterwards.
					MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
					if (this._stackBackButton.IsNullOrEmpty<Action>())
					{
						// With nothing stacked, a two-button popup opens, and only its last
						// callback quits the application.
						this.ShowTwoButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12167), null, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12095), null, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069), delegate
						{
							Application.Quit();
							return;
						});
					}
					else
					{
						// Peek leaves the top action on the stack rather than removing it.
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
