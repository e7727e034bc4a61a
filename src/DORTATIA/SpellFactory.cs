/*
 * Turns numeric spell ids into SPELL_TYPE_INDEX values and supplies a GameActionBuffBase for a
 * given index. GetIntToSpellType builds the enum member name from the "Spell_" prefix and falls
 * back to SPELL_TYPE_INDEX.Max when the conversion fails. GetSpellAction first searches the
 * ACTION_POOL of the GameObjectManager singleton for an entry with the same INDEX. If it finds
 * one, it passes that entry to MoveToRun and returns it. Otherwise it creates a new
 * ScriptableObject of the buff class tied to that index, stamps the index on it and returns it.
 * Indices with no class give null.
 */
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Has no instance state; both methods are static, and its one field is the shared prefix used
    /// to build enum member names.
    /// </summary>
    public class SpellFactory
    {
        /// <summary>
        /// Joined with the number to form an enum member name, so it has to match how
        /// SPELL_TYPE_INDEX members are named, as in Spell_1001.
        /// </summary>
        private static string spellHeadString = "Spell_";

        /// <summary>
        /// Resolves the enum member by name rather than by casting the int, so an id resolves only
        /// if a member with that exact name exists; for example 1001 gives
        /// SPELL_TYPE_INDEX.Spell_1001.
        /// </summary>
        public static SPELL_TYPE_INDEX GetIntToSpellType(
          int SpellIndex)
        {
            SPELL_TYPE_INDEX result;
            // The int is boxed and concatenated, so 1001 becomes "Spell_1001" and -5 becomes
            // "Spell_-5".
            string str = SpellFactory.spellHeadString + (object)SpellIndex;
            try
            {
                // Parsing is left to the game utility, and anything it throws is caught below
                // instead of reaching the caller.
                result = GameUtil.StringToEnum_UnSafe<SPELL_TYPE_INDEX>(str);
            }
            catch (System.Exception)
            {
                // Max acts as the failure value. GetSpellAction has no case for it, so passing
                // this result on gives null instead of a buff.
                result = SPELL_TYPE_INDEX.Max;
            }
            return result;
        }

        /// <summary>
        /// Returns a buff action for the index, reusing a pooled one when it can. Callers must
        /// handle null, which comes back when nothing in the pool matches and the index has no
        /// class in the switch, as for Max, Spell_11403 and Spell_11404.
        /// </summary>
        public static GameActionBuffBase GetSpellAction(
          SPELL_TYPE_INDEX inputTypeindex)
        {
            // Starts as null so that indices without a switch case fall through to the null return
            // at the end.
            GameActionBuffBase gameActionBuffBase = (GameActionBuffBase)null;
            GameObjectPoolForAction actionPool = MonoSingleton<GameObjectManager, DontDestroyable>.inst.ACTION_POOL;
            // Unity's Object-to-bool conversion is false for a null or destroyed pool. In that
            // case the search is skipped and a new instance is always created.
            if ((bool)(Object)actionPool)
            {
                var objectPoolData = actionPool.OBJECT_POOL_DATA;
                // Reading the count once is enough, because the loop returns right after
                // MoveToRun; any change that call makes to the list is never iterated over.
                int count = objectPoolData.Count;
                for (int index = 0; index < count; ++index)
                {
                    var gameAction = objectPoolData[index];
                    // Entries are checked in list order. The first one whose INDEX matches and
                    // which is a GameActionBuffBase is taken, and destroyed entries fail the bool
                    // test and are passed over.
                    if ((bool)(Object)gameAction && gameAction.INDEX == inputTypeindex)
                    {
                        // The as-cast gives null for a pooled action of another type that has the
                        // same INDEX, and the scan then goes on to the next entry.
                        gameActionBuffBase = gameAction as GameActionBuffBase;
                        if ((bool)(Object)gameActionBuffBase)
                        {
                            // The reused entry is passed to MoveToRun before it is returned.
                            // Instances created further down are not handed to the pool by this
                            // method.
                            actionPool.MoveToRun(gameAction);
                            return gameActionBuffBase;
                        }
                    }
                }
            }
            // Reached only when no pooled buff matched. Each case creates a new instance of one
            // concrete buff class through ScriptableObject.CreateInstance, and any index without a
            // case, SPELL_TYPE_INDEX.Max among them, leaves the variable null.
            switch (inputTypeindex)
            {
                // Spell_1001 to Spell_1010 each create one of the GameActionBuff_DD_ classes.
                case SPELL_TYPE_INDEX.Spell_1001:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1002:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_AP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1003:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_AP_SHD>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1004:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_CRIHP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1005:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_CRI_MY_HP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1006:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_CRISleep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1007:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_PerHP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1008:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_ConutDEB>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1009:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_Reflect>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1010:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DD_Abslution_AP_CRI>();
                    break;
                // Spell_1101 and Spell_1102 map to the DOT pair, and Spell_1201 and Spell_1202
                // below map to the DDT pair with the same suffixes (none, then _PerHP).
                case SPELL_TYPE_INDEX.Spell_1101:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DOT>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1102:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DOT_PerHP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1201:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DDT_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1202:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DDT_PerHP>();
                    break;
                // Spell_1301 to Spell_1306 each create one class. Two of these class names are
                // spelled GameAcion and must be used exactly as written.
                case SPELL_TYPE_INDEX.Spell_1301:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuffStun>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1302:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameAcionBuffParalysis>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1303:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuffSleep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1304:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameAcionBuffSilence>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1305:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuffBlockade>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1306:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Lethargy>();
                    break;
                // Spell_1401 to Spell_1413 create the DEC classes, and Spell_4401 to Spell_4413
                // below create INC classes for the same stats in the same order; for example 1402
                // gives GameActionBuff_DECDEF_Per and 4402 gives GameActionBuff_INCDEF_Per. Some
                // of these class names use the GameACtionBuff spelling.
                case SPELL_TYPE_INDEX.Spell_1401:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameACtionBuff_DECATK_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1402:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECDEF_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1403:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECACC_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1404:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameACtionBuff_DECEVA_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1405:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECCritical_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1406:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECBLK_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1407:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECRES_All_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1408:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECRES_JUS_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1409:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECRES_PRO_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1410:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECRES_BEN_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1411:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECRES_WIS_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1412:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECEFFRES_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1413:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DECEFFACC_Per>();
                    break;
                // Spell_1501 and Spell_1502 create the two Invalid_ classes.
                case SPELL_TYPE_INDEX.Spell_1501:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Invalid_Heal>();
                    break;
                case SPELL_TYPE_INDEX.Spell_1502:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Invalid_Preserve>();
                    break;
                // Spell_4001 to Spell_4003 create two DH classes and GameActionBuff_Bloodsucking.
                case SPELL_TYPE_INDEX.Spell_4001:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DH_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4002:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_DH_PerHP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4003:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Bloodsucking>();
                    break;
                // This is the HOT pair. The HDT pair follows at Spell_4201 and Spell_4202, with
                // the same suffix pattern as the DOT and DDT pairs at 1101 and 1201.
                case SPELL_TYPE_INDEX.Spell_4101:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_HOT_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4102:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_HOT_PerHP>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4201:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_HDT_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4202:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_HDT_PerHP>();
                    break;
                // Spell_4301 to Spell_4304 create the _Keep classes, and Spell_4305 to Spell_4314
                // create IMM classes. Of these, 4309 to 4314 share their suffixes with 1301 to
                // 1306 in the same order, so 4309 pairs with Stun at 1301 and 4314 with Lethargy
                // at 1306.
                case SPELL_TYPE_INDEX.Spell_4301:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Absolution_Keep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4302:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Protection_Keep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4303:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ATK_Shield_Keep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4304:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_HP_Shield_Keep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4305:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_NoAction>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4306:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_LimitAction>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4307:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Weaken>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4308:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_DOTDDT>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4309:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Stun>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4310:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Paralysis>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4311:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Sleep>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4312:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Silence>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4313:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Blockade>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4314:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Lethargy>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4401:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCATK_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4402:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCDEF_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4403:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCACC_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4404:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCEVA_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4405:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCCritical_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4406:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameACtionBuff_INCBLK_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4407:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCAllRES_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4408:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCRES_JUS_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4409:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCRES_PRO_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4410:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCRES_BEN_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4411:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCRES_WIS_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4412:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCEFFRES_Per>();
                    break;
                case SPELL_TYPE_INDEX.Spell_4413:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCEFFACC_Per>();
                    break;
                // Spell_4501 is the only case in the 45xx range.
                case SPELL_TYPE_INDEX.Spell_4501:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Reflect_Damage>();
                    break;
                // Spell_7001 to Spell_7005 create ClearBUF classes, and Spell_7101 to Spell_7104
                // create ClearDEB classes.
                case SPELL_TYPE_INDEX.Spell_7001:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_StillBUF>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7002:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearBUF>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7003:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearBUF_Heal>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7004:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearBUF_Protect>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7005:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearBUF_Strong>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7101:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearDEB>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7102:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearDEB_Damage>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7103:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearDEB_Limit>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7104:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_ClearDEB_Weaken>();
                    break;
                // Spell_7301 to Spell_7306 create CoolD classes. Cases 7303 to 7306 use the
                // suffixes JUS, PRO, BEN and WIS, the same four that recur in the RES cases above
                // and in the _P cases below.
                case SPELL_TYPE_INDEX.Spell_7301:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_Wait>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7302:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_RAll>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7303:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_RJUS>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7304:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_RPRO>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7305:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_RBEN>();
                    break;
                case SPELL_TYPE_INDEX.Spell_7306:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_RWIS>();
                    break;
                // Spell_7401 creates GameActionBuff_Summon_Index and is the only case between 7306
                // and 11001.
                case SPELL_TYPE_INDEX.Spell_7401:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_Summon_Index>();
                    break;
                // From Spell_11001 on, every class name created ends in _P.
                case SPELL_TYPE_INDEX.Spell_11001:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_UseSkill_DH_INT_P>();
                    break;
                // Spell_11101 to Spell_11106 repeat the IMM suffixes of 4309 to 4314 in the same
                // order. Cases 11107 to 11110 create INCDEF_Ratio classes for JUS, WIS, PRO and
                // BEN, in that order.
                case SPELL_TYPE_INDEX.Spell_11101:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Stun_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11102:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Paralysis_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11103:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Sleep_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11104:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Silence_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11105:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Blockade_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11106:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_IMM_Lethargy_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11107:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCDEF_Ratio_JUS_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11108:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCDEF_Ratio_WIS_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11109:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCDEF_Ratio_PRO_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11110:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCDEF_Ratio_BEN_P>();
                    break;
                // Spell_11201 to Spell_11204 create INCATK_Per classes in the same JUS, WIS, PRO,
                // BEN order, and 11205 adds GameActionBuff_INCAllRES_Per_P.
                case SPELL_TYPE_INDEX.Spell_11201:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCATK_Per_JUS_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11202:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCATK_Per_WIS_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11203:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCATK_Per_PRO_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11204:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCATK_Per_BEN_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11205:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_INCAllRES_Per_P>();
                    break;
                // These are the CoolD_Per classes, again in JUS, WIS, PRO, BEN order.
                case SPELL_TYPE_INDEX.Spell_11301:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_Per_JUS_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11302:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_Per_WIS_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11303:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_Per_PRO_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11304:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_CoolD_Per_BEN_P>();
                    break;
                // Cases 11401 and 11402 create the two INCCritical_P classes, one under UseSkill
                // and one under UseNAttack.
                case SPELL_TYPE_INDEX.Spell_11401:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_UseSkill_INCCritical_P>();
                    break;
                case SPELL_TYPE_INDEX.Spell_11402:
                    gameActionBuffBase = ScriptableObject.CreateInstance<GameActionBuff_UseNAttack_INCCritical_P>();
                    break;
                // Spell_11403 and Spell_11404 have cases but create nothing. Asking for them
                // returns null at the check below, unless a pooled entry with that INDEX was
                // already found above.
                case SPELL_TYPE_INDEX.Spell_11403:
                    break;
                case SPELL_TYPE_INDEX.Spell_11404:
                    break;
            }

            // Unity's overloaded equality treats a null reference and a destroyed object alike.
            // Here it catches every index for which the switch left the variable null.
            if ((Object)gameActionBuffBase == (Object)null)
                return (GameActionBuffBase)null;
            // INDEX must be set on every new instance. The pool search above matches only on
            // INDEX.
            gameActionBuffBase.INDEX = inputTypeindex;
            // The caller gets a new instance that has not been passed to the pool. Asking for
            // Spell_1001 twice with no pooled match creates two separate objects.
            return gameActionBuffBase;
        }
    }
}
