/*
 * Switches the camera between a far and a near default field of view, and keeps a toggle, a pair
 * of icons and an optional text label in step with the choice saved in GameOptions. Start caches
 * the main camera, the CameraMove on that camera's root object, two child icons and this object's
 * Toggle, then applies the saved option once. SetCameraNearFar handles each later change and
 * writes the choice back to GameOptions, so the next start restores it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// 카메라시스템 완성되면 지울예정
    /// </summary>
    public class tempCameraValue : MonoBehaviour
    {
        public GameObject _textLableObject;

        Camera _camera;

        Toggle _uiToggle;

        CameraMove             _cameraMove;
        /// <summary>
        /// Index 0 holds the far icon ("Camera_For") and index 1 the near icon; SetCameraImage
        /// relies on this order.
        /// </summary>
        Transform[]            _tmCamera = new Transform[2];

        void Start()
        {
            _camera              = Camera.main;
            _cameraMove          = _camera.transform.root.GetComponent<CameraMove>();
            _tmCamera[0]         = this.transform.Find("Camera_For");
            _tmCamera[1]         = this.transform.Find("Camera_Near");
            _uiToggle            = this.GetComponent<Toggle>();
            // Must run after the lookups above, because it uses _cameraMove and _uiToggle.
            FirstSetCameraNearFar();// 시작시 한번설정
        }

        public void FirstSetCameraNearFar()
        {
            // FAR maps to FOV 30 with the toggle on, and any other value maps to FOV 25 with the
            // toggle off. The toggle state alone then decides what SetCameraNearFar reapplies
            // below.
            if (MonoSingleton<GameOptions, DontDestroyable>.inst.BASE_CAMERA == GAME_OPTION_BASE_CAMERA.FAR)
            {
                this._cameraMove.SetDefaultFOV(30);
                _uiToggle.isOn = true;
            }
            else
            {
                _uiToggle.isOn = false;
                this._cameraMove.SetDefaultFOV(25);
            }
            SetCameraNearFar(_uiToggle.isOn);
        }

        public void SetCameraNearFar(bool input)
        {
            // Only _camera is fetched again here; _cameraMove still refers to the object found in
            // Start.
            if (_camera == null)//카메라가 씬에 없으면 다시 찾는다 오류방지
                _camera = Camera.main;

            if (input == true) //far === 30f 
            {
                _cameraMove.SetDefaultFOV(30f);
                SetCameraImage(true);
                _uiToggle.isOn = true;
                if (_textLableObject != null)
                    _textLableObject.GetComponent<Text>().text = "Far";
                // Writing the option back lets the next FirstSetCameraNearFar call restore this
                // choice.
                MonoSingleton<GameOptions, DontDestroyable>.inst.BASE_CAMERA = GAME_OPTION_BASE_CAMERA.FAR;
            }
            else //near == 25f
            {
                _cameraMove.SetDefaultFOV(25f);
                SetCameraImage(false);
                _uiToggle.isOn = false;
                if (_textLableObject != null)
                    _textLableObject.GetComponent<Text>().text = "Near";
                MonoSingleton<GameOptions, DontDestroyable>.inst.BASE_CAMERA = GAME_OPTION_BASE_CAMERA.NEAR;
            }

        }

        #region private function
        /// <summary>
        /// 해당카메라 아이콘 사진을 바꿔준다.
        /// </summary>
        /// <param name="IsFor_"></param>
        void SetCameraImage(bool IsFor_)
        {
            // Exactly one icon is visible after each call: true shows index 0 and false shows
            // index 1.
            if (IsFor_)
            {
                _tmCamera[0].gameObject.Show();
                _tmCamera[1].gameObject.Hide();
            }
            else
            {
                _tmCamera[0].gameObject.Hide();
                _tmCamera[1].gameObject.Show();
            }
        }
        #endregion
    }
}
