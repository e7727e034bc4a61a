/*
 * Spawns a named effect at a node of either the acting object or its target, and can remove that
 * effect when the action ends. ExcuteEffect is a coroutine that waits one frame, picks the centre
 * object, then starts a load on the shared GameObjectManager. Only the unlocked path stores the
 * spawned object in effectObj, through a callback. Final destroys effectObj only when the destroy
 * flag is set, a base object is attached, and it is not in normal attack phase 2.
 */
using System;
using UnityEngine;
using System.Collections;

namespace DORTATIA
{
    public class GameActionEffect : IGameAction
    {
        public string effectName;
        public RESOURCE_POSITION ResourcePosition;
        public RESOURCE_LOCK ResourceLock;
        public DIRECTION_POSITION DirectionPosition;

        private GameObject effectObj;

        public override void Final()
        {
            if (RECIEVE_DESTORY_MSG)
            {
                if (_baseObject != null)
                {
                    if (_baseObject.normalAttackPhase != NORMAL_ATTACK_PHASE.PHASE_2)
                    {
                        if (effectObj != null)
                        {
                            GameObject.Destroy(effectObj);
                        }
                    }
                }
            }
        }

        public override void Excute(GameObject input)
		{
		}

		public override IEnumerator ExcuteEffect(GameObject input)
        {
			yield return null;
            GameObject EffectCenterPosObject = null;
            if (input == null)
            {
                yield break;
            }
            // In the Target case the effect is centred on the input's TARGET; when that is null
            // the coroutine ends without spawning anything.
            if (DirectionPosition == DIRECTION_POSITION.Target)
            {
                BaseObject baseobject = input.GetComponent<BaseObject>();
                if (baseobject == null)
                {
                    EffectCenterPosObject = input;
                }
                if (baseobject.TARGET == null)
                {
                    EffectCenterPosObject = input;
                }
                EffectCenterPosObject = baseobject.TARGET;
                if (EffectCenterPosObject == null)
                {
                    yield break;
                }
            }
            else
            {
                EffectCenterPosObject = input;
            }
			GameObjectManager Manager = GameObjectManager.inst;
			if(ResourceLock == RESOURCE_LOCK.Yes)
			{
				Transform trans = GameUtil.GetNodeTransform(EffectCenterPosObject, ResourcePosition);
				Manager.StartCoroutine(Manager.ShowLoadEffect_RotationFix(effectName, trans, trans.position, trans.rotation));
			}
			else
			{
                Transform trans = GameUtil.GetNodeTransform(EffectCenterPosObject, ResourcePosition);
				// Cleared first so Final cannot destroy an earlier effect; it stays null until the
				// load callback runs.
				effectObj = null;
				Manager.StartCoroutine(Manager.ShowLoadEffect(new System.Action<GameObject>((GameObject returnGamebject) => {effectObj = returnGamebject;}), effectName, trans.position, trans.rotation));
			}
        }

    }
}
