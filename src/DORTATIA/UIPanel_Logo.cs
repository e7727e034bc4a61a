/*
 * Runs the startup sequence: it plays a full-screen movie and then the panel's logo animation, and
 * initializes the native manager. If Android permissions are not yet granted, it shows the
 * permission popup and waits for it before loading the WM_Start scene.
 */
using System.Collections;
using UnityEngine;

namespace DORTATIA
{
    public class UIPanel_Logo : UIControl
    {
        #region Virtual Functions

        //===========================================================
        protected override void Awake()
        {
            base.Awake();
        }

        IEnumerator Start()
        {
            Disable_NavigationKey.DisableNavUI();

            Handheld.PlayFullScreenMovie("Movie/MOV_GooglePlay.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
            yield return new WaitForSeconds( 0.1f );
            StartCoroutine(ProcessLogo());

        }
        #endregion


        IEnumerator ProcessLogo()
        {
            //Logo 연출
            animation.Play();
            // Waits for the full length of the clip so that the scene change starts only after the
            // logo animation ends.
            yield return new WaitForSeconds(animation.clip.length);

            //NativeManager
            MonoSingleton<NativeManager, DontDestroyable>.inst.Initialize();
            yield return null;

            //Android Permission Check
            if (((AndroidPlugin)MonoSingleton<NativeManager, DontDestroyable>.inst.plugin).IsPermissionsGranted() == false)
            {
                MonoSingleton<NativeManager, DontDestroyable>.inst.PopupAndroidPermission = transform.parent.Find<UIPopup_AndroidPermission>("UI_Popup_AndroidPermission");
                MonoSingleton<NativeManager, DontDestroyable>.inst.PopupAndroidPermission.gameObject.Show();
                yield return null;

                // Polls once per frame, so the scene loads only once IsPermissionEnd becomes true
                // on the popup.
                while (MonoSingleton<NativeManager, DontDestroyable>.inst.PopupAndroidPermission.IsPermissionEnd == false)
                    yield return null;
            }

            //Next Scene
            Application.LoadLevel("WM_Start");
        }
    }
}
