/*
 * Turns monster table rows into live monster objects. It reuses a matching pooled object when one
 * exists and otherwise loads the prefab from an asset bundle. Load and Load_preLoadPool add each
 * load to _monsterLoadList and wait until their entry reaches the front. They then run __Load,
 * which finds or downloads the bundle, instantiates the prefab and fills a MonsterObject from the
 * row. Bundles stay cached in _monsterBundles under the hash of their path until clear unloads
 * them. The pool is taken from GameObjectManager in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class MonsterLoader : MonoBehaviour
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
        /// <summary>
        /// One queued load. The loader reads only its Process field, which starts at READY (the
        /// enum's 0 default), becomes PROCESS when the entry is started and becomes END when its
        /// load finishes.
        /// </summary>
        public class monsterloadData
        {
            private MonsterInfoData _inputMonsterInfo;
            private Vector3 _pos;
            private Quaternion _rot;
            public MONSTER_LOAD_PROCESS Process;
            public monsterloadData(MonsterInfoData inputMonsterInfo, Vector3 pos, Quaternion rot)
            {
                _inputMonsterInfo = inputMonsterInfo;
                _pos = pos;
                _rot = rot;
            }
            public void LoadStart()
            {
                // The state only moves forward, so the repeated calls from waiting loaders change
                // nothing after the first.
                if (Process < MONSTER_LOAD_PROCESS.PROCESS)
                {
                    Process = MONSTER_LOAD_PROCESS.PROCESS;
                }
            }
            public void LoadEnd()
            {
                Process = MONSTER_LOAD_PROCESS.END;
            }
        }
        public enum MONSTER_LOAD_PROCESS
        {
            READY = 0,
            PROCESS = 1,
            END = 2,
            COUNT = 3,
        }
        /// <summary>
        /// Set in Start; until then both public Load methods end at once without calling back.
        /// </summary>
        GameObjectPoolForMonster _monsterPool;
        Dictionary<int, AssetBundleRef> _monsterBundles = new Dictionary<int, AssetBundleRef>();
        /// <summary>
        /// Pending loads in arrival order; only the entry at index 0 is allowed to run.
        /// </summary>
        List<monsterloadData> _monsterLoadList = new List<monsterloadData>();

        void Start()
        {
            _monsterPool = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MONSTER_POOL;
        }

        /// <summary>
        /// Hands the caller a running monster through returnGameObject, reusing a pooled object of
        /// the same resource or loading a new one. The callback is not called when the pool is
        /// missing or the load fails.
        /// </summary>
        public IEnumerator Load(Action<GameObjectMonsterPoolData> returnGameObject, MonsterInfoData inputMonsterInfo, Vector3 pos, Quaternion rot)
        {
            if (null == _monsterPool)
                yield break;//null pointer오류를 회피하기 위해 예외처리 해준다

            List<GameObjectMonsterPoolData> objectPoolData = _monsterPool.OBJECT_POOL_DATA;
            List<GameObjectMonsterPoolData> objectRunData = _monsterPool.OBJECT_RUN_DATA;

            int poolCount = objectPoolData.Count;
            for (int forcount = 0; forcount < poolCount; ++forcount)
            {
                GameObjectMonsterPoolData tempData = objectPoolData[forcount];
                if (null == tempData)
                {
                    continue;
                }

                // Pool entries are matched on the unique key of the resource name, the same key
                // given to new records further down.
                if (tempData.DataKeyByname == GameUtil.GetInstace.UniqueKey(inputMonsterInfo.Resource))
                {
                    // Unity's == reports a destroyed object as null, so a record whose object is
                    // gone is handed to MoveToPool and the search stops, falling through to a
                    // fresh load.
                    if (tempData._gameObject == null)
                    {
                        _monsterPool.MoveToPool(tempData);
                        break;
                    }
                    else
                    {
                        // A reused monster is moved to the requested spot and revived before it
                        // goes to the run list and back to the caller.
                        tempData.SetPos(pos);
                        tempData.SetRot(rot);

                        if (tempData._gameObject != null)
                        {
                            MonsterObject monsterObject = tempData._gameObject.GetComponent<MonsterObject>();
                            if (monsterObject != null)
                            {
                                monsterObject.SetRebirth();
                            }
                        }

                        _monsterPool.MoveToRun(tempData);
                        returnGameObject(tempData);
                        yield break;
                    }
                }
            }

            //몬스터 로딩 딜레이
            monsterloadData tempMonsterLoadDAta = new monsterloadData(inputMonsterInfo, pos, rot);
            if (tempMonsterLoadDAta == null)
            {
                yield break;
            }

            _monsterLoadList.Add(tempMonsterLoadDAta);

            if (_monsterLoadList[0] == null)
            {
                yield break;
            }

            _monsterLoadList[0].LoadStart();

            // Each waiting caller keeps starting whichever entry is at the front, so this entry
            // only becomes PROCESS once every entry ahead of it has been removed. For example,
            // with loads A and B queued, B loops here until A is removed and B's own call starts
            // it.
            while (tempMonsterLoadDAta.Process != MONSTER_LOAD_PROCESS.PROCESS)
            {
                _monsterLoadList[0].LoadStart();
                yield return null;
            }

            GameObject monster = null;
            // __Load reports through the lambda; monster stays null when the bundle data, the
            // prefab or the download is missing.
            yield return StartCoroutine(__Load((GameObject returnMonObject) => { monster = returnMonObject; }, inputMonsterInfo, pos, rot));

            if (monster == null)
            {
                // A failed load still leaves the queue so the loads behind it can start.
                _monsterLoadList.Remove(tempMonsterLoadDAta);
                yield break;
            }

            // The new instance is wrapped in a pool record keyed like the reused ones, so a later
            // Load of the same resource can match it once it sits in the pool list.
            GameObjectMonsterPoolData inputData = new GameObjectMonsterPoolData();
            inputData.DataKeyByname = GameUtil.GetInstace.UniqueKey(inputMonsterInfo.Resource);
            inputData._gameObject = monster;
            inputData.name = inputMonsterInfo.Resource;
            _monsterPool.MoveToRun(inputData);

            // The front entry here is this call's own entry, since it only passed the wait once at
            // the front and new entries are only appended. Removing it lets the next queued load
            // start.
            _monsterLoadList[0].LoadEnd();
            _monsterLoadList.Remove(tempMonsterLoadDAta);
            returnGameObject(inputData);
        }

        /// <summary>
        /// Runs the same queued load as Load, but it does not search the pool first. The new object
        /// goes to the pool list instead of the run list, so it waits there, inactive, for a later
        /// Load to reuse it.
        /// </summary>
        public IEnumerator Load_preLoadPool(Action<GameObjectMonsterPoolData> returnGameObject, MonsterInfoData inputMonsterInfo, Vector3 pos, Quaternion rot)
        {
            if (null == _monsterPool)
                yield break;//null pointer오류를 회피하기 위해 예외처리 해준다

            List<GameObjectMonsterPoolData> objectPoolData = _monsterPool.OBJECT_POOL_DATA;
            List<GameObjectMonsterPoolData> objectRunData = _monsterPool.OBJECT_RUN_DATA;

            //몬스터 로딩 딜레이
            monsterloadData tempMonsterLoadDAta = new monsterloadData(inputMonsterInfo, pos, rot);
            if (tempMonsterLoadDAta == null)
            {
                yield break;
            }

            _monsterLoadList.Add(tempMonsterLoadDAta);

            if (_monsterLoadList[0] == null)
            {
                yield break;
            }

            _monsterLoadList[0].LoadStart();

            while (tempMonsterLoadDAta.Process != MONSTER_LOAD_PROCESS.PROCESS)
            {
                _monsterLoadList[0].LoadStart();
                yield return null;
            }

            GameObject monster = null;
            yield return StartCoroutine(__Load((GameObject returnMonObject) => { monster = returnMonObject; }, inputMonsterInfo, pos, rot));

            if (monster == null)
            {
                _monsterLoadList.Remove(tempMonsterLoadDAta);
                yield break;
            }

            GameObjectMonsterPoolData inputData = new GameObjectMonsterPoolData();
            inputData.DataKeyByname = GameUtil.GetInstace.UniqueKey(inputMonsterInfo.Resource);
            inputData._gameObject = monster;
            inputData.name = inputMonsterInfo.Resource;
            _monsterPool.MoveToPool(inputData);

            _monsterLoadList[0].LoadEnd();
            _monsterLoadList.Remove(tempMonsterLoadDAta);
            returnGameObject(inputData);
        }

        /// <summary>
        /// Builds one monster instance at pos and rot and passes it to returnGameObject. It ends
        /// without a callback when there is no bundle data, when the prefab is not in the bundle,
        /// or when the download fails with any error other than a duplicate load.
        /// </summary>
        IEnumerator __Load(Action<GameObject> returnGameObject, MonsterInfoData inputMonsterInfo, Vector3 pos, Quaternion rot)
        {
            // The bundle path uses only the text before the first underscore of the resource name,
            // so resources such as A_1 and A_2 come from one bundle, while the full name selects
            // the prefab inside it.
            string url = Const.PATH_ROOT_MONSTER + inputMonsterInfo.Resource.Split('_')[0];
            string subAssetName = inputMonsterInfo.Resource;
            cBundleData bundleData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindAssetData(url) as cBundleData;
            if (bundleData == null)
            {
                yield break;
            }

            GameObject baseMap = null;
            GameObject resultMap = null;
            int ResourceHash = url.GetHashCode();

            // assetbundle가능한거는저장        
            if (null != bundleData.AssetBundle && false == _monsterBundles.ContainsKey(ResourceHash))
            {
                AssetBundleRef inputRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
                inputRef.assetBundle = bundleData.AssetBundle;
                _monsterBundles.Add(ResourceHash, inputRef);
            }

            AssetBundleRef bundleRef;
            if (_monsterBundles.TryGetValue(ResourceHash, out bundleRef))
            {
                baseMap = bundleRef.assetBundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                if (baseMap == null)
                {
                    yield break;
                }

                resultMap = Instantiate(baseMap, pos, rot) as GameObject;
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
                        // When the error text matches ERROR_BUNDLE_DUPLICATE_LOAD (compared
                        // through hash codes), another coroutine may have cached the bundle during
                        // the download wait, so the prefab is taken from that cached bundle. Any
                        // other error leaves resultMap null.
                        if (Const.ERROR_BUNDLE_DUPLICATE_LOAD.GetHashCode() == www.error.GetHashCode()
                            && _monsterBundles.TryGetValue(ResourceHash, out bundleRef))
                        {
                            baseMap = bundleRef.assetBundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                            if (baseMap == null)
                            {
                                yield break;
                            }

                            resultMap = Instantiate(baseMap, pos, rot) as GameObject;
                        }
                    }
                    else
                    {
                        AssetBundle bundle = www.assetBundle;

                        baseMap = bundle.Load(subAssetName, typeof(GameObject)) as GameObject;

                        // The downloaded bundle is cached even when the prefab is missing from it,
                        // so clear can still unload it.
                        if (baseMap == null)
                        {
                            AssetBundleRef keepRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
                            keepRef.assetBundle = bundle;
                            _monsterBundles.Add(ResourceHash, keepRef);
                            yield break;
                        }

                        resultMap = Instantiate(baseMap, pos, rot) as GameObject;
                        AssetBundleRef inputRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
                        inputRef.assetBundle = bundle;
                        _monsterBundles.Add(ResourceHash, inputRef);
                        www.Dispose();
                    }
                }
            }

            if (resultMap == null)
            {
                yield break;
            }

            // The row's stats are copied onto a new MonsterObject. Numeric stats are cast to
            // ObscuredInt, the anti-cheat type that keeps the value masked in memory.
            MonsterObject monsterinfo = resultMap.AddComponent<MonsterObject>();

            monsterinfo.Level = inputMonsterInfo.Level;
            monsterinfo.Name = inputMonsterInfo.Name;
            monsterinfo.CharDataIndex = inputMonsterInfo.Monster_Index;

            monsterinfo.HealthPoint = (ObscuredInt)inputMonsterInfo.HealthPoint;
            monsterinfo.AttackPoint = (ObscuredInt)inputMonsterInfo.AttackPoint;
            monsterinfo.DefencePoint = (ObscuredInt)inputMonsterInfo.DefencePoint;

            monsterinfo.Accuracy = (ObscuredInt)inputMonsterInfo.Accuracy;
            monsterinfo.Critical = (ObscuredInt)inputMonsterInfo.Critical;
            monsterinfo.Critical_Damage = (ObscuredInt)inputMonsterInfo.Critical_Damage;
            monsterinfo.Effect_Accuracy = (ObscuredInt)inputMonsterInfo.Effect_Accuracy;

            monsterinfo.Evasion = (ObscuredInt)inputMonsterInfo.Evasion;
            monsterinfo.Block = (ObscuredInt)inputMonsterInfo.Block;
            monsterinfo.Effect_Resist = (ObscuredInt)inputMonsterInfo.Effect_Resist;
            monsterinfo.Justice_Resist = (ObscuredInt)inputMonsterInfo.Justice_Resist;
            monsterinfo.Proprieties_Resist = (ObscuredInt)inputMonsterInfo.Proprieties_Resist;
            monsterinfo.Benevolence_Resist = (ObscuredInt)inputMonsterInfo.Benevolence_Resist;
            monsterinfo.Wisdom_Resist = (ObscuredInt)inputMonsterInfo.Wisdom_Resist;

            // The immunity columns are text, and GameUtil.StringToEnum turns each one into its
            // enum.
            monsterinfo.AirboneImmune = GameUtil.StringToEnum<AIR_BORN_IMMUNE>(inputMonsterInfo.AirBone_Immune);
            monsterinfo.KnockBackImmune = GameUtil.StringToEnum<KNOCKBACK_IMMUNE>(inputMonsterInfo.KnockBack_Immune);
            monsterinfo.KnockDownImmune = GameUtil.StringToEnum<KNOCKDOWN_IMMUNE>(inputMonsterInfo.KnockDown_Immune);
            monsterinfo.StunImmune = GameUtil.StringToEnum<STUN_IMMUNE>(inputMonsterInfo.Stun_Immune);
            monsterinfo.ParalsysImmune = GameUtil.StringToEnum<PARALYSIS_IMMUNE>(inputMonsterInfo.Paralysis_Immune);
            monsterinfo.SleepImmune = GameUtil.StringToEnum<SLEEP_IMMUNE>(inputMonsterInfo.Sleep_Immune);
            monsterinfo.SlienceImmune = GameUtil.StringToEnum<SILENCE_IMMUNE>(inputMonsterInfo.Slience_Immune);
            monsterinfo.AllDebuffImmune = GameUtil.StringToEnum<ALL_DEBUFF_IMMUNE>(inputMonsterInfo.AllDebuff_Immune);

            monsterinfo.BlockadeImmune = GameUtil.StringToEnum<BLOCKADE_IMMUNE>(inputMonsterInfo.Blockade_Immune);
            monsterinfo.DROP_GOLD_MIN = inputMonsterInfo.DropGold_Min;
            monsterinfo.DROP_GOLD_MAX = inputMonsterInfo.DropGold_Max;
            monsterinfo.shaderType = inputMonsterInfo.Shader_Type;


            // The table's move speed is scaled by 1.7, so a value of 2 becomes 3.4.
            monsterinfo.SetMoveSpeed(inputMonsterInfo.Move_Speed * 1.7f);
            monsterinfo.DEAD_EXP = inputMonsterInfo.Dead_EXP;
            // The instance is handed back inactive, so it neither shows nor runs until something
            // activates it.
            resultMap.SetActive(false);

            returnGameObject(GameUtil.NameRecoverReturn(resultMap));
            yield return null;
        }

        /// <summary>
        /// Unloads every cached bundle with the assets loaded from it and empties the cache, so the
        /// next __Load has to download or adopt each bundle again.
        /// </summary>
        public void clear()
        {
            foreach (KeyValuePair<int, AssetBundleRef> a in _monsterBundles)
            {
                if (a.Value.assetBundle != null)
                {
                    a.Value.clear();
                }
            }

            _monsterBundles.Clear();
        }
    }
}
