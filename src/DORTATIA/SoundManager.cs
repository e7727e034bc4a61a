/*
 * Keeps sound objects under a persistent "GameSound" root that has two child layers. Static sounds
 * stay until Terminate, while destroyable ones are removed by RemoveDestroyableSound, which
 * SceneManager calls before each async scene load. Each layer has a dictionary keyed by resource
 * path, so SetupSFX reuses an existing instance instead of creating another one. BGM runs through
 * a single player created in Initialize: StartBGM loads a clip asynchronously and hands it to that
 * player with a fade, cancelling any earlier pending start. Initialize must run before any other
 * member, because it creates the dictionaries, layers and player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
    public class SoundManager : MonoManager<SoundManager, DontDestroyable>
    {
        /// <summary>
        /// These dictionaries map a resource path to its sound object in each layer.
        /// </summary>
        [System.NonSerialized]
        private Dictionary<string, GameObject> _dictStaticLayer;
        [System.NonSerialized]
        private Dictionary<string, GameObject> _dictDestroyableLayer;

        [SerializeField]
        private GameObject _goGameSound;
        [SerializeField]
        private GameObject _goDestroyableLayer;
        [SerializeField]
        private GameObject _goStaticLayer;

        /// <summary>
        /// _curPlayBGM is the single persistent player, and _curPlayBGMPrfb is the last loaded BGM
        /// asset passed to it.
        /// </summary>
        [SerializeField]
        private WM_BGMSound _curPlayBGM;
        [SerializeField]
        private WM_BGMSound _curPlayBGMPrfb;
        [SerializeField]
        private WM_SimpleSound _curPlaySFX;

        /// <summary>
        /// This holds the pending BGM start, so at most one runs at a time.
        /// </summary>
        [System.NonSerialized]
        private Coroutine _playBGMCoroutine = null;
        // -------------------------------------------------------//
        //                        Life-Cycle                      //
        // -------------------------------------------------------//
        public override void Initialize()
        {
            _dictStaticLayer = new Dictionary<string, GameObject>();
            _dictDestroyableLayer = new Dictionary<string, GameObject>();

            // An existing GameSound object is reused, and an AudioListener is added only when the
            // object is created here.
            _goGameSound = GameObject.Find("GameSound");
            if (null == _goGameSound)
            {
                _goGameSound = new GameObject("GameSound");
                _goGameSound.AddComponent<AudioListener>();
                DontDestroyOnLoad(_goGameSound);
            }

            var goStaticLayer = _goGameSound.transform.Find("Layer_Static");
            // Each layer is either found under the root or newly created, and is re-parented to
            // the root in both cases.
            _goStaticLayer = null == goStaticLayer ? new GameObject("Layer_Static") : goStaticLayer.gameObject;
            _goStaticLayer.transform.SetParent(_goGameSound.transform);

            var goDestroyableLayer = _goGameSound.transform.Find("Layer_Destroyable");
            _goDestroyableLayer = null == goDestroyableLayer ? new GameObject("Layer_Destroyable") : goDestroyableLayer.gameObject;
            _goDestroyableLayer.transform.SetParent(_goGameSound.transform);

            // The player is registered in the static dictionary under its path, so calling
            // SetupBGM again with the same path would throw.
            _curPlayBGM = SetupBGM(Const.PATH_SND_BGM);

            // StartBGM depends on _curPlayBGM, so it must follow SetupBGM.
            StartBGM(Const.PATH_SND_BGM_TITLE);
        }

        public override void Terminate()
        {
            // Destroying the root also destroys both layers and their sounds, but the dictionaries
            // still hold references to them.
            GameObject.Destroy(_goGameSound);
        }

        // -------------------------------------------------------//
        //                      Public Method                     //
        // -------------------------------------------------------//

        public Dictionary<string, GameObject> DictStaticLayer { get { return _dictStaticLayer; } }
        public Dictionary<string, GameObject> DictDestroyableLayer { get { return _dictDestroyableLayer; } }
        public WM_BGMSound CurrentPlayBGM { get { return _curPlayBGM; } }

        public void RemoveDestroyableSound()
        {
            // Unity defers Destroy to the end of the frame, so children can be destroyed while
            // they are enumerated. The matching dictionary entry is dropped so that a later
            // SetupSFX for the same path creates a new instance.
            foreach(Transform tm in _goDestroyableLayer.transform)
            {
                if(null != tm)
                {
                    GameObject.Destroy(tm.gameObject);
                    var pair = _dictDestroyableLayer.Find(data => data.Value == tm.gameObject);
                    if (pair.Key != null)
                        _dictDestroyableLayer.Remove(pair.Key);
                }
            }
        }
        
        public WM_BGMSound SetupBGM(string path_)
        {
            WM_BGMSound pulledSound = AssetManager.inst.InstantSound<WM_BGMSound>(path_);

            // Add throws if the path is already registered in the static layer.
            _dictStaticLayer.Add(path_, pulledSound.gameObject);
            pulledSound.transform.SetParent( _goStaticLayer.transform);

            return pulledSound;
        }

        public WM_SimpleSound SetupSFX(SoundInfoData soundInfoData_)
        {
            string path = soundInfoData_.Resource;
            WM_SimpleSound retSFX = null;

            // Layer types other than Static and Destroyable leave retSFX null, and the PlaySFX
            // methods then do nothing.
            if (soundInfoData_.Layer_Type == eSoundLayerType.Static)
            { 
                if (_dictStaticLayer.ContainsKey(path))
                {
                    retSFX = _dictStaticLayer[path].GetComponent<WM_SimpleSound>();
                }
                else
                {
                    retSFX = AssetManager.inst.InstantSound<WM_SimpleSound>(path);
                    SetSoundLayer(soundInfoData_, retSFX.gameObject);
                }
            }
            else if (soundInfoData_.Layer_Type == eSoundLayerType.Destroyable)
            {
                if (_dictDestroyableLayer.ContainsKey(path))
                {
                    retSFX = _dictDestroyableLayer[path].GetComponent<WM_SimpleSound>();
                }
                else
                {
                    retSFX = AssetManager.inst.InstantSound<WM_SimpleSound>(path);
                    SetSoundLayer(soundInfoData_, retSFX.gameObject);
                }
            }

            return retSFX;
        }

        /// <param name="path_">if null then use already set sound file.</param>
        public void StartBGM(string path_ = null, float delay_ = 0f)
        {
            // Cancelling the pending start means only the latest request plays. If two calls come
            // close together, the first one's load is abandoned.
            if (null != _playBGMCoroutine)
                StopCoroutine(_playBGMCoroutine);

            _playBGMCoroutine = StartCoroutine(PlayBGM(path_, delay_));
        }

        private IEnumerator PlayBGM(string path_ = null, float delay_ = 0f)
        {
            if (delay_ > 0)
                yield return new WaitForSeconds(delay_);

            // A null path replays the clip already held in _curPlayBGMPrfb without loading
            // anything.
            if (null != path_)
            {
                yield return StartCoroutine(AssetManager.inst.LoadSoundAsync<WM_BGMSound>(path_, (sound_) =>
                {
                    _curPlayBGMPrfb = sound_;

                }));

                // If the load yields null, the player is left untouched.
                if (null == _curPlayBGMPrfb)
                    yield break;
            }

            _curPlayBGM.PlayFade(_curPlayBGMPrfb);
        }

        public void StopBGM()
        {
            _curPlayBGM.StopFade();
        }

        /// <summary>
        /// This coroutine version must be run with StartCoroutine. After the delay it works like
        /// the synchronous overload.
        /// </summary>
        public IEnumerator PlaySFX(int soundInfoIdx_, float delay_)
        {
            if (delay_ > 0)
                yield return new WaitForSeconds(delay_);

            var soundInfoData = TableManager.inst.SOUND_INFO.GetData(soundInfoIdx_);
            // Only the most recently set-up effect is remembered, so StopSFX affects that one
            // alone.
            _curPlaySFX = SoundManager.inst.SetupSFX(soundInfoData);

            if (null == _curPlaySFX)
                yield break;

            _curPlaySFX.PlaySound(string.Empty);
        }

        public void PlaySFX(int soundInfoIdx_)
        {
            var soundInfoData = TableManager.inst.SOUND_INFO.GetData(soundInfoIdx_);
            _curPlaySFX = SoundManager.inst.SetupSFX(soundInfoData);

            if (null == _curPlaySFX)
                return;

            _curPlaySFX.PlaySound(string.Empty);
        }

        public void StopSFX()
        {
            _curPlaySFX.StopSound();
        }
        // -------------------------------------------------------//
        //                      Private method                    //
        // -------------------------------------------------------//
        private void SetSoundLayer(SoundInfoData soundInfoData_, GameObject goSound_)
        {
            // Registering the sound under its Resource path is what lets the next SetupSFX call
            // find and reuse it.
            switch (soundInfoData_.Layer_Type)
            {
                case eSoundLayerType.Static:
                    _dictStaticLayer.Add(soundInfoData_.Resource, goSound_);
                    goSound_.transform.SetParent(_goStaticLayer.transform);
                    break;

                case eSoundLayerType.Destroyable:
                    _dictDestroyableLayer.Add(soundInfoData_.Resource, goSound_);
                    goSound_.transform.SetParent(_goDestroyableLayer.transform);
                    break;
            }
        }
    }
}
