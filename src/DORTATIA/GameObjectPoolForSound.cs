/*
 * Wraps sound objects that play through a WM_SimpleSound component. The pool's Update does
 * nothing, so entries are not moved between the running and idle lists here, and release only
 * clears the string-keyed dictionary.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameObjectSoundPoolData
	{
		public int DataKeyByname;
		public GameObject _gameObject;
		
		public void PlayBGM()
		{
			if (_gameObject != null)
			{
				var simpleSound = _gameObject.GetComponent<WM_SimpleSound>();
				if (simpleSound != null)
				{
					simpleSound.PlaySound(string.Empty);
				}
			}
		}

		public void PlaySound()
		{
			if (_gameObject != null)
			{
				var simpleSound = _gameObject.GetComponent<WM_SimpleSound>();
				if (simpleSound != null)
					simpleSound.PlaySound(string.Empty);
			}
		}

		/// <summary>
		/// True when the sound component reports it is not playing; an entry with no object counts
		/// as still running.
		/// </summary>
		public bool IsEnd()
		{
			if (_gameObject != null)
			{
				var simpleSound = _gameObject.GetComponent<WM_SimpleSound>();
				if (!simpleSound.IsPlaying())
					return true;
			}

			return false;
		}
	}

	public class GameObjectPoolForSound : GamePool<GameObjectSoundPoolData>
	{
		private SoundLoader _soundLoader;

		public GameObjectPoolForSound(int TotalObjectCount, SoundLoader SoundLoader)
			: base(TotalObjectCount)
		{
			_soundLoader = SoundLoader;
		}

		public override void Update()
		{
		}

		public void ReleaseSoundPool()
		{
			if (objectPoolList.Count > 0)
			{
				objectPoolList.Clear();
			}
		}
	}
}
