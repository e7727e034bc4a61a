/*
 * Shows a waiting popup with a looping sprite animation. It counts Show calls so that matching
 * Hide calls close it only when the last caller hides. HideForce zeroes the count and hides at
 * once, and SetIsAllowTouch toggles the background image.
 */
namespace DORTATIA {
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// UIPopup_Waiting Waiting UI Popup Script
	/// </summary>
	public class UIPopup_Waiting : UIPopup
	{
		//필드-----------------------------
		[SerializeField] private int _activeRefCount;
		private Image _imgBackground;
		private Image _imgWaiting;
		[SerializeField] private Sprite[] _arrSprite;
		private float _speed;
		private int _emptyFrame;
		private int _index;
   
		//프로퍼티-------------------------
   
		//메소드---------------------------
		protected override void Awake() {
			base.Awake();

			_activeRefCount = 0; //값 초기화

			_imgBackground = _rectTransform.GetComponentInChildren<Image>(); //컴포넌트 초기화
			_imgWaiting = this.Find<Image>( "Image_FX_Book/FX" ); //컴포넌트 초기화

			_speed = 20.0f;
			_emptyFrame = 25;
			_index = 0;
		}

		protected override void Start() {
			base.Start();
		}

		private void Update() {
			if ( null == _imgWaiting ) {
				return;
			}

			// Steps at 20 per second over the sprite count plus 25 extra slots. With 8 sprites,
			// this cycles 0 to 32.
			_index = (int)( Time.realtimeSinceStartup * _speed ) % ( _arrSprite.Length + _emptyFrame );
			// Repeat wraps slots past the sprite list back into range, for example slot 10 of 8
			// sprites shows sprite 2.
			_index = (int)Mathf.Repeat( _index, _arrSprite.Length );
			_imgWaiting.sprite = _arrSprite[_index];
		}

		public override void Show() {
			base.Show();

			SetAsLastSibling();
			SetSizeDeltaToOne();
			_activeRefCount++;
		}

		public override void Hide() {
			// Decrements and clamps at zero. The base Hide runs only when the count reaches zero,
			// so two Show calls need two Hide calls.
			_activeRefCount = ( _activeRefCount -= 1 ) >= 0 ? _activeRefCount : 0;

			if ( _activeRefCount == 0 ) {
				base.Hide();
			}
		}

		public void HideForce() {
			// Zeroing the count first means a later Show starts counting again from one.
			SetIsHideForce( true );
			base.Hide();
		}

		/// <summary>
		/// 백그라운드 터치 가능 유무
		/// </summary>
		/// <param name="isAllowTouch_"></param>
		public void SetIsAllowTouch( bool isAllowTouch_ = false ) {
			// The background is enabled when touch is not allowed, which is the default, and
			// disabled when it is allowed.
			_imgBackground.enabled = !isAllowTouch_;
		}

		public void SetIsHideForce( bool isHideForce_ = false ) {
			if ( isHideForce_ ) {
				_activeRefCount = 0;
			}
		}
	}
}
