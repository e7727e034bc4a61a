/*
 * Plays a legacy Animation state by hand in unscaled real time, so popup animations keep moving
 * when the game's time scale is changed. Play picks and resets a state. UpdateAnimation must then
 * be called repeatedly to advance it and, at the end, either restart a looping state or run the
 * completion callback. Back hides the popup, and Close runs the canvas's latest back-button
 * action.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    public class UIPopup : UIControl
    {        
        #region Variables
        [SerializeField] protected bool _isPlayOnShow = false;
        [SerializeField] protected string _playOnShowStateName;
        
        protected AnimationState _curAnimState;
        protected Action _actAnimComplete;
        protected float _elapsedTime;
        protected bool _isPlaying = false;
        #endregion

        #region Functions
        protected override void Awake()
        {            
            base.Awake();

            // Seeds the timestamp so the first UpdateAnimation delta counts from Awake rather than
            // from startup.
            _previousTimeSinceStartup = Time.realtimeSinceStartup;
        }

        public override void Back()
        {
            Hide();
        }
        
        public override void Close()
        {
            var actBack = MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.LastestBackButton;
            if (actBack != null)
            {
                actBack();
            }
        }
        #endregion

        #region Animations
        protected float _deltaTime;
        protected float _previousTimeSinceStartup;
        protected void UpdateAnimation()
        {
            float now = Time.realtimeSinceStartup;
            // Real time keeps running when Time.timeScale is zero.
            _deltaTime = now - _previousTimeSinceStartup;
            _previousTimeSinceStartup = now;

            if (_isPlaying)
            {
                _elapsedTime += _deltaTime;
                // For example, 0.5 seconds elapsed of a 2-second state gives a normalizedTime of
                // 0.25.
                _curAnimState.normalizedTime = _elapsedTime / _curAnimState.length;

                if (_elapsedTime >= _curAnimState.length)
                {
                    _isPlaying = false;
                    if (_curAnimState.wrapMode == WrapMode.Loop)
                    {
                        // Play is called without a callback here, so the stored completion
                        // callback is cleared and a looping state never reports completion.
                        Play(_curAnimState.name);
                    }
                    else
                    {
                        if (_actAnimComplete != null)
                        {
                            _actAnimComplete();
                        }
                    }
                }
            }
        }
        
        public void Play(string stateName_, Action actComplete_ = null)
        {
            // Calling Play during an animation restarts it from zero and replaces any pending
            // callback.
            _elapsedTime = 0;

            _curAnimState = animation[stateName_];
            _curAnimState.normalizedTime = 0;
            _curAnimState.enabled = true;
            _curAnimState.weight = 1;

            _actAnimComplete = actComplete_;

            _isPlaying = true;
        }
        #endregion        
    }
}
