/*
 * Loads sound prefabs from asset bundles and keeps one pooled record per sound key in the sound
 * pool's OBJECT_POOL_LIST. pop returns the stored record when its key exists; otherwise it queues
 * the request, runs SoundLoad and stores the new record under that key. SoundLoad takes the bundle
 * from _soundBundles, keyed by the hash of its URL, or downloads it and caches it there until
 * clear unloads every cached bundle. pop relies on Start having set the pool.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Packet;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


namespace DORTATIA
{
    public class SoundLoader : MonoBehaviour
    {
        public class AssetBundleRef
        {
            public AssetBundle assetBundle;
            public int version;
            public string url;
            public AssetBundleRef(string strUrlIn, int intVersionIn)
            {
                url = strUrlIn;
                version = intVersionIn;
            }

            public void clear()
            {
                if (assetBundle != null)
                {
                    assetBundle.Unload(true);
                }
            }
        }
        public class soundloadData
        {
            private string _soundName;
            public SOUND_LOAD_PROCESS Process;
            public soundloadData(string inputInfo)
            {
                _soundName = inputInfo;

            }
            /// <summary>
            /// Only a READY entry moves to PROCESS; a started or ended entry is left unchanged.
            /// </summary>
            public void LoadStart()
            {
                if (Process < SOUND_LOAD_PROCESS.PROCESS)
                {
                    Process = SOUND_LOAD_PROCESS.PROCESS;
                }
            }
            public void LoadEnd()
            {
                Process = SOUND_LOAD_PROCESS.END;

            }
        }
        public enum SOUND_LOAD_PROCESS
        {
            READY = 0,
            PROCESS = 1,
            END = 2,
            COUNT = 3,
        }
        GameObjectPoolForSound _soundPool;
        Dictionary<int, AssetBundleRef> _soundBundles = new Dictionary<int, AssetBundleRef>();
        List<soundloadData> _soundLoadList = new List<soundloadData>();

        void Start()
        {
            _soundPool = MonoSingleton<GameObjectManager, DontDestroyable>.inst.SOUND_POOL;
        }

        /// <summary>
        /// The key is the sound name alone for eCharacterTarget.Max, which is the default, and
        /// otherwise the target's enum name followed by the sound name. A target X with sound Hit
        /// gives XHit, so one sound used by different targets gets a separate record for each.
        /// </summary>
        string GetSoundNameKey(Packet.DataType.eCharacterTarget type, string SoundName)
        {
            string _soundNameKey;
            if (type == Packet.DataType.eCharacterTarget.Max)
            {
                _soundNameKey = SoundName;
            }
            else
            {
                _soundNameKey = type.ToString() + SoundName;
            }

            return _soundNameKey;
        }

        /// <summary>
        /// Passes the sound's pool record to returnGameObject, loading it first when its key is not
        /// stored yet. A stored record is handed out without being removed from the list, so
        /// repeated calls for one key get the same record.
        /// </summary>
        public IEnumerator pop(Action<GameObjectSoundPoolData> returnGameObject, string SoundName, Packet.DataType.eCharacterTarget type = Packet.DataType.eCharacterTarget.Max, bool isPlayOnAwake_ = true)
        {
            Dictionary<string, GameObjectSoundPoolData> objectPoolList = _soundPool.OBJECT_POOL_LIST;

            string _soundNameKey = GetSoundNameKey(type, SoundName);

            if (objectPoolList.ContainsKey(_soundNameKey) == true)
            {
                returnGameObject(objectPoolList[_soundNameKey]);
                yield break;
            }

            //사운드 로딩 딜레이
            soundloadData tempSoundLoadDAta = new soundloadData(SoundName);
            if (tempSoundLoadDAta == null)
            {
                yield break;
            }

            _soundLoadList.Add(tempSoundLoadDAta);


            if (_soundLoadList[0] == null)
            {
                yield break;
            }

            // There is no wait here: the front entry is marked as started and this load goes ahead
            // at once, so several sound loads can run side by side.
            _soundLoadList[0].LoadStart();


            string soundNameKey = GetSoundNameKey(type, SoundName);

            GameObjectSoundPoolData NewData = new GameObjectSoundPoolData();

            // The record's own key is built from the sound name only, while the list key built
            // above also includes the target.
            NewData.DataKeyByname = GameUtil.GetInstace.UniqueKey(SoundName);
            NewData._gameObject = null;

            yield return StartCoroutine(SoundLoad((GameObject returnGamebject) => { NewData._gameObject = returnGamebject; }, SoundName, type));

            // When SoundLoad produced nothing, the method ends without a callback.
            if (NewData._gameObject == null)
            {
                yield break;
            }

            // Loads do not wait on each other, so another pop for the same key may have added its
            // record during this load; the check keeps Add from throwing on that duplicate.
            if (objectPoolList.ContainsKey(soundNameKey) == false)
                objectPoolList.Add(soundNameKey, NewData);

            returnGameObject(NewData);

            _soundLoadList[0].LoadEnd();
            _soundLoadList.Remove(tempSoundLoadDAta);
        }

        /// <summary>
        /// Instantiates the prefab named inputString from the bundle that AssetManager gives for
        /// this name and target, and passes it to returnGameObject. No callback is made when the
        /// bundle data, the prefab or the download is missing.
        /// </summary>
        public IEnumerator SoundLoad(Action<GameObject> returnGameObject, string inputString, Packet.DataType.eCharacterTarget type)
        {
            var url = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSoundPrefabUrl(inputString, type);
            string subAssetName = inputString;
            cBundleData bundleData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindAssetData(url) as cBundleData;
            if (bundleData == null)
            {
                yield break;
            }

            GameObject baseMap = null;
            GameObject resultMap = null;

            int ResourceHash = url.GetHashCode();

            AssetBundleRef bundleRef;
            if (_soundBundles.TryGetValue(ResourceHash, out bundleRef))
            {
                baseMap = bundleRef.assetBundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                if (baseMap == null)
                {
                    yield break;
                }

                resultMap = Instantiate(baseMap) as GameObject;
            }
            else
            {
                while (!Caching.ready)
                {
                    yield return null;
                }

                using (WWW www = WWW.LoadFromCacheOrDownload(bundleData.Url + Const.BUNDLE_EXTENSION, bundleData.Version, bundleData.Crc))
                {
                    yield return www;

                    if (www.error != null)
                    {
                        // A duplicate-load error, matched by hash code against
                        // ERROR_BUNDLE_DUPLICATE_LOAD, means a concurrent load may already have
                        // cached the bundle, so the prefab is taken from that cache. Any other
                        // error ends with no result.
                        if (Const.ERROR_BUNDLE_DUPLICATE_LOAD.GetHashCode() == www.error.GetHashCode()
                            && _soundBundles.TryGetValue(ResourceHash, out bundleRef))
                        {
                            baseMap = bundleRef.assetBundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                            if (baseMap == null)
                            {
                                yield break;
                            }

                            resultMap = Instantiate(baseMap) as GameObject;
                        }
                    }
                    else
                    {
                        AssetBundle bundle = www.assetBundle;

                        baseMap = bundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                        // The bundle is cached even when the prefab is missing, so clear can still
                        // unload it.
                        if (baseMap == null)
                        {
                            AssetBundleRef keepRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
                            keepRef.assetBundle = bundle;
                            _soundBundles.Add(ResourceHash, keepRef);
                            yield break;
                        }

                        resultMap = Instantiate(baseMap) as GameObject;
                        AssetBundleRef inputRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
                        inputRef.assetBundle = bundle;
                        _soundBundles.Add(ResourceHash, inputRef);
                        www.Dispose();
                    }
                }
            }

            if (resultMap == null)
            {
                yield break;
            }

            returnGameObject(GameUtil.NameRecoverReturn(resultMap));
        }

        /// <summary>
        /// Unloads every cached bundle with the assets loaded from it and empties the cache.
        /// </summary>
        public void clear()
        {
            foreach (KeyValuePair<int, AssetBundleRef> a in _soundBundles)
            {
                if (a.Value.assetBundle != null)
                {
                    a.Value.clear();
                }
            }

            _soundBundles.Clear();
        }

    }
}
