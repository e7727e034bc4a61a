/*
 * Base component that caches its Transform and GameObject and offers virtual hooks (Load, Init,
 * Final, MainUpdate) for subclasses to fill. Awake fills both caches. Most members read _transform
 * or _gameObject directly and so expect Awake to have run first. The Transform and GameObject
 * properties, Show and Hide fill the cache themselves when it is still null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class Control : MonoBehaviour
	{
		protected Transform _transform;
		protected GameObject _gameObject;
		
		/// <summary>
		/// Returns the cached transform and fills it on first access when Awake has not yet run.
		/// </summary>
		public Transform Transform {
			get {
				if (null == _transform) {
					_transform = transform;
				}
				return _transform;
			}
		}
		public GameObject GameObject {
			get {
				if (null == _gameObject) {
					_gameObject = gameObject;
				}
				return _gameObject;
			}
		}
		
		/// <summary>
		/// Reads _gameObject directly, so it needs Awake, Show or Hide to have set it first.
		/// </summary>
		public virtual bool IsShow {
			get { return _gameObject.activeSelf; }
		}
		public virtual bool IsHide {
			get { return !_gameObject.activeSelf; }
		}
		
		public Transform ParentTM {
			get { return _transform.parent; }
			set { _transform.parent = value; }
		}
		
		public Vector3 WorldPos {
			get { return _transform.position; }
			set { _transform.position = value; }
		}
		public Vector3 LocalPos {
			get { return _transform.localPosition; }
			set { _transform.localPosition = value; }
		}
		public Vector3 LocalScale {
			get { return _transform.localScale; }
			set { _transform.localScale = value; }
		}
		
		protected virtual void Awake() {
			_transform = GetComponent<Transform>();
			_gameObject = gameObject;
		}
		
		protected virtual void OnEnable() {
			
		}
		
		protected virtual void Start() {
			
		}
		
		public virtual IEnumerator Load(params object [] args_) {
			yield break;
		}
		
		public virtual void Init(params object [] args_) {
			
		}
		
		/// <summary>
		/// Calls SetActive only when the object is hidden; when the cache is still empty it
		/// activates the object and fills the cache.
		/// </summary>
		public virtual void Show() {
			if (null != _gameObject) {
				if (IsHide) {
					_gameObject.SetActive(true);
				}
			}
			else {
				gameObject.SetActive(true);
				_gameObject = gameObject;
			}
		}
		public virtual void Hide() {
			if (null != _gameObject) {
				if (IsShow) {
					_gameObject.SetActive(false);
				}
			}
			else {
				gameObject.SetActive(false);
				_gameObject = gameObject;
			}
		}
		
		public virtual void Final(params object [] args_) {
			
		}
		
		public virtual void MainUpdate() {
			
		}
		
		public Transform Find(string name_) {
			return _transform.Find(name_);
		}
		
		public Transform FindChild(string name_) {
			return _transform.Find(name_);
		}
		
		public GameObject FindObject(string name_) {
			// Expects the named child to exist, because .gameObject is read from whatever Find
			// returns.
			return _transform.Find(name_).gameObject;
		}
		
		public T Find<T>(string name_) where T : Component {
			return _transform.Find<T>(name_);
		}

		/// <summary>
		/// With no parent given, the object keeps its current parent; either way, local position,
		/// rotation and scale end as zero, identity and one.
		/// </summary>
		public void ResetTM(Transform parentTM_ = null) {
			if (null != parentTM_) {
				_transform.SetParent(parentTM_);
			}
			
			_transform.localPosition = Vector3.zero;
			_transform.localRotation = Quaternion.identity;
			_transform.localScale = Vector3.one;
		}

		public void SetParent(Transform tm_) {
			_transform.SetParent(tm_);
		}

		public int GetSiblingIndex() {
			return _transform.GetSiblingIndex();
		}

		public void SetSiblingIndex(int idx_) {
			_transform.SetSiblingIndex(idx_);
		}

		public void SetAsFirstSibling() {
			_transform.SetAsFirstSibling();
		}

		public void SetAsLastSibling() {
			_transform.SetAsLastSibling();
		}
		
	}
}
