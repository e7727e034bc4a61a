/*
 * Holds the game actions running for one object state and drives them each frame. Run counts
 * delayTime down and steps every action. When an action's Run returns false, its ExcuteEffect and
 * Play_EndFX coroutines start on the parent ObjectProcess and the action leaves the list. Run
 * returns false once the delay has run out and no actions remain. End finishes every remaining
 * action and hands it to GameObjectManager.Collect_Action before clearing the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace DORTATIA
{
    public class ProcessBlock : ScriptableObject
    {

        public float delayTime;

        protected List<IGameAction> _gameActions;

        public ProcessBlock()
        {
            _gameActions = new List<IGameAction>();
        }


        public OBJECT_STATE Type { get; set; }

        public bool RECIEVE_DESTORY_MSG
        {
            get;
            set;
        }

        public ObjectProcess _parent;

        public virtual void Begin() { }

        public virtual void End()
        {
            for (int i = 0; i < _gameActions.Count; i++)
            {
                IGameAction action = _gameActions[i];
                if (null != action)
                {                    
                    // Each action is given a zero delay and has its kept FX ended and Final run
                    // before it goes to the manager.
                    action.delayTime = 0;
                    action.EndKeepFX();
                    action.Final();
                    MonoSingleton<GameObjectManager, DontDestroyable>.inst.Collect_Action(action);
                }
            }
            _gameActions.Clear();
        }

        void OnDestroy()
        {
        }

        public virtual void Init(BaseObject inputBaseObject) { }

        public void AddGameAction(IGameAction input)
        {
            _gameActions.Add(input);
        }

        public List<IGameAction> GetAllGameActions()
        {
            return _gameActions;
        }



        /// <summary>
        /// Returns the first action in list order whose INDEX matches, or null when none does.
        /// </summary>
        public IGameAction GetBuff(SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            for (int i = 0; i < _gameActions.Count; i++)
            {
                if (_gameActions[i].INDEX == inputSpellTypeINdex)
                {
                    return _gameActions[i];
                }
            }

            return null;
        }

        public virtual bool Run(GameObject input, float deltaTime)
        {
            delayTime -= deltaTime;            
            if ((delayTime <= 0) && (_gameActions.Count <= 0))
            {
                return false;
            }            

            for (int i = 0; i < _gameActions.Count; i++)
            {
                IGameAction action = _gameActions[i] as IGameAction;
                if (null == action)
                {
                    continue;
                }

                //액션 실행 했는데
                if (!action.Run(input, deltaTime))
                {
                    // _parent must be set before any action finishes, since its StartCoroutine
                    // runs the end effects.
                    _parent.StartCoroutine(action.ExcuteEffect(input));
                    _parent.StartCoroutine(action.Play_EndFX());
                    _gameActions.Remove(action);
                    // Stepping i back after Remove keeps the loop on the element that moved into
                    // this slot, so no action is skipped.
                    i--;
                }
            }

            return true;
        }

        public void Set_Destory_Action()
        {
            int cnt = 0;
            
            for (cnt = 0; cnt < _gameActions.Count; cnt++)
            {
                if (null != _gameActions[cnt])
                {
                    _gameActions[cnt].RECIEVE_DESTORY_MSG = true;
                }
            }
        }
    }
}
