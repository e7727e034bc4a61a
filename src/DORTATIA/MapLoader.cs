/*
 * Fetches a scene's environment asset bundle from the download cache or the network, instantiates
 * the environment prefab inside it, and keeps the bundle so clear can unload it later. Load is a
 * coroutine and must be run through StartCoroutine.
 */
using UnityEngine;
using System.Collections;

namespace DORTATIA
{
    public class MapLoader : MonoBehaviour
    {
        private AssetBundle _assetBundle = null;

        public IEnumerator Load(string sceneName_, string bundleName_)
        {
            string url = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEnvironmentPrefabUrl(sceneName_);
            // The prefab inside the bundle is named after the scene with "WM_" replaced by "Env_",
            // so a scene named WM_Forest maps to Env_Forest.
            string subAssetName = sceneName_.Replace("WM_", "Env_");
            cBundleData bundleData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindAssetData(url) as cBundleData;
            if (bundleData == null)
            {
                yield break;
            }

            GameObject baseMap = null;
            GameObject resultMap = null;

            // LoadFromCacheOrDownload needs the cache system to be ready, so the coroutine waits
            // frame by frame until it is.
            while (!Caching.ready)
            {
                yield return null;
            }
            float elapsedTime = Time.realtimeSinceStartup;
            using (WWW www = WWW.LoadFromCacheOrDownload(bundleData.Url + Const.BUNDLE_EXTENSION, bundleData.Version, bundleData.Crc))
            {
                www.threadPriority = ThreadPriority.Low;
                yield return www;

                // A failed download throws instead of ending quietly, and the message carries both
                // the error text and the bundle URL.
                if (www.error != null)
                {
                    throw new System.Exception("MapLoader Load error:" + www.error + " // " + bundleData.Url);
                }

                AssetBundle bundle = www.assetBundle;
                _assetBundle = bundle;

                baseMap = bundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                if (baseMap == null)
                {
                    yield break;
                }
                resultMap = Instantiate(baseMap) as GameObject;
                www.Dispose();
            }
        }

        /// <summary>
        /// Unload(true) frees the bundle together with every asset loaded from it.
        /// </summary>
        public void clear()
        {
            if (_assetBundle != null)
            {
                _assetBundle.Unload(true);
            }
        }
    }
}
