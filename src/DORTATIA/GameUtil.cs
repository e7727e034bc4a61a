/*
 * Holds shared game helpers: a singleton that owns a MathHelper, clean-up of instantiated object
 * names, child lookup by name, and downward raycasts that find ground height. It also provides
 * screen-point picking, string-to-enum and string-to-bool parsing, fixed mappings from skill slots
 * to animation enums, seconds splitting, and a vibration call gated by an option. Most methods are
 * static and share no state; only MATH_HELPER depends on the instance, which gets its MathHelper
 * in Awake. The three ground-height methods all cast straight down from y 50 at the given x and z,
 * and differ only in which layers count and what they fall back to.
 */
using UnityEngine;



namespace DORTATIA
{
    public class GameUtil : MonoBehaviour
    {
        public const float PI = 3.1415927f;
        private MathHelper _mathHelper;
        private static Transform[] _resourcePosition;
        private string nameRecover = string.Empty;
        private string uniqueKeyTemp = string.Empty;
        private Vector3 tempVector0 = new Vector3();
        private Vector3 tempVector1 = new Vector3();
        private static GameUtil _instance = null;
        /// <summary>
        /// Finds an existing GameUtil once; if there is none, it creates a GameObject carrying the
        /// component and marks it DontDestroyOnLoad. Adding the component runs Awake at once, so a
        /// newly created instance already has MATH_HELPER set.
        /// </summary>
        public static GameUtil GetInstace
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(GameUtil)) as GameUtil;
                    if (_instance == null)
                    {
                        var go = new GameObject("GameUtil", typeof(GameUtil));
                        _instance = go.GetComponent<GameUtil>();
                        DontDestroyOnLoad(_instance);
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Until this has run, MATH_HELPER returns null. Each Awake replaces the shared static
        /// _resourcePosition with a fresh array of 22 empty slots.
        /// </summary>
        void Awake()
        {
            _mathHelper = new MathHelper();
            _resourcePosition = new Transform[22];
        }

        public MathHelper MATH_HELPER
        {
            get { return (_mathHelper); }
        }

        /// <summary>
        /// Unity appends "(Clone)" to instantiated objects; every occurrence is removed, e.g.
        /// "Hero(Clone)" becomes "Hero". Unlike NameRecoverReturn, this does not check for null.
        /// </summary>
        public static void NameRecover(GameObject inputGameObject)
        {
            inputGameObject.name = inputGameObject.name.Replace("(Clone)", string.Empty);
        }

        /// <summary>
        /// Same clean-up, but skips null and hands the object back for use inline after
        /// Instantiate.
        /// </summary>
        public static GameObject NameRecoverReturn(GameObject inputGameObject)
        {
            if (null != inputGameObject)
            {
                inputGameObject.name = inputGameObject.name.Replace("(Clone)", string.Empty);
            }
            return inputGameObject;
        }

        /// <summary>
        /// The key is only the string hash, so equal strings always share a key and different
        /// strings can collide.
        /// </summary>
        public int UniqueKey(string inputString)
        {
            return inputString.GetHashCode();
        }

        /// <summary>
        /// Appends the current millisecond (0 to 999) before hashing, e.g. "Orc" at 42 ms hashes
        /// "Orc42". The same input therefore repeats its key whenever the millisecond value
        /// repeats.
        /// </summary>
        public int UniqueKey2(string inputString)
        {
            uniqueKeyTemp = (inputString + System.DateTime.Now.Millisecond.ToString());
            return uniqueKeyTemp.GetHashCode();
        }

        /// <summary>
        /// Also appends x and z in current-culture text, e.g. "Orc", 42 ms, 1.5, 3 hashes
        /// "Orc421.53".
        /// </summary>
        public int UniqueKey3(string inputString, float x, float z)
        {
            uniqueKeyTemp = (inputString + System.DateTime.Now.Millisecond.ToString() + x.ToString() + z.ToString());
            return uniqueKeyTemp.GetHashCode();
        }

        /// <summary>
        /// The autorotate flags only matter when screenOrient is AutoRotation, where they allow all
        /// four orientations; a fixed orientation locks the screen.
        /// </summary>
        public void SetScreenOrient(ScreenOrientation screenOrient)
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.orientation = screenOrient;
        }

