/*
 * Plays a named sound through the shared GameObjectManager. ExcuteEffect waits one frame, loads
 * the sound for soundName and _characterTarget, then plays it through its WM_SimpleSound
 * component. ExcuteEffectPreLoad does the same load with the last flag false and only stores the
 * sound's voice delay in the inherited delayTime. A missing sound object or component ends either
 * coroutine quietly.
 */
using UnityEngine;
using System.Collections;
using Packet;
using DataType = Packet.DataType;
using Packet.DataType;

namespace DORTATIA
{
    public class GameActionSound : IGameAction
    {
        public string soundName;

        /// <summary>
        /// Both fields default to their enum's Max member until a caller assigns them.
        /// </summary>
        public DataType.eCharacterTarget _characterTarget = DataType.eCharacterTarget.Max;
        public VOICE_TYPE _voiceType = VOICE_TYPE.Max;
        public GameActionSound()
        {

        }


        public override void Excute(GameObject input)
        {
        }


        public override IEnumerator ExcuteEffect(GameObject input)
        {
            yield return null;

            GameObjectManager Manager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
           
            GameObject sound=null;

            // Yielding on the started coroutine waits until LoadSound finishes, so the callback
            // has already set sound, or left it null, before the check below.
            yield return Manager.StartCoroutine(Manager.LoadSound(delegate(GameObject returnGamebject) { sound = returnGamebject; }, 
                soundName, _characterTarget, true));

            // 적용
            if (sound == null)
                yield break;

            WM_SimpleSound simplesound = sound.GetComponent<WM_SimpleSound>();
            if (simplesound == null)
                yield break;
            simplesound.PlaySoundCoolTime(string.Empty);
        }


        public override IEnumerator ExcuteEffectPreLoad(GameObject input)
        {
            GameObjectManager Manager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
            GameObject sound = null;

            yield return Manager.StartCoroutine(Manager.LoadSound(delegate(GameObject returnGamebject) { sound = returnGamebject; },
                soundName, _characterTarget, false));

            // 적용
            if (sound == null)
                yield break;

            WM_SimpleSound simplesound = sound.GetComponent<WM_SimpleSound>();
            if (simplesound == null)
                yield break;
            delayTime = MathHelper.MilliSecond2Float((int)simplesound.VoiceDelayTime);
         }
    }
}
