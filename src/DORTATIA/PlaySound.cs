/*
 * Plays a sound-table entry, selected by _soundIndex, in response to input on the same GameObject.
 * Start delays InitSound by one frame. InitSound resolves the entry through the sound table and
 * the sound manager, then hooks playback according to _playMethod: a Button event or Toggle
 * pointer-down trigger, a click on a BoxCollider through OnMouseUpAsButton, or nothing, leaving
 * callers to play it through SimpleSound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace DORTATIA
{
    public class PlaySound : MonoBehaviour
    {
        //-----------------------------------------------------------------------------
        // Variable.
        private enum ePlayMethod
        {
            Default = 0,
            Collider,
            Code,
        }

        //-----------------------------------------------------------------------------
        [SerializeField]
        private ePlayMethod _playMethod = ePlayMethod.Default;

        [SerializeField]
        private int _soundIndex = 0;

        private     WM_SimpleSound  _simpleSound	= null;

        System.Action _actPlaySound = null;

        //-----------------------------------------------------------------------------
        public int SoundIndex
        {
            get { return _soundIndex; }
        }

		public WM_SimpleSound SimpleSound
		{
			get 
			{
				return _simpleSound;
			}
		}

		//-----------------------------------------------------------------------------
		IEnumerator Start()
		{
			yield return null;

			InitSound();
		}

        #region void OnMouseUpAsButton()
        /// <summary>
        /// Unity calls this when a mouse press and release both land on this object's collider; it
        /// plays only in Collider mode and only after InitSound has stored _actPlaySound.
        /// </summary>
        void OnMouseUpAsButton()
        {
            if (_playMethod != ePlayMethod.Collider)
                return;

            if (_actPlaySound != null)
                _actPlaySound();
        }
        #endregion

        //-----------------------------------------------------------------------------
        public void InitSound()
        {
			// Index 0 means no sound, and an existing _simpleSound turns repeat calls into no-ops;
			// each null lookup below also leaves the component silent.
			if(null != _simpleSound || _soundIndex == 0) return;

			SoundInfo info = MonoSingleton<TableManager, DontDestroyable>.inst.SOUND_INFO;
			if(info == null)
				return;

			SoundInfoData infoData = info.GetData(_soundIndex);
			if(infoData == null) 
				return;
				
			_simpleSound = MonoSingleton<SoundManager, DontDestroyable>.inst.SetupSFX(infoData);
			if(null == _simpleSound ) return;

            Selectable uiSelectable = GetComponent<Selectable>();
			switch (_playMethod)
            {
			// Only Button and Toggle are hooked; any other Selectable, or none at all, gets no
			// sound in this mode.
			case ePlayMethod.Default:
                if (uiSelectable is Button)
                {
					Button button = uiSelectable as Button;
                    button.AddEvent(() => { _simpleSound.PlaySound_Selectable(uiSelectable, infoData); });
                }
                else if (uiSelectable is Toggle)
                {
                    // If an EventTrigger already exists, the Toggle gets no sound hook; a newly
                    // added trigger gets a fresh list holding only the pointer-down entry.
                    if (null == GetComponent<EventTrigger>())
                    {
                        // 이벤트 등록.
                        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
                        EventTrigger.Entry pointerDown = new EventTrigger.Entry();
                        pointerDown.eventID = EventTriggerType.PointerDown;
                        pointerDown.callback.AddListener((eventData_) => { _simpleSound.PlaySound_Selectable(uiSelectable, infoData); });

                        trigger.delegates = new System.Collections.Generic.List<EventTrigger.Entry>();
                        trigger.delegates.Add(pointerDown);
                    }
                }
                break;
			case ePlayMethod.Collider:
				{
					if(null == GetComponent<BoxCollider>())
					{
						BoxCollider box = gameObject.AddComponent<BoxCollider>();
						RectTransform rTrans = gameObject.GetComponent<RectTransform>();
						box.center = rTrans.rect.center;

						// Collider matches the RectTransform rect, e.g. a 200x80 rect gives a
						// 200x80x1 box centred on the rect.
						box.size = new Vector3(rTrans.rect.width, rTrans.rect.height, 1f);
					}	

					// Captures infoData, so every later click replays the entry resolved here.
					_actPlaySound = () => { _simpleSound.PlaySound(infoData); };
				}
				break;
			case ePlayMethod.Code:
				break;
			}
		}
	}
}