        /// <summary>
        /// Depth-first search that checks the given transform itself first, then its children in
        /// sibling order. It returns the first exact, case-sensitive name match, or null.
        /// Enumerating a Transform includes inactive children, unlike FindAllChaild.
        /// </summary>
        public static Transform GetAllChilds(Transform transformForSearch, string name)
        {
            if (transformForSearch.name.Equals(name))
            {
                return transformForSearch;
            }
            else
            {
                foreach (Transform child in transformForSearch.transform)
                {
                    var retTrans = GetAllChilds(child, name);
                    if (retTrans != null)
                    {
                        return retTrans;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Clear removes live particles before Stop halts emission, so the effect vanishes at once
        /// instead of fading out. The object must carry a ParticleSystem.
        /// </summary>
        public static void ParticleEffectEnd(GameObject particleObject)
        {
            particleObject.particleSystem.Clear();
            particleObject.particleSystem.Stop();
        }

        /// <summary>
        /// Returns the y of the first hit below (x, 50, z), or 0 when nothing is hit; surfaces
        /// above y 50 are never found.
        /// </summary>
        public static float GetYPos(float x, float z)
        {
            Vector3 origin = new Vector3(0.5f, 50.0f, 5.0f);
            Ray ray = new Ray(origin, new Vector3(0, -1, 0));
            origin.x = x;
            origin.z = z;

            RaycastHit hit;
            int LayerAll = -1;
            int LayerIgnore = (1 << LayerMask.NameToLayer(GameBaseDefine.GetBasePlayerLayer()))
                | (1 << LayerMask.NameToLayer(GameBaseDefine.GetTriggerLayer()));
            // Subtracting the ignore bits from -1 (all bits set) clears exactly those bits, e.g.
            // layers 8 and 9 give 0x300 and a mask of every other layer. This keeps player and
            // trigger colliders from counting as ground.
            int layerMask = LayerAll - LayerIgnore;
            if (Physics.Raycast(origin, -Vector3.up, out hit, Mathf.Infinity, layerMask))
            {
                return hit.point.y;
            }

            return 0;
        }

        /// <summary>
        /// Same cast, but against the default raycast layers, so player and trigger colliders can
        /// be hit.
        /// </summary>
        public static float GetYPosNoMask(float x, float z)
        {
            Vector3 origin = new Vector3(0.5f, 50.0f, 5.0f);
            Ray ray = new Ray(origin, new Vector3(0, -1, 0));
            origin.x = x;
            origin.z = z;

            RaycastHit hit;
            if (Physics.Raycast(origin, -Vector3.up, out hit, Mathf.Infinity))
            {
                return hit.point.y;
            }

            return 0;
        }

        /// <summary>
        /// A hit within 0.5 of the battlefield's y is used; a farther hit, or no hit, falls back to
        /// that y. E.g. with the battlefield at y 2, a hit at 2.3 gives 2.3 and a hit at 3.0 gives
        /// 2. A null battlefield gives 0.
        /// </summary>
        public static float GetYPosNoMaskForSpawn(GameObject battlefield, float x, float z)
        {
            if (battlefield == null)
            {
                return 0.0f;
            }

            Vector3 origin = new Vector3(0.5f, 50.0f, 5.0f);
            Ray ray = new Ray(origin, new Vector3(0, -1, 0));
            origin.x = x;
            origin.z = z;

            RaycastHit hit;
            if (Physics.Raycast(origin, -Vector3.up, out hit, Mathf.Infinity))
            {
                if (System.Math.Abs(battlefield.transform.position.y - hit.point.y) > 0.5f)
                {
                    return battlefield.transform.position.y;
                }
                else
                {
                    return hit.point.y;
                }
            }

            return battlefield.transform.position.y;
        }

        

        /// <summary>
        /// Unity defers destruction to the end of the frame; the null check also skips objects that
        /// are already destroyed.
        /// </summary>
        public static void Delete(UnityEngine.Object input)
        {
            if (input != null)
            {
                Destroy(input);
            }
            input = null;
        }

        /// <summary>
        /// Casts from Camera.main through the pixel position and returns the first collider on
        /// layerMask within maxDistance. Returns null when there is no main camera or no hit.
        /// </summary>
        public static Collider GetColliderAtPosition(Vector3 screenPos, LayerMask layerMask, float maxDistance = 1000f)
        {
            RaycastHit hit;
            var camera = Camera.main;
            if (camera == null)
                return null;

            var ray = camera.ScreenPointToRay(screenPos);
            if (Physics.Raycast(ray, out hit, maxDistance, (int)layerMask))
            {
                return hit.collider;
            }

            return null;
        }

        /// <summary>
        /// Table flags written as TRUE/FALSE (any case) or 1/0; anything else is false.
        /// </summary>
        public static bool StringToBool(string inputString)
        {
            if (string.IsNullOrEmpty(inputString))
                return false;
            // Both checks trim, so " True " and "1 " are true, while "yes" or "2" are false.
            return inputString.Trim().ToUpper() == "TRUE" || inputString.Trim() == "1";
        }

        /// <summary>
        /// Loads a skill animation clip by its ANIMAION_CLIP name from the hero costume's animation
        /// bundle (AnimationLoader). isCommonModel_ chose the clip source by model in the version
        /// ObjectSkillSlot was written for; this version has the one source.
        /// </summary>
        public static System.Collections.IEnumerator GetAnimationClip(bool isCommonModel_, ANIMAION_CLIP clip_, System.Action<AnimationClip> returnClip_)
        {
            // The coroutine waits on whatever AniSkillLoad returns, and the clip arrives through
            // returnClip_. The enum member's name is passed, e.g. Skill_A becomes "Skill_A", with
            // the costume DataManager holds at call time.
            yield return MonoSingleton<GameObjectManager, DontDestroyable>.inst.ANIMATION_LOADER.AniSkillLoad(returnClip_, MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex, clip_.ToString());
        }

        /// <summary>
        /// Never throws: null, an unknown name or a non-enum T all yield default(T), i.e. the
        /// enum's 0 value. A bad string is therefore indistinguishable from a real zero member.
        /// </summary>
        public static T StringToEnum<T>(string inputString)
        {
            T resultEnum = default(T);
            try
            {
                resultEnum = StringToEnum_UnSafe<T>(inputString);
                return resultEnum;
            }
            catch (System.Exception)
            {
                return resultEnum;
            }
        }

        /// <summary>
        /// Case-insensitive and throws on failure; "skill_a" gives Skill_A, and numeric text also
        /// parses.
        /// </summary>
        public static T StringToEnum_UnSafe<T>(string inputString)
        {
            return (T)System.Enum.Parse(typeof(T), inputString, true);
        }

        /// <summary>
        /// SLOT_0 to SLOT_5 map in order to A to F, and any other slot gives None. The other slot
        /// mappers follow the same order, so a new slot must be added to each of them.
        /// </summary>
        public static ANIMAION_CLIP SlotToAnimationClip_Pre(SKILL_SLOT slot)
        {
            switch (slot)
            {
                case SKILL_SLOT.SLOT_0: return (ANIMAION_CLIP.PreSkill_A);
                case SKILL_SLOT.SLOT_1: return (ANIMAION_CLIP.PreSkill_B);
                case SKILL_SLOT.SLOT_2: return (ANIMAION_CLIP.PreSkill_C);
                case SKILL_SLOT.SLOT_3: return (ANIMAION_CLIP.PreSkill_D);
                case SKILL_SLOT.SLOT_4: return (ANIMAION_CLIP.PreSkill_E);
                case SKILL_SLOT.SLOT_5: return (ANIMAION_CLIP.PreSkill_F);
                default: return (ANIMAION_CLIP.None);
            }
        }

        public static ANIMAION_CLIP SlotToAnimationClip_Skill(SKILL_SLOT slot)
        {
            switch (slot)
            {
                case SKILL_SLOT.SLOT_0: return (ANIMAION_CLIP.Skill_A);
                case SKILL_SLOT.SLOT_1: return (ANIMAION_CLIP.Skill_B);
                case SKILL_SLOT.SLOT_2: return (ANIMAION_CLIP.Skill_C);
                case SKILL_SLOT.SLOT_3: return (ANIMAION_CLIP.Skill_D);
                case SKILL_SLOT.SLOT_4: return (ANIMAION_CLIP.Skill_E);
                case SKILL_SLOT.SLOT_5: return (ANIMAION_CLIP.Skill_F);
                default: return (ANIMAION_CLIP.None);
            }
        }

        /// <summary>
        /// Same mapping into ANIMATION, whose empty member is spelled none.
        /// </summary>
        public static ANIMATION SlotToAnimation_Pre(SKILL_SLOT slot)
        {
            switch (slot)
            {
                case SKILL_SLOT.SLOT_0: return (ANIMATION.PreSkill_A);
                case SKILL_SLOT.SLOT_1: return (ANIMATION.PreSkill_B);
                case SKILL_SLOT.SLOT_2: return (ANIMATION.PreSkill_C);
                case SKILL_SLOT.SLOT_3: return (ANIMATION.PreSkill_D);
                case SKILL_SLOT.SLOT_4: return (ANIMATION.PreSkill_E);
                case SKILL_SLOT.SLOT_5: return (ANIMATION.PreSkill_F);
                default: return (ANIMATION.none);
            }
        }

        public static ANIMATION SlotToAnimation_Skill(SKILL_SLOT slot)
        {
            switch (slot)
            {
                case SKILL_SLOT.SLOT_0: return (ANIMATION.Skill_A);
                case SKILL_SLOT.SLOT_1: return (ANIMATION.Skill_B);
                case SKILL_SLOT.SLOT_2: return (ANIMATION.Skill_C);
                case SKILL_SLOT.SLOT_3: return (ANIMATION.Skill_D);
                case SKILL_SLOT.SLOT_4: return (ANIMATION.Skill_E);
                case SKILL_SLOT.SLOT_5: return (ANIMATION.Skill_F);
                default: return (ANIMATION.none);
            }
        }

        /// <summary>
        /// Maps member by member rather than by numeric value, so the two enums' orders need not
        /// match. Anything outside the twelve skill clips gives none.
        /// </summary>
        public static ANIMATION AnimationClipToAnimation(ANIMAION_CLIP clip)
        {
            switch (clip)
            {
                case ANIMAION_CLIP.PreSkill_A: return (ANIMATION.PreSkill_A);
                case ANIMAION_CLIP.PreSkill_B: return (ANIMATION.PreSkill_B);
                case ANIMAION_CLIP.PreSkill_C: return (ANIMATION.PreSkill_C);
                case ANIMAION_CLIP.PreSkill_D: return (ANIMATION.PreSkill_D);
                case ANIMAION_CLIP.PreSkill_E: return (ANIMATION.PreSkill_E);
                case ANIMAION_CLIP.PreSkill_F: return (ANIMATION.PreSkill_F);

                case ANIMAION_CLIP.Skill_A: return (ANIMATION.Skill_A);
                case ANIMAION_CLIP.Skill_B: return (ANIMATION.Skill_B);
                case ANIMAION_CLIP.Skill_C: return (ANIMATION.Skill_C);
                case ANIMAION_CLIP.Skill_D: return (ANIMATION.Skill_D);
                case ANIMAION_CLIP.Skill_E: return (ANIMATION.Skill_E);
                case ANIMAION_CLIP.Skill_F: return (ANIMATION.Skill_F);

                default: return (ANIMATION.none);
            }
        }

        /// <summary>
        /// The tens digit comes from the character (Ed 10, Siren 20, Cain 30, Rena 40, any other
        /// 10) and the ones digit from the slot (SLOT_0 to SLOT_2 add 1 to 3, others add 0). E.g.
        /// Siren with SLOT_1 gives 22.
        /// </summary>
        public static int GetWeaponNormalAttack(int CostumeIndex, NORMAL_ATTACK_SLOT slot)
        {
            int iIndex = 10;

            CostumeInfoData costumedata = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(CostumeIndex);
            if (costumedata.CharacterTarget == Packet.DataType.eCharacterTarget.Ed)
            {
                iIndex = 10;
            }
            else if (costumedata.CharacterTarget == Packet.DataType.eCharacterTarget.Siren)
            {
                iIndex = 20;
            }
            else if (costumedata.CharacterTarget == Packet.DataType.eCharacterTarget.Cain)
            {
                iIndex = 30;
            }
            else if (costumedata.CharacterTarget == Packet.DataType.eCharacterTarget.Rena)
            {
                iIndex = 40;
            }

            switch (slot)
            {
                case NORMAL_ATTACK_SLOT.SLOT_0: iIndex++; break;
                case NORMAL_ATTACK_SLOT.SLOT_1: iIndex += 2; break;
                case NORMAL_ATTACK_SLOT.SLOT_2: iIndex += 3; break;
            }

            return iIndex;
        }

        /// <summary>
        /// Checks the object itself and its active descendants, returning the first whose name
        /// equals the enum member name, or null. Inactive children are skipped because
        /// includeInactive is not passed.
        /// </summary>
        public static Transform FindAllChaild(GameObject inputObject, RESOURCE_POSITION ResourcePosition)
        {
            string strRes = ResourcePosition.ToString();
            Transform[] collections = inputObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < collections.Length; i++)
            {
                if (collections[i].gameObject.name == strRes)
                {
                    return collections[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Falls back to the object's own position, so callers always get a usable point.
        /// </summary>
        public static Vector3 GetNodePos(GameObject inptuObject, RESOURCE_POSITION ResourcePosition)
        {
            Transform targetTransform = FindAllChaild(inptuObject, ResourcePosition);
            if (targetTransform != null)
            {
                return targetTransform.position;
            }
            return inptuObject.transform.position;
        }

        public static Transform GetNodeTransform(GameObject inptuObject, RESOURCE_POSITION ResourcePosition)
        {
            Transform targetTransform = FindAllChaild(inptuObject, ResourcePosition);
            if (targetTransform != null)
            {
                return targetTransform;
            }
            return inptuObject.transform;
        }

        /// <summary>
        /// Returns true for any zone and portal.
        /// </summary>
        public static bool ZoneWarpPortal(int zoneindex, int portalindex)
        {
            return true;
        }

        public static bool ZoneWarpTriger(int zoneindex)
        {
            return true;
        }

        /// <summary>
        /// Always reports AOS.
        /// </summary>
        public static Packet.Define.eDeviceType GetDeviceType()
        {
            Packet.Define.eDeviceType device = Packet.Define.eDeviceType.MAX;

            device = Packet.Define.eDeviceType.AOS;
            return device;
        }


        /// <summary>
        /// Splits the total seconds passed in iSecond and overwrites all three values; the incoming
        /// iHour and iMinute are not read. Hours do not wrap, e.g. 3725 gives 1, 2, 5 and 90000
        /// gives 25, 0, 0.
        /// </summary>
        public static void GetCurrentTime(ref int iHour, ref int iMinute, ref int iSecond)
        {
            iHour = iSecond / (60 * 60);
            iMinute = (iSecond % (60 * 60)) / 60;
            // iSecond is overwritten last because the lines above still need the total.
            iSecond = (iSecond % (60 * 60)) % 60;
        }


        /// <summary>
        /// E.g. 90061 gives 1 day, 1 hour, 1 minute and 1 second. Taking minutes modulo an hour
        /// works because a day is a whole number of hours.
        /// </summary>
        public static void GetCurrentTime(ref int iDay, ref int iHour, ref int iMinute, ref int iSecond)
        {
            iDay = iSecond / (60 * 60 * 24);
            iHour = (iSecond - iDay * (60 * 60 * 24)) / (60 * 60);
            iMinute = (iSecond % (60 * 60)) / 60;
            iSecond = (iSecond % (60 * 60)) % 60;
        }

        /// <summary>
        /// E.g. 5 gives "item_5", with no zero padding.
        /// </summary>
        public static string GetEntryName(int idx_)
        {
            return string.Concat("item", "_", idx_.ToString());
        }

        /// <summary>
        /// Vibrates only when the battle-end vibration option is ON, passing 500 to the native
        /// plugin.
        /// </summary>
        public static void Playvibrate()
        {
            GAME_OPTION_BATTLE_END_VIBRATE vibrate = MonoSingleton<GameOptions, DontDestroyable>.inst.BATTLE_END_VIBRATE;
            if (vibrate == GAME_OPTION_BATTLE_END_VIBRATE.ON)
            {
                MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Vibrate(500);
            }
        }
    }
}
