/*
 * Plays background music on the attached AudioSource, switching clips by fading the current one
 * out and the next one in. Fade and PlayFade store the next clip, volume and loop flag, then
 * either set FadingOut when something is playing or swap at once through FadeToNextClip. Update
 * drives this state each frame, scaling fade rates and the target volume by the GameOptions MUSIC
 * setting.
 */
using UnityEngine;

namespace DORTATIA
{
	[RequireComponent(typeof(AudioSource))]
	public class WM_BGMSound : MonoBehaviour 
	{
		#region Porperties
		public AudioClip Clip
		{
			get {
				return _audioSource.clip;
			}
		}
		public bool IsPlaying
		{
			get {
				return _audioSource.isPlaying;
			}
		}
		public bool Loop
		{
			get {
				return _audioSource.loop;
			}
		}
		public float Volume
		{
			get {
				return _audioSource.volume;
			}
		}
		#endregion

		#region Inspector Member
		[SerializeField]		private float _fadeInSpeed = 0.5f;
		[SerializeField]		private float _fadeOutSpeed = 0.5f;
		#endregion
		#region Member
		[SerializeField]		private float				_fadeInStartVolume;
		[SerializeField]		private AudioSource			_audioSource;
		[SerializeField]		private eSoundFadeState 	_fadeState;

		[SerializeField]		private AudioClip			_nextClip;
		[SerializeField]		private bool				_nextClipLoop;
		[SerializeField]		private float				_nextClipVolume;
		[SerializeField]		private float				_originalClipVolume;
		#endregion

		#region System Function
		void Awake () 
		{
			_audioSource = audio;
			// Starting silent makes the first fade-in ramp up from zero.
			_audioSource.volume = 0f;
		}
		void OnEnable () 
		{
			_audioSource.enabled = true;
		}
		void OnDisable () 
		{
			_audioSource.enabled = false;
		}
		void Update () 
		{
			if(false == _audioSource.enabled)
				return;
			
			if(_fadeState == eSoundFadeState.FadingOut) 
			{
				// Sound Source가 '소리가 날 정도' 아직 되지 않으면
				if(_audioSource.volume > _fadeInStartVolume) {
					// With speed 0.5, MUSIC 1 and 60 frames per second, volume drops about 0.0083
					// per frame, so going from 1 to 0 takes about two seconds.
					_audioSource.volume -= _fadeOutSpeed * MonoSingleton<GameOptions, DontDestroyable>.inst.MUSIC * Time.deltaTime;
				}
				// Fade Out 이 완료 되었으면
				else{
					FadeToNextClip();
				}
			}
			else if(_fadeState == eSoundFadeState.FadingIn) 
			{
				// volume 이 일정정도 오르면
				if(_audioSource.volume < _nextClipVolume * MonoSingleton<GameOptions, DontDestroyable>.inst.MUSIC) {
					_audioSource.volume += _fadeInSpeed * MonoSingleton<GameOptions, DontDestroyable>.inst.MUSIC * Time.deltaTime;
				}
				// 소리가 꽤 커지면. 셋팅한 소리크기로 Max 설정한다.
				else {
					// The last step can overshoot the target, so the volume is set to the target
					// exactly before the fade state is cleared.
					_audioSource.volume = _nextClipVolume * MonoSingleton<GameOptions, DontDestroyable>.inst.MUSIC;
					_fadeState = eSoundFadeState.None;
				}
			}
		}
		#endregion
		#region Function
		public void StopFade()
		{
			// A null clip fades out the current clip, and FadeToNextClip then assigns null and
			// skips Play, leaving silence.
			Fade(null, 1f, true);
		}
		public void PlayFade(WM_BGMSound bgmSound_)
		{
			// 이미 플레이중인 Clip이라면 무시
			if(bgmSound_.Clip == _audioSource.clip)
				return;

			// Copying the fade speeds from the template component makes this transition and later
			// ones use its rates.
			_fadeInSpeed = bgmSound_._fadeInSpeed;
			_fadeOutSpeed = bgmSound_._fadeOutSpeed;
			_originalClipVolume = bgmSound_.Volume;
			Fade(bgmSound_.Clip, bgmSound_.Volume, bgmSound_.Loop);
		}
		public void Fade(AudioClip clip_, float volume_ = 1f, bool isLoop_ = true)
		{
			// 이미 플레이중인 Clip이라면 무시
			if(clip_ == _audioSource.clip)
				return;

			_nextClip = clip_;
			_nextClipVolume = volume_;
			_nextClipLoop = isLoop_;

			if(_audioSource.enabled) {
				// 사운드가 플레이중이면 Fade Out을 해준다
				if(IsPlaying){
					_fadeState = eSoundFadeState.FadingOut;
				}
				// 소리가 꺼져 있으면 바로 플레이 한다.
				else{
					FadeToNextClip();
				}
			}
			// 오디오 소스가 꺼져 있으면 바로 플레이 한다.
			else{
				FadeToNextClip();
			}
		}
		public void Play()
		{
			_fadeState = eSoundFadeState.FadingIn;
			_audioSource.Play();
		}
		public void Stop()
		{
			_audioSource.Stop();
			_fadeState = eSoundFadeState.None;
		}
		public void SetVolume(float volumeRatio)
		{
			// When no original volume has been recorded, 0.8 is used instead, so a ratio of 0.5
			// gives a volume of 0.4.
			if(_originalClipVolume == 0f)
				_originalClipVolume = 0.8f;

			_audioSource.volume = _originalClipVolume * volumeRatio;
		}
		private void FadeToNextClip()
		{
			_audioSource.Stop();
			_audioSource.clip = _nextClip;
			_audioSource.loop = _nextClipLoop;
			_fadeState = eSoundFadeState.FadingIn;
			// The state stays FadingIn even when nothing starts playing.
			if(_audioSource.enabled && _audioSource.clip != null){
				_audioSource.Play();
			}
		}
		#endregion
	}
}
