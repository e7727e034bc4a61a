/*
 * Provides two singleton bases. Singleton<T> creates a plain object on first access.
 * MonoSingleton<TInst, TDestroy> finds an existing component in the scene or creates a GameObject
 * that carries one. The TDestroy type argument decides whether that object survives scene loads:
 * DontDestroyable calls DontDestroyOnLoad, and Destroyable adds nothing. MonoManager requires
 * Initialize and Terminate and offers overridable Awake, Start and Update.
 */
using System;

namespace DORTATIA
{
	using UnityEngine;

	[System.Serializable]
	public abstract class Manager<T> : Singleton<T> where T : BaseSingleton, new()
	{
		protected Manager() { }
	}

	public abstract class MonoManager<TInst, TDestroy> : MonoSingleton<TInst, TDestroy>
        where TInst : BaseMonoSingleton
        where TDestroy : DestroyType
    {
		public abstract void Initialize();
		public abstract void Terminate();
		
		protected MonoManager() {}
		
		protected virtual void Awake() {

		}
		
		protected virtual void Start() {
			
		}
		
		protected virtual void Update() {
			
		}
		
	}

	public class DestroyType {}
	public sealed class DontDestroyable : DestroyType {}
	public sealed class Destroyable : DestroyType {}
	
	[System.Serializable]
    public class BaseSingleton {}
	
	[System.Serializable]
	public class Singleton<T> : BaseSingleton where T : BaseSingleton, new()
	{
		/// <summary>
		/// Static per closed generic type, so each T has its own instance, created by new T() on
		/// first read.
		/// </summary>
		private static T _inst = null;
		
		public static T inst {
			get {
				if (null == _inst)
					_inst = new T();
				
				return _inst;
			}
		}
	}
	
	public class BaseMonoSingleton : MonoBehaviour {}
	
	// The one-argument form some files write (MonoSingleton<DataManager>.inst): the same instance,
	// since every manager is DontDestroyable.
	public class MonoSingleton<TInst> : MonoSingleton<TInst, DontDestroyable> where TInst : UnityEngine.Component {}

	public class MonoSingleton<TInst, TDestroy> : BaseMonoSingleton
		where TInst : UnityEngine.Component
		where TDestroy : DestroyType
	{
		/// <summary>
		/// Static per TInst and TDestroy pair, so the same TInst with a different destroy type is a
		/// separate singleton.
		/// </summary>
		private static TInst _inst = null;
		private static object _lock = new object();
		
		public static TInst inst { 
			get {
				return instance;
			}
		}
		public static TInst Inst { get { return instance; } }
		
		protected static TInst instance {
			get {
				// A component already in the scene is preferred over a new one. For example, if a
				// TableManager sits on a scene object, that object is marked DontDestroyOnLoad and
				// returned.
				if (null == _inst) {
					_inst = GameObject.FindObjectOfType(typeof(TInst)) as TInst;
					if (null != _inst && typeof(TDestroy) == typeof(DontDestroyable)) {
						DontDestroyOnLoad(_inst.gameObject);
					}
					if (null == _inst) {
						GameObject obj = new GameObject(typeof(TInst).Name, typeof(TInst));
						_inst = obj.GetComponent<TInst>();
						if (typeof(TDestroy) == typeof(DontDestroyable)) {
							DontDestroyOnLoad(obj);		
						}
						else
						if (typeof(TDestroy) == typeof(Destroyable)) {
							
						}
					}
				}
				
				return _inst;
			}
		}
		
		/// <summary>
		/// Destroys the singleton's GameObject and clears the cached reference, so the next access
		/// finds or creates the component again.
		/// </summary>
		public static void DestroyThis() {
			if (null == _inst) return;
			
			GameObject.Destroy(_inst.gameObject);
			_inst = null;
		}
	}
}
