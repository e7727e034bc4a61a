using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	/// <summary>
	/// Effect and voice sound beside WM_BGMSound: plays the clip of its AudioSource once, at the
	/// clip's volume times the SOUND option, read at each play.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class WM_SimpleSound : MonoBehaviour
	{
		#region Inspector Member
		/// <summary> seconds in which PlaySoundCoolTime does not play the sound again </summary>
		[SerializeField]		private float _coolTime = 0.1f;
		/// <summary> milliseconds a voice waits before it is played (GameActionSound) </summary>
		[SerializeField]		private float _voiceDelayTime = 0f;
		#endregion
		#region Member
		[SerializeField]		private AudioSource		_audioSource;
		[SerializeField]		private float			_clipVolume;
		private float _lastPlayTime = float.MinValue;
		private Coroutine _delayedPlay = null;
		#endregion

		#region Porperties
		public float VoiceDelayTime
		{
			get {
				return _voiceDelayTime;
			}
		}
		#endregion

		#region System Function
		void Awake()
		{
			_audioSource = audio;
			_clipVolume = _audioSource.volume;
		}
		#endregion

		#region Function
		public bool IsPlaying()
		{
			return _audioSource.isPlaying;
		}

		public void PlaySound()
		{
			Play(_clipVolume, 0f);
		}

		/// <param name="path_">every caller passes string.Empty: the clip this sound object holds.</param>
		public void PlaySound(string path_)
		{
			PlaySound();
		}

		/// <summary>
		/// Plays with the table row's volume, pitch, loop and start delay.
		/// </summary>
		public void PlaySound(SoundInfoData soundInfoData_)
		{
			_audioSource.loop = soundInfoData_.Loop_Type == eSoundLoopType.Loop;
			_audioSource.pitch = soundInfoData_.Pitch;
			Play(soundInfoData_.Volume, soundInfoData_.Start_Delay);
		}

		/// <summary>
		/// Button and toggle click sound: nothing plays while the control is not interactable.
		/// </summary>
		public void PlaySound_Selectable(Selectable selectable_, SoundInfoData soundInfoData_)
		{
			if (null != selectable_ && false == selectable_.IsInteractable())
				return;

			PlaySound(soundInfoData_);
		}

		/// <summary>
		/// Skill sounds: a call within the cool time of the last play is dropped, so hits that
		/// land together sound once.
		/// </summary>
		public void PlaySoundCoolTime(string path_)
		{
			if (Time.time - _lastPlayTime < _coolTime)
				return;

			PlaySound(path_);
		}

		public void StopSound()
		{
			if (null != _delayedPlay)
			{
				StopCoroutine(_delayedPlay);
				_delayedPlay = null;
			}
			_audioSource.Stop();
		}

		private void Play(float volume_, float delay_)
		{
			_lastPlayTime = Time.time;
			_audioSource.volume = volume_ * MonoSingleton<GameOptions, DontDestroyable>.inst.SOUND;

			if (delay_ > 0f)
			{
				if (null != _delayedPlay)
					StopCoroutine(_delayedPlay);
				_delayedPlay = StartCoroutine(PlayDelayed(delay_));
				return;
			}
			_audioSource.Play();
		}

		private IEnumerator PlayDelayed(float delay_)
		{
			yield return new WaitForSeconds(delay_);
			_delayedPlay = null;
			_audioSource.Play();
		}
		#endregion
	}
}
