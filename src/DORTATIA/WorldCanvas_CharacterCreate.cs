/*
 * Shows a lobby environment and one character model at a time, chosen by costume index. A model is
 * loaded only on its first request by LoadCharacter, parented under the character root node and
 * cached in a dictionary keyed by costume index; later requests hide and show the cached models
 * instead of loading again. UpdateCharacterType and UpdateCharacterCostume share one loading flag,
 * so a request that arrives while another is still loading is dropped, not queued. Awake has to
 * run before the Show coroutines, because it creates the cache and finds the root node they use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	/// <summary>
	/// 캐릭터 생성 캔버스
	/// </summary>
	public class WorldCanvas_CharacterCreate : WorldCanvas 
	{
		/// <summary>
		/// 모델 게임 오브젝트
		/// </summary>
		private Dictionary<int, GameObject> _dictCostumeObject;

		/// <summary>
		/// 캐릭터 생성 루트
		/// </summary>
		private Transform _tmCharacterRoot;

		/// <summary>
		/// 현재 코스튬 인덱스
		/// </summary>
		private int _curCostumeIndex;

		/// <summary>
		/// 캐릭터 로딩 플래그
		/// </summary>
		private bool _isLoadingCharacter;

		protected override void Awake()
		{
			base.Awake();
			
			// Registers the canvas with WorldManager; FindObjectOfType returns the first instance
			// it finds, which is this one when the scene holds a single such canvas.
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCharacterCreate = FindObjectOfType(typeof(WorldCanvas_CharacterCreate)) as WorldCanvas_CharacterCreate;

			Transform trCanvas = this.transform;
			this._dictCostumeObject = new Dictionary<int, GameObject>();
			this._tmCharacterRoot = trCanvas.Find("Node_CharacterRoot");
			// -1 means that no model is shown yet; it is never used as a key while the cache is
			// empty, because the hide steps below only run on a non-empty cache.
			this._curCostumeIndex = -1;
			
			this._isLoadingCharacter = false;
		}

		/// <summary>
		/// 환경 보여주기
		/// </summary>
		/// <returns>The environment.</returns>
		public IEnumerator ShowEnvironment()
		{
			// Waits until the environment for the current scene name has finished loading, then
			// makes an instance of it and parents that instance to this canvas.
			yield return this.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEnvironment(Application.loadedLevelName));
			var envLobby = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEnvironment<WorldEnv_Lobby>(Application.loadedLevelName);
			envLobby.SetParent(this.transform);
		}

		/// <summary>
		/// 선택 캐릭터 보여주기
		/// </summary>
		/// <returns>The select character.</returns>
		/// <param name="costumeIndex_">Costume index_.</param>
		/// <param name="charType_">Char type_.</param>
		public IEnumerator ShowSelectCharacter(int costumeIndex_, eCharacterType charType_)
		{
			yield return this.StartCoroutine(this.UpdateCharacterType(costumeIndex_));
		}

		/// <summary>
		/// 선택 코스튬 보여주기
		/// </summary>
		/// <returns>The select costume.</returns>
		/// <param name="costumeIndex_">Costume index_.</param>
		public IEnumerator ShowSelectCostume(int costumeIndex_)
		{
			yield return this.StartCoroutine(this.UpdateCharacterCostume(costumeIndex_));
		}

		/// <summary>
		/// 캐릭터 타입 업데이트
		/// </summary>
		/// <returns>The character type.</returns>
		/// <param name="costumeIndex_">Costume index_.</param>
		private IEnumerator UpdateCharacterType(int costumeIndex_)
		{
			// A call made while another load is running ends at once and its costume index is
			// lost, yet a caller yielding on it still sees it complete.
			if(this._isLoadingCharacter == true)
			{
				yield break;
			}
			this._isLoadingCharacter = true;

			// A non-empty cache means that an earlier call has set _curCostumeIndex to a cached
			// key, so the previous model can be looked up. It is hidden at zero scale and its
			// Spawn flag is cleared.
			if(false == this._dictCostumeObject.IsNullOrEmpty<KeyValuePair<int, GameObject>>())
			{
				this._dictCostumeObject[this._curCostumeIndex].transform.localScale = Vector3.zero;
				this._dictCostumeObject[this._curCostumeIndex].Hide();

				var curCharacterAnimator = this._dictCostumeObject[this._curCostumeIndex].GetComponent<Animator>();
				curCharacterAnimator.SetBool("Spawn", false);
			}

			if(false == this._dictCostumeObject.ContainsKey(costumeIndex_))
			{
				// LoadCharacter adds the model to the cache, so the indexing below finds it.
				yield return this.StartCoroutine(this.LoadCharacter(costumeIndex_));
			}

			this._curCostumeIndex = costumeIndex_;

			this._dictCostumeObject[costumeIndex_].Show();

			var animator = this._dictCostumeObject[costumeIndex_].GetComponent<Animator>();
			animator.SetBool("Spawn", true);
			
			// Not waited on: Spawn is cleared 0.5 seconds later while this coroutine goes on, so
			// the flag acts as a short trigger.
			this.StartCoroutine(HideSpawn( animator, 0.5f ));

			// New models are created at zero scale; this one is placed at the root origin and
			// given unit scale only after the frame ends.
			yield return new WaitForEndOfFrame();

			this._dictCostumeObject[costumeIndex_].transform.localPosition = Vector3.zero;
			this._dictCostumeObject[costumeIndex_].transform.localScale = Vector3.one;

			this._isLoadingCharacter = false;
		}

		/// <summary>
		/// 코스튬 타입 업데이트
		/// </summary>
		/// <returns>The character costume.</returns>
		/// <param name="costumeIndex_">Costume index_.</param>
		private IEnumerator UpdateCharacterCostume(int costumeIndex_)
		{
			if(this._isLoadingCharacter == true)
			{
				yield break;
			}
			this._isLoadingCharacter = true;

			if(false == this._dictCostumeObject.IsNullOrEmpty<KeyValuePair<int, GameObject>>())
			{
				this._dictCostumeObject[this._curCostumeIndex].transform.localScale = Vector3.zero;
				this._dictCostumeObject[this._curCostumeIndex].Hide();
			}

			if(false == this._dictCostumeObject.ContainsKey(costumeIndex_))
			{
				yield return this.StartCoroutine(this.LoadCharacter(costumeIndex_));
			}

			this._curCostumeIndex = costumeIndex_;

			this._dictCostumeObject[costumeIndex_].Show();

			// Follows the flow of UpdateCharacterType but plays no Spawn animation and stops the
			// FX_01 particle system under the model, where LoadCharacter puts the spawn effect.
			this._dictCostumeObject[costumeIndex_].transform.FindInChildren<ParticleSystem>("FX_01").Stop();
			this._dictCostumeObject[costumeIndex_].transform.localPosition = Vector3.zero;
			this._dictCostumeObject[costumeIndex_].transform.localScale = Vector3.one;
			
			this._isLoadingCharacter = false;
		}

		/// <summary>
		/// Hides the spawn.
		/// </summary>
		/// <returns>The spawn.</returns>
		private IEnumerator HideSpawn( Animator animator_ , float delay_ )
		{
			yield return new WaitForSeconds( delay_ );

			animator_.SetBool("Spawn", false);
		}

		/// <summary>
		/// 캐릭터 로딩
		/// </summary>
		/// <returns>The character.</returns>
		/// <param name="costumeIndex_">Costume index_.</param>
		private IEnumerator LoadCharacter(int costumeIndex_)
		{
			// 새로생성
			if(false == this._dictCostumeObject.ContainsKey(costumeIndex_))
			{
				// The waiting popup stays up through the whole model and effect load and is hidden
				// at the end of this branch.
				MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_Waiting();
				yield return new WaitForEndOfFrame();

				yield return this.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadCharacter_LobbyModel(costumeIndex_));

				Transform tmCharacter = null;
				//기존 바꿀 코스튬을 얻어 온다.   
				tmCharacter = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantCharacter_LobbyModel(costumeIndex_).transform;
				tmCharacter.SetParent(this._tmCharacterRoot);

				tmCharacter.localPosition = Vector3.zero;
				tmCharacter.localRotation = Quaternion.identity;
				// Every new model starts hidden at zero scale; the Update coroutines give it unit
				// scale when they show it.
				tmCharacter.localScale = Vector3.zero;

				tmCharacter.Hide();
				yield return new WaitForEndOfFrame();

				// The model is cached before its effect loads, so the effect can be found through
				// the cache entry.
				this._dictCostumeObject.Add(costumeIndex_, tmCharacter.gameObject);

				CostumeInfoData infoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(costumeIndex_);
				var url = Const.PATH_ROOT_FX + Const.PATH_PRFB_FX_PREFAB;
				// The effect name is built from the costume's CharacterTarget: a target of "A"
				// gives "Lobby_A_Spawn_01".
				var subAssetName = "Lobby_" + infoData.CharacterTarget + "_Spawn_01";

				ParticleSystem ps = null;
				// The effect asset must finish loading before Instant makes a copy of it on the
				// next line.
				yield return this.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadAsync<ParticleSystem>(url, (ps_)=>{ ps = ps_; }, subAssetName));

				Transform tmFx = MonoSingleton<AssetManager, DontDestroyable>.inst.Instant<ParticleSystem>(url, subAssetName).transform;
				// The effect is parented at zero offset under the model's FX_01 child.
				tmFx.SetParent(this._dictCostumeObject[costumeIndex_].transform.Find("FX_01"));
				tmFx.localPosition = Vector3.zero;
				tmFx.localRotation = Quaternion.identity;
				tmFx.localScale = Vector3.one;
				
				MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();
			}
			else
			{
				// Both callers check the cache before calling, so this branch is not reached from
				// them; here a cached model is only hidden at zero scale.
				this._dictCostumeObject[costumeIndex_].transform.localScale = Vector3.zero;
				this._dictCostumeObject[costumeIndex_].Hide();
				yield return new WaitForEndOfFrame();
			}
		}
	} // class WorldCanvas_CharacterCreate.
}
