/*
 * Runs the loading screen. Awake picks the next loading illustration through a shared counter,
 * starts its sprite load and resets the bar to 0%. ProcessLoadingBar, run as a coroutine, advances
 * its own progress value each frame. It loops until that value reaches 1 and an assigned scene
 * AsyncOperation is done. FinishLoadingBar jumps the progress to 1, and OnDestroy unloads the
 * illustration.
 */
namespace DORTATIA {
	using System.Text;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	public class UIPanel_Loading : MonoBehaviour
	{
		private Slider _sldLoadingBar;
		private Text _txtLoadingProgress;
		private Image _imgLoadingBackground;

		private string _loadingImageUrl;

		private AsyncOperation _asyncLoading;

		private float _loadingProgress;

		public AsyncOperation AsyncLoading {
			get {
				return _asyncLoading;
			}

			set {
				_asyncLoading = value;
			}
		}


		private void Awake() {
			Transform curTransform = transform;
			_sldLoadingBar = curTransform.Find<Slider>( "Slider_Progress" ); //컴포넌트 초기화
			_sldLoadingBar.value = 1.0f; //값 초기화

			_txtLoadingProgress = curTransform.Find<Text>( "Slider_Progress/Text_Progress" ); //컴포넌트 초기화
			_txtLoadingProgress.text = "100%"; //값 초기화

			_imgLoadingBackground = curTransform.Find<Image>( "Image_Illust" ); //컴포넌트 초기화

			int i;
			UIManager MUIM = MonoSingleton<UIManager, DontDestroyable>.inst;
			// Post-increment: this screen uses the current index, and the next screen gets index
			// plus one.
			i = MUIM.LoadingImageIndex++;

			//sprite 받기
			_loadingImageUrl = Const.PATH_IMG_LOADING[i];
			StartCoroutine( MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_LoadingImage( i, ( Sprite spr_ ) => _imgLoadingBackground.sprite = spr_ ) );

			_sldLoadingBar.value = 0.0f; //값 초기화
			_txtLoadingProgress.text = "0%"; //값 초기화

			_asyncLoading = null;
			_loadingProgress = 0.0f;
		}

		private void OnDestroy() {
			MonoSingleton<AssetManager, DontDestroyable>.inst.Unload( _loadingImageUrl );
		}

		public IEnumerator ProcessLoadingBar() {
			StringBuilder sb = new StringBuilder();
			// The start time is recorded on the scene manager when the bar begins.
			MonoSingleton<SceneManager, DontDestroyable>.inst.LoadingTime = Time.realtimeSinceStartup;

			// The loop continues while progress is below 1, while no operation is assigned, or
			// while the operation is not done.
			while ( 1.0f > _loadingProgress || ( null == _asyncLoading || false == _asyncLoading.isDone ) ) {
				Util.Clear( sb );
				sb.Append( Mathf.RoundToInt( _loadingProgress * 100.0f ).ToString() );
				sb.Append( "%" );
				_txtLoadingProgress.text = sb.ToString();
				_sldLoadingBar.value = _loadingProgress;
				// Progress grows by half the fixed timestep each frame. With a 0.02 timestep that
				// is 0.01 per frame, about 100 frames to 100%.
				_loadingProgress += 0.5f * Time.fixedDeltaTime;

				yield return new WaitForEndOfFrame();
			}

			_txtLoadingProgress.text = "100%";
			_sldLoadingBar.value = 1.0f;
		}

		public void FinishLoadingBar() {
			_loadingProgress = 1.0f;
		}
	}
}
