/*
 * Acts as a runtime registry for spawned game objects. It keeps keyed GameObjects in a dictionary
 * alongside a flat list, owns the loaders and pools for characters, effects, sounds, monsters and
 * actions, and holds team data for both sides plus the scene's stage, navigation, battle-gate and
 * arena controllers. Awake builds the collections, adds the loader components to this GameObject
 * and creates the pools from them. Update ticks the effect, sound and monster pools every frame,
 * and Terminate clears team data before releasing loaders and pools. Effects and sounds come from
 * coroutines that wait on a loader's pop and pass the result to a callback only when an object
 * actually came back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Packet;
using DORTATIA;
using System;

namespace DORTATIA
{
    public class GameObjectManager : MonoManager< GameObjectManager, DontDestroyable >
    {   
        /// <summary>
        /// Key-to-object map for registered objects. _objectListValues mirrors its values as a list
        /// so callers can iterate them, and the add and remove methods keep the two in step except
        /// during a delayed removal.
        /// </summary>
        private Dictionary<int, GameObject> _objectListInfo;
        private List<GameObject> _objectListValues;

        //로딩 Object.... Character, Monster, FX, Sound		
        private CharacterLoader _CharacterLoader;
        private GameFxLoader _gameFXLoader;
        private AnimationLoader _animationLoader;
        private SoundLoader _soundLoader;
        private MonsterLoader _monsterLoader;

        // 게임중 생성한 오브젝트 저장....
        private GameObjectPoolForEffect _gameObjectEffectPool;
        private GameObjectPoolForSound _gameObjectSoundPool;
        private GameObjectPoolForMonster _gameObjectMonsterPool;

        /// <summary>
        /// The player's own character as last assigned through MY_CHARACTER. Identity checks and
        /// position changes below read this field directly, so they ignore the friend switch.
        /// </summary>
        private UnityEngine.GameObject _myCharacterObject = null;
        private UnityEngine.GameObject _TargetObject = null;

        GameObjectEffectPoolData returnEffectPoolData;

        /// <summary>
        /// The getter and setter are not symmetric. The setter always writes _myCharacterObject,
        /// but while IS_ACTIVE_FRIEND is true the getter returns _friendObject, so reading right
        /// after a write can give a different object.
        /// </summary>
        public GameObject MY_CHARACTER {
            get
            {
                if (IS_ACTIVE_FRIEND == false)
                    return _myCharacterObject;

                return _friendObject;
            }
            set
            {
                _myCharacterObject = value;
            }
        }
        //도구.......
        public AnimationLoader ANIMATION_LOADER {
            get {
                return _animationLoader;
            }
        }
        public CharacterLoader CHARACTER_LOADER {
            get {
                return _CharacterLoader;
            }
        }
        public SoundLoader SOUND_LOADER {
            get {
                return _soundLoader;
            }
            set {
                _soundLoader = value;
            }
        }
        public GameFxLoader GAME_FX_LOADER {
            get {
                return _gameFXLoader;
            }
        }
        public MonsterLoader MONSTER_LOADER {
            get {
                return _monsterLoader;
            }
            set {
                _monsterLoader = value;
            }
        }

        /// <summary>
        /// Chooses which object MY_CHARACTER hands out: false gives the player's character and true
        /// gives the object set through Set_Friend_Character.
        /// </summary>
        public bool IS_ACTIVE_FRIEND { set; get; }

        public GameObjectPoolForEffect EFFECT_POOL {
            get {
                return _gameObjectEffectPool;
            }
        }        
        public GameObjectPoolForSound SOUND_POOL {
            get {
                return _gameObjectSoundPool;
            }
        }
        public GameObjectPoolForMonster MONSTER_POOL {
            get {
                return _gameObjectMonsterPool;
            }
        }

        private GameObjectPoolForAction _actionPool;
        public GameObjectPoolForAction ACTION_POOL
        {
            get
            {
                return _actionPool;
            }
        }
        /// <summary>
        /// ProcessBlock instances handed in through Collect_processBlock, held until
        /// Release_processBlock destroys them all.
        /// </summary>
        private List<ProcessBlock> _processBlockPool;

        /// <summary>
        /// The loaders are added as components on this manager's own GameObject. They are created
        /// before the pools so that the effect and sound pools receive live loader references.
        /// </summary>
        protected override void Awake()
        {
            //모든 오브젝트의 Key값 전체 보관 리스트
            _objectListInfo = new Dictionary<int, GameObject>();
            _objectListValues = new List<GameObject>();

            //로딩 툴 클래스		
            _CharacterLoader = gameObject.AddComponent<CharacterLoader>();
            _gameFXLoader = gameObject.AddComponent<GameFxLoader>();
            _animationLoader = gameObject.AddComponent<AnimationLoader>();
            _soundLoader = gameObject.AddComponent<SoundLoader>();

            // Each pool is built with a number and the loader matching its kind. The monster pool
            // takes whatever _monsterLoader holds at this point, because that field is set only
            // through the MONSTER_LOADER setter.
            _gameObjectEffectPool = new GameObjectPoolForEffect(500, _gameFXLoader);
            _gameObjectSoundPool = new GameObjectPoolForSound(250, (_soundLoader as SoundLoader));
            _gameObjectMonsterPool = new GameObjectPoolForMonster(1000, _monsterLoader);

            _actionPool = gameObject.AddComponent<GameObjectPoolForAction>();
            _processBlockPool = new List<ProcessBlock>();

            // The team maps already exist from their field initializers. Clearing them here resets
            // any entries left before Awake ran.
            myTeamInfo.Clear();
            otherTeamInfo.Clear();

            DontDestroyOnLoad(_animationLoader);
        }

        /// <summary>
        /// Runs every frame and ticks the effect, sound and monster pools, skipping any that is
        /// null. The action pool is not ticked from here.
        /// </summary>
        protected override void Update()
        {
            if (_gameObjectEffectPool != null)
            {
                _gameObjectEffectPool.Update();                
            }

            if (_gameObjectSoundPool != null)
            {
                _gameObjectSoundPool.Update();
            }                        

            if(MONSTER_POOL != null)
            {
                MONSTER_POOL.Update();
            }
        }

        public override void Initialize() { }
        /// <summary>
        /// Clears team data first, then each loader and pool: the character loader, then the sound
        /// pool and its loader, the effect pool and its loader, the animation loader, pooled
        /// actions, process blocks, and finally the monster pool. A pool and its loader are
        /// released together.
        /// </summary>
        public override void Terminate()
        {
            Release_MyTeamInfo();
            Release_OtherTeamInfo();

            _CharacterLoader.clear();
            Release_Sound_Pool();
            Release_Effect_Pool();
            _gameFXLoader.clear();
            _animationLoader.clear();

            Release_Action();
            Release_processBlock();
            _gameObjectMonsterPool.ReleaseMonsterPool();
        }

        /// <summary>
        /// Returns false and keeps the existing entry when the key is already present, so the first
        /// registration wins. A null object is not rejected. The same GameObject can be added under
        /// two keys, in which case the list holds it twice.
        /// </summary>
        public bool AddGameObject(int inputGameObjectKey, GameObject inputGameObject)
        {
            if (_objectListInfo == null)
                return false;

            if (_objectListInfo.ContainsKey(inputGameObjectKey) == true)
            {
                return false;
            }

            _objectListInfo.Add(inputGameObjectKey, inputGameObject);
            _objectListValues.Add(inputGameObject);
            return true;
        }

        /// <summary>
        /// Checks only for the key. An entry whose object was destroyed elsewhere still counts as
        /// present.
        /// </summary>
        public bool IsGameObject(int inputGameObjectKey)
        {
            if (_objectListInfo.ContainsKey(inputGameObjectKey) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null for an unknown key. For a registered object that was destroyed without
        /// going through this manager, it returns an entry that Unity reports as null.
        /// </summary>
        public GameObject GetGameObject(int inputGameObjectKey)
        {
            GameObject returnObject;
            if (_objectListInfo.TryGetValue(inputGameObjectKey, out returnObject))
            {
                return returnObject;
            }
            return null;
        }

        /// <summary>
        /// Destroys the object and drops it from both the map and the list. An unknown key does
        /// nothing.
        /// </summary>
        public void RemoveGameObject(int inputGameObjectKey)
        {
            GameObject returnObject;
            if (_objectListInfo.TryGetValue(inputGameObjectKey, out returnObject))
            {
                // Unity's overloaded null check skips Destroy for an object already destroyed
                // elsewhere, but the entry is still removed below.
                if (returnObject != null)
                    Destroy(returnObject);

                _objectListInfo.Remove(inputGameObjectKey);
                // List.Remove drops only the first matching reference. An object registered under
                // two keys leaves one copy in the list.
                _objectListValues.Remove(returnObject);                
            }
        }
        /// <summary>
        /// Unlike RemoveGameObject(int), this leaves the object in _objectListValues, so
        /// GetObjectListValues can still return it after the key is gone and until the delay
        /// has passed.
        /// </summary>
        public void RemoveGameObjectDelay(int inputGameObjectKey, float delayTime = 0.0f)
        {
            GameObject returnObject;
            if (_objectListInfo.TryGetValue(inputGameObjectKey, out returnObject))
            {
                if (returnObject != null)
                    Destroy(returnObject, delayTime);

                _objectListInfo.Remove(inputGameObjectKey);
                // The key is freed at once, so the same key can be registered again right away,
                // while the list entry stays until the coroutine below finishes. For example, with
                // delayTime 2, GetObjectListValues still includes the object for about two seconds
                // of game time.
                StartCoroutine(RemoveListValueDelay(returnObject, delayTime));
            }
        }

        /// <summary>
        /// WaitForSeconds runs on scaled game time, so changing Time.timeScale stretches or
        /// shortens the delay. If RemoveAllGameObject clears the list first, the later Remove finds
        /// nothing and does nothing.
        /// </summary>
        private IEnumerator RemoveListValueDelay(GameObject target, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            _objectListValues.Remove(target);
        }

        /// <summary>
        /// Only destroys the object. Any dictionary key or list entry that refers to it stays in
        /// place and afterwards compares equal to null.
        /// </summary>
        public void RemoveGameObject(UnityEngine.GameObject inputGameObject)
        {                        
            Destroy(inputGameObject);
        }

        /// <summary>
        /// The keyed dictionary and _objectListValues are both cleared. The effect pool is emptied
        /// for a zone load, while the sound and
        /// monster pools are left as they are.
        /// </summary>
        public void RemoveAllGameObject()
        {            
            // Destroy is deferred by Unity, so destroying while enumerating the dictionary does
            // not modify it, and the clears below run safely afterwards.
            foreach (var item in _objectListInfo.Values)
            {
                Destroy(item);
            }

            _objectListInfo.Clear();
            _objectListValues.Clear();
            _gameObjectEffectPool.RemoveAllForZoneLoad();

            // Forces a full managed collection after a zone-wide clear, which pauses the frame for
            // as long as the collection takes.
            GC.Collect();
        }


        /// <summary>
        /// Returns the live list rather than a copy, so anything the caller adds or removes changes
        /// what this manager tracks.
        /// </summary>
        public List<GameObject> GetObjectListValues()
        {
            return _objectListValues;
        }

        /// <summary>
        /// Coroutine, so callers must run it with StartCoroutine. The callback runs only on
        /// success. On a null name, the name "Max", a null pool result or a null object, it ends
        /// without calling back, and a caller's captured variable keeps its default.
        /// </summary>
        public IEnumerator ShowLoadEffect(System.Action<GameObject> returnGameObject, string inputEffectName, Vector3 pos, Quaternion rot)
        {
            if ( inputEffectName == null )
                yield break;

            // The literal name "Max" is treated the same as no effect and returns early, before
            // the loader is asked.
            if (inputEffectName == "Max")
                yield break;

            GameObjectEffectPoolData effectPoolData = null;
            // Yielding the nested coroutine suspends this one until the loader's pop finishes. The
            // lambda copies pop's result into the local variable, which is checked once control
            // returns here.
            yield return StartCoroutine(_gameFXLoader.pop((GameObjectEffectPoolData returnEffectPoolData) =>
            {
                effectPoolData = returnEffectPoolData;
            }, inputEffectName, pos, rot));

            if (effectPoolData == null)
                yield break;

            if (effectPoolData._gameObject == null)
                yield break;

            // Position and rotation are set again after pop returns, even though pop also received
            // them. The object is then activated before it is handed to the callback.
            effectPoolData._gameObject.transform.position = pos;
            effectPoolData._gameObject.transform.rotation = rot;
            effectPoolData._gameObject.SetActive(true);

            // 게임에서 사용할 꺼니 참조를 관리해야 한다.... 박터트러질수 있다.

            returnGameObject(effectPoolData._gameObject);
        }

        /// <summary>
        /// Same flow as ShowLoadEffect, but the callback receives the pool data wrapper instead of
        /// its GameObject.
        /// </summary>
        public IEnumerator ShowLoadEffectPoolData(System.Action<GameObjectEffectPoolData> returnGameObject, string inputEffectName, Vector3 pos, Quaternion rot)
        {
            if (inputEffectName == null)
                yield break;

            if (inputEffectName == "Max")
                yield break;

            GameObjectEffectPoolData effectPoolData = null;
            yield return StartCoroutine(_gameFXLoader.pop((GameObjectEffectPoolData returnEffectPoolData) =>
            {
                effectPoolData = returnEffectPoolData;
            }, inputEffectName, pos, rot));

            if (effectPoolData == null)
                yield break;

            if (effectPoolData._gameObject == null)
                yield break;

            effectPoolData._gameObject.transform.position = pos;
            effectPoolData._gameObject.transform.rotation = rot;
            effectPoolData._gameObject.SetActive(true);

            returnGameObject(effectPoolData);
        }

	    /// <summary>
	    /// Loads the effect the same way, but leaves it inactive instead of showing it.
	    /// </summary>
	    public IEnumerator ShowLoadEffectForHide(System.Action<GameObject> returnGameObject, string inputEffectName, Vector3 pos, Quaternion rot)
	    {
            if (inputEffectName == null)
                yield break;

            if (inputEffectName == "Max")
                yield break;

		    GameObjectEffectPoolData effectPoolData = null;
		    yield return StartCoroutine(_gameFXLoader.pop((GameObjectEffectPoolData returnEffectPoolData) =>
		    {
			    effectPoolData = returnEffectPoolData;
		    }, inputEffectName, pos, rot));
            
		    if (effectPoolData == null)
			    yield break;

            if (effectPoolData._gameObject == null)
                yield break;

		    effectPoolData._gameObject.transform.position = pos;
		    effectPoolData._gameObject.transform.rotation = rot;
            // Stopping and then playing with children restarts the particle system and all of its
            // child systems. The object is then deactivated, so the restarted effect is not
            // visible until something activates it.
            effectPoolData._gameObject.particleSystem.Stop();
            effectPoolData._gameObject.particleSystem.Play( true );
            effectPoolData._gameObject.SetActive( false);

		    returnGameObject(effectPoolData._gameObject);
	    }

        /// <summary>
        /// Fire-and-forget preload at the world origin. The empty callback throws the returned
        /// object away, so the only result is that the loader has fetched the effect once and left
        /// it inactive.
        /// </summary>
        public void ShowLoadEffect_PreLoad( string inputEffectName )
        {
            StartCoroutine( ShowLoadEffectForHide( ( GameObject returnGamebject ) => { }, inputEffectName, Vector3.zero, Quaternion.identity ) );
        }

        /// <summary>
        /// Spawns at the transform's current position and rotation, taken from trans. The pos and
        /// rot arguments are not read. If loading fails, effectObj stays null and nothing is
        /// parented.
        /// </summary>
        public IEnumerator ShowLoadEffect_RotationFix(string inputEffectName, Transform trans , Vector3 pos , Quaternion rot)
        {
            GameObject effectObj = null;
            yield return StartCoroutine(ShowLoadEffect((GameObject returnGamebject) =>
            {
                effectObj = returnGamebject;
            }, inputEffectName, trans.position, trans.rotation));

            if (effectObj != null)
            {
                // Assigning transform.parent keeps the world rotation set at spawn. Zeroing the
                // local position then pins the effect to trans, so it follows that transform as it
                // moves.
                effectObj.transform.parent = trans;
                effectObj.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// The position comes from tran at the moment pop returns, not from the moment of the call.
        /// </summary>
        public IEnumerator ShowLoadEffect(System.Action<GameObject> returnGameObject, string inputEffectName, Transform tran, Quaternion rot)
        {
            if (inputEffectName == null)
                yield break;

            if (inputEffectName == "Max")
                yield break;

            GameObjectEffectPoolData effectPoolData = null;
            yield return StartCoroutine(_gameFXLoader.pop((GameObjectEffectPoolData returnEffectPoolData) =>
            {
                effectPoolData = returnEffectPoolData;
            }, inputEffectName, tran.position, rot));

            if (effectPoolData == null)
                yield break;

            if (effectPoolData._gameObject == null)
                yield break;
            effectPoolData._gameObject.transform.position = tran.position;
            // Rotation is reset to identity rather than set to rot, so rot only reaches the
            // loader's pop.
            effectPoolData._gameObject.transform.rotation = Quaternion.identity;
            effectPoolData._gameObject.SetActive(true);

            returnGameObject(effectPoolData._gameObject);
        }

        /// <summary>
        /// Transform-based overload that hands back the pool data wrapper, with the same
        /// identity-rotation rule as the ShowLoadEffect overload above.
        /// </summary>
        public IEnumerator ShowLoadEffectPoolData(System.Action<GameObjectEffectPoolData> returnGameObject, string inputEffectName, Transform tran, Quaternion rot)
        {
            if (inputEffectName == null)
                yield break;

            if (inputEffectName == "Max")
                yield break;

            GameObjectEffectPoolData effectPoolData = null;
            yield return StartCoroutine(_gameFXLoader.pop((GameObjectEffectPoolData returnEffectPoolData) =>
            {
                effectPoolData = returnEffectPoolData;
            }, inputEffectName, tran.position, rot));

            if (effectPoolData == null)
                yield break;

            if (effectPoolData._gameObject == null)
                yield break;
            effectPoolData._gameObject.transform.position = tran.position;
            effectPoolData._gameObject.transform.rotation = Quaternion.identity;
            effectPoolData._gameObject.SetActive(true);

            returnGameObject(effectPoolData);
        }

        /// <summary>
        /// Fire-and-forget. The coroutine runs on this manager, and no result or failure is
        /// reported to the caller.
        /// </summary>
        public void ShowLoadEffect_Lock(string inputEffectName, Transform tran, Quaternion rot)
        {
            if (inputEffectName == null)
                return;

            if (inputEffectName == "Max")
                return;

            StartCoroutine(_gameFXLoader.pop_Lock(inputEffectName, tran, rot));
        }
        /// <summary>
        /// Same name checks as ShowLoadEffect_Lock, forwarding a world position instead of a
        /// transform to the loader's pop_UnLock.
        /// </summary>
        public void ShowLoadEffect_UnLock(string inputEffectName, Vector3 pos)
        {
            if (inputEffectName == null)
                return;

            if (inputEffectName == "Max")
                return;
            StartCoroutine(_gameFXLoader.pop_UnLock(inputEffectName, pos));
        }

        /// <summary>
        /// A null name or the literal "none" returns early. type defaults to eCharacterTarget.Max
        /// and, together with isPlayOnAwake_, is passed straight through to the sound loader's pop.
        /// </summary>
        public IEnumerator LoadSound(System.Action<GameObject> returnGameObject, string inputString, Packet.DataType.eCharacterTarget type = Packet.DataType.eCharacterTarget.Max, bool isPlayOnAwake_ = true)
        {
            if (inputString == null || inputString == "none")
                yield break;

            // An empty string passes the earlier check but is stopped here, as is a call made
            // while no sound loader is set. In both cases no callback is made.
            if (_soundLoader != null && inputString.Length > 0)
            {
                GameObjectSoundPoolData SoundPoolData = null;
                yield return StartCoroutine((_soundLoader as SoundLoader).pop((GameObjectSoundPoolData returnEffectPoolData) =>
                {
                    SoundPoolData = returnEffectPoolData;
                }, inputString, type, isPlayOnAwake_));

                if (SoundPoolData != null && SoundPoolData._gameObject != null)
                {
                    // The parent object is looked up by name once and cached. If it is missing,
                    // the sound stays unparented and the search repeats on the next call. Once the
                    // cached object is destroyed, Unity's null check becomes true and it is looked
                    // up again.
                    if (goGameSound == null)
                    {
                        goGameSound = GameObject.Find(gameSoundRootName);
                        if (goGameSound != null)
                            SoundPoolData._gameObject.transform.SetParent(goGameSound.transform);
                    }
                    else
                    {
                        SoundPoolData._gameObject.transform.SetParent(goGameSound.transform);
                    }
                    returnGameObject(SoundPoolData._gameObject);
                }
            }
        }

        // 케릭터 관련 정보들 ======================================================================= 
        private Dictionary<int, CharObjectInfo> myTeamInfo = new Dictionary<int, CharObjectInfo>();
        /// <summary>
        /// Both team maps are created at declaration, so they exist before Awake. Entries are keyed
        /// by an int that the callers supply.
        /// </summary>
        private Dictionary<int, CharObjectInfo> otherTeamInfo = new Dictionary<int, CharObjectInfo>();

        /// <summary>
        /// Scene object name that LoadSound searches for to parent sound objects under.
        /// </summary>
        string gameSoundRootName = "Layer_Destroyable";
        private GameObject goGameSound;
        /// <summary>
        /// Compares against _myCharacterObject directly, so it stays false for the friend object
        /// even while IS_ACTIVE_FRIEND is on.
        /// </summary>
        public bool IsGetMyCharacterObject(GameObject inputObject)
        {
            if (inputObject == _myCharacterObject) {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool IsEnemy(GameObject inputObject, int PropensityEnemy = -1)
        {
            return false ;
        }

        /// <summary>
        /// Checks only the key. A key that is present but holds a null value still counts as a
        /// member.
        /// </summary>
        public bool IsMyTeam(int KeyNum)
        {
            return myTeamInfo.ContainsKey(KeyNum);
        }
        public bool IsOtherTeam(int KeyNum)
        {
            return otherTeamInfo.ContainsKey(KeyNum);
        }
        /// <summary>
        /// Returns false when no arena controller has been registered. Otherwise it asks the
        /// controller for its status.
        /// </summary>
        public bool IsArenaStatus()
        {
            if (arenaContrl == null)
                return false;

            return arenaContrl.GetArenaStatus();
        }

        /// <summary>
        /// Maps the four known targets to their character types. Any other value, including Max,
        /// gives CHARACTER_TYPE.None.
        /// </summary>
        public CHARACTER_TYPE GetCharType(Packet.DataType.eCharacterTarget Target)
        {
            CHARACTER_TYPE retType = CHARACTER_TYPE.None;
            switch (Target) {
                case Packet.DataType.eCharacterTarget.Ed:
                    retType = CHARACTER_TYPE.Ed; break;
                case Packet.DataType.eCharacterTarget.Siren:
                    retType = CHARACTER_TYPE.Siren; break;
                case Packet.DataType.eCharacterTarget.Cain:
                    retType = CHARACTER_TYPE.Cain; break;
                case Packet.DataType.eCharacterTarget.Rena:
                    retType = CHARACTER_TYPE.Rena; break;
                default:
                    break;
            }
            return retType;
        }

        /// <summary>
        /// Each of the four targets maps to one fixed weapon; for example, Siren gives PsychicBow.
        /// Any other target gives WEAPON_TYPE.None.
        /// </summary>
        public WEAPON_TYPE GetBaseWeapon(Packet.DataType.eCharacterTarget Target)
        {
            WEAPON_TYPE retType = WEAPON_TYPE.None;
            switch (Target) {
                case Packet.DataType.eCharacterTarget.Ed:
                    retType = WEAPON_TYPE.ArcaneSword; break;
                case Packet.DataType.eCharacterTarget.Siren:
                    retType = WEAPON_TYPE.PsychicBow; break;
                case Packet.DataType.eCharacterTarget.Cain:
                    retType = WEAPON_TYPE.BlazePistol; break;
                case Packet.DataType.eCharacterTarget.Rena:
                    retType = WEAPON_TYPE.MentalStaff; break;
                default:
                    break;
            }
            return retType;
        }

        /// <summary>
        /// Returns 0 when SkillIndex is 0 or negative, without a table lookup, and also when the
        /// table has no data for that index and reinforce level. Otherwise the level-based value
        /// comes from DataManager.
        /// </summary>
        public float Get_HealthPoint_ForSkillBase(int SkillIndex, int ReinforceLevel, int LV)
        {
            float calcValue = 0.0f;

            if (SkillIndex <= 0)
            {
                return calcValue;
            }

            SkillInfoData SkillData = TableManager.inst.GetSkillInfoData(SkillIndex, ReinforceLevel);
            if (SkillData == null)
            {
                return calcValue;
            }
            calcValue = DataManager.inst.CalcHealthForSkill(SkillData, LV);

            return calcValue;
        }

        /// <summary>
        /// Follows the same guards as the health version, delegating to DataManager's attack
        /// calculation.
        /// </summary>
        public float Get_AttackPoint_ForSkillBase(int SkillIndex, int ReinforceLevel, int LV)
        {
            float calcValue = 0.0f;

            if (SkillIndex <= 0)
            {
                return calcValue;
            }
            SkillInfoData SkillData = TableManager.inst.GetSkillInfoData(SkillIndex, ReinforceLevel);
            if (SkillData == null)
            {
                return calcValue;
            }
            calcValue = DataManager.inst.CalcAttackForSkill(SkillData, LV);

            return calcValue;
        }

        /// <summary>
        /// Follows the same guards as the health version, delegating to DataManager's defence
        /// calculation.
        /// </summary>
        public float Get_DefencePoint_ForSkillBase(int SkillIndex, int ReinforceLevel, int LV)
        {
            float calcValue = 0.0f;

            if (SkillIndex <= 0)
            {
                return calcValue;
            }
            SkillInfoData SkillData = TableManager.inst.GetSkillInfoData(SkillIndex, ReinforceLevel);
            if (SkillData == null)
            {
                return calcValue;
            }
            calcValue = DataManager.inst.CalcDefenceForSkill(SkillData, LV);

            return calcValue;
        }

        /// <summary>
        /// Ignores null info and existing keys, so the first info stored for a key is kept until
        /// the map is released.
        /// </summary>
        public void Add_MyTeamInfo(int KeyNum, CharObjectInfo Info)
        {
            if (Info == null || myTeamInfo.ContainsKey(KeyNum))
                return;

            myTeamInfo.Add(KeyNum, Info);
        }
        public void Add_OtherTeamInfo(int KeyNum, CharObjectInfo Info)
        {
            if (Info == null || otherTeamInfo.ContainsKey(KeyNum))
                return;

            otherTeamInfo.Add(KeyNum, Info);
        }

        /// <summary>
        /// Attaches the character only to an enemy entry that already exists. It never creates one,
        /// so Add_OtherTeamInfo must run first for that key.
        /// </summary>
        public void Insert_CharacterObj(int KeyNum, CharacterObject BaseObj)
        {
            if (BaseObj == null || otherTeamInfo.ContainsKey(KeyNum) == false)
                return;

            otherTeamInfo[KeyNum].CharObj = BaseObj;
        }

        /// <summary>
        /// Sets the flag on every enemy entry that has a character attached and skips entries
        /// without one.
        /// </summary>
        public void Set_OtherTeam_EnableDeath(bool bEnable)
        {
            if (otherTeamInfo.Count > 0)
            {
                foreach (KeyValuePair<int, CharObjectInfo> pair in otherTeamInfo)
                {
                    if ((pair.Value != null) && (pair.Value.CharObj != null))
                    {
                        pair.Value.CharObj.ENABLE_DEATH = bEnable;
                    }
                }
            }
        }

        /// <summary>
        /// Moves only the player's own character object. The friend object is not moved, even while
        /// it is active.
        /// </summary>
        public void SetMyCharacterPosition(Vector3 inputPos)
        { 
            if(_myCharacterObject != null)
            {
                _myCharacterObject.transform.position = inputPos;
            }
        }

        /// <summary>
        /// Scene controllers are registered by whatever sets them up. These setters accept null,
        /// which clears the reference.
        /// </summary>
        private StageController stageContrl = null;
        public void SetStageContrl(StageController Stage)
        {
            stageContrl = Stage;
        }
        public StageController GetStageContrl()
        {
            return stageContrl;
        }

        private NavHelpController navHelpContrl = null;
        public void SetNavHelpContrl(NavHelpController HelpContl)
        {
            navHelpContrl = HelpContl;
        }
        public NavHelpController GetNavHelpContrl()
        {
            return navHelpContrl;
        }

        private BattleGateController battleGateContrl = null;
        public void SetBattleGateContrl(BattleGateController BattleCtrl)
        {
            battleGateContrl = BattleCtrl;
        }
        public BattleGateController GetBattleGateContrl()
        {
            return battleGateContrl;
        }

        /// <summary>
        /// Returns the first entry flagged isFriend, or null if there is none. Dictionary
        /// enumeration order is not guaranteed, so with several friends the one returned is not
        /// defined.
        /// </summary>
        public CharObjectInfo Get_Friend_TeamInfo()
        {
            if(myTeamInfo != null)
            {
                foreach (KeyValuePair<int, CharObjectInfo> item in myTeamInfo)
                {
                    if (item.Value != null)
                    {
                        if (item.Value.isFriend == true)
                        {
                            return item.Value;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the my-team entry whose attached character reports IS_REAL_HERO, or returns null.
        /// Entries without a character are skipped.
        /// </summary>
        public CharObjectInfo Get_Hero_TeamInfo()
        {
            if (myTeamInfo != null)
            {
                foreach (KeyValuePair<int, CharObjectInfo> item in myTeamInfo)
                {
                    if (item.Value != null)
                    {
                        if (item.Value.CharObj != null && item.Value.CharObj.IS_REAL_HERO)
                        {
                            return item.Value;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches my team before the enemy team, so a key present in both returns my team's
        /// entry.
        /// </summary>
        public CharObjectInfo Get_TeamInfo(int KeyNum)
        {
            if (myTeamInfo != null && myTeamInfo.ContainsKey(KeyNum))
            {
                return myTeamInfo[KeyNum];
            }
            if (otherTeamInfo != null && otherTeamInfo.ContainsKey(KeyNum) == true)
            {
                return otherTeamInfo[KeyNum];
            }

            return null;
        }

        /// <summary>
        /// Object that MY_CHARACTER returns while IS_ACTIVE_FRIEND is true.
        /// </summary>
        private GameObject _friendObject;
        public void Set_Friend_Character(GameObject FriendObj)
        {
            _friendObject = FriendObj;
        }

        /// <summary>
        /// Returns the live map rather than a copy, so changes made by the caller alter this
        /// manager's team data.
        /// </summary>
        public Dictionary<int, CharObjectInfo> Get_MyTeamInfo()
        {
            if (myTeamInfo != null)
                return myTeamInfo;
            return null;
        }

        public Dictionary<int, CharObjectInfo> Get_OtherTeamInfo()
        {
            if (otherTeamInfo != null)
                return otherTeamInfo;
            return null;
        }

        private ArenaController arenaContrl = null;
        /// <summary>
        /// A null argument is ignored, so once an arena controller is set, this method cannot clear
        /// it.
        /// </summary>
        public void SetArenaContrl(ArenaController Contrl)
        {
            if(Contrl != null)
                arenaContrl = Contrl;
        }
        public ArenaController GetArenaContrl()
        {
            return arenaContrl;
        }

        /// <summary>
        /// Clears the map without touching the characters it refers to.
        /// </summary>
        public void Release_MyTeamInfo()
        {
            myTeamInfo.Clear();
        }
        public void Release_OtherTeamInfo()
        {
            otherTeamInfo.Clear();
        }

        /// <summary>
        /// Releases the sound pool first and then clears its loader. Both steps are skipped when
        /// the pool is null.
        /// </summary>
        public void Release_Sound_Pool()
        {
            if (_gameObjectSoundPool != null)
            {
                _gameObjectSoundPool.ReleaseSoundPool();
                _soundLoader.clear();
            }
        }

        /// <summary>
        /// Releases the effect pool's objects. The effect loader itself is cleared separately by
        /// Terminate.
        /// </summary>
        public void Release_Effect_Pool()
        {
            if (_gameObjectEffectPool != null)
            {
                _gameObjectEffectPool.ReleaseEffectPool();
            }
        }

        /// <summary>
        /// Null actions are ignored. Others are moved into the action pool.
        /// </summary>
        public void Collect_Action(IGameAction inputAction)
        {
            if(inputAction != null )
                _actionPool.MoveToPool(inputAction );
        }
        public void Release_Action()
        {
            _actionPool.Release_Action();
        }
        /// <summary>
        /// Null blocks are ignored. There is no duplicate check, so the same block can be added
        /// twice.
        /// </summary>
        public void Collect_processBlock(ProcessBlock inputAction)
        {
            if ( inputAction != null )
                _processBlockPool.Add(inputAction);
        }
        /// <summary>
        /// Destroys each non-null collected block, then empties the list so it can collect again.
        /// </summary>
        public void Release_processBlock()
        {
            if (_processBlockPool.Count <= 0)
                return;

            for (int i = 0; i < _processBlockPool.Count; ++i)
            {
                ProcessBlock act = _processBlockPool[i];
                if ( act != null )
                    Destroy(act);
            }
            
            _processBlockPool.Clear();
        }
    }
}
