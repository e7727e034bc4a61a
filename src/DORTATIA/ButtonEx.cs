/*
 * Extends the UI Button so that a press also shrinks the button to 95% scale and cross-fades the
 * collected child graphics, not just the one target graphic the base class tints. Awake builds
 * that graphic list from all children, including inactive ones. The pointer handlers pass colour
 * actions through StartColorTween to each entry in the list. The scale animation runs as one
 * coroutine at a time in unscaled time, sharing _scaleTweenDelta with StartScaleTween. Call
 * UpdateTargetGraphicList again after adding child graphics.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;


namespace DORTATIA
{
    [AddComponentMenu("UI/ButtonEx", 30)]
    public class ButtonEx : Button
    {
        /// <summary>
        /// Cached by RectTM on first read, so GetComponent runs only once.
        /// </summary>
        private RectTransform _rectTM;

        /// <summary>
        /// Child graphics recoloured alongside the base Button's targetGraphic; only
        /// UpdateTargetGraphicList fills it.
        /// </summary>
        private List<Graphic> _listTargetGraphic;

        /// <summary>
        /// Kept so that a new press, a release or Disable can stop the running scale coroutine
        /// before another one starts.
        /// </summary>
        private Coroutine _scaleTweenCoroutine;

        /// <summary>
        /// Shrink progress, from 0 (full scale) to 1 (0.95 scale); the coroutine clamps it into
        /// that range when it ends.
        /// </summary>
        private float _scaleTweenDelta;

        /// <summary>
        /// Progress per unscaled second; a positive value shrinks the button and a negative value
        /// grows it back.
        /// </summary>
        private float _scaleTweenSpeed;

        
        public RectTransform RectTM
        {
            get
            {
                if (null == _rectTM)
                {
                    _rectTM = GetComponent<RectTransform>();
                }
                return _rectTM;
            }
        }

        /// <summary>
        /// 리턴 :  버튼 하위의 여러 그래픽 리스트.
        /// </summary>
        public List<Graphic> ListTargetGraphic
        {
            // Builds the list on first access, which covers reads that happen before Awake has
            // run.
            get
            {
                if (null == _listTargetGraphic)
                {
                    _listTargetGraphic = new List<Graphic>();
                    UpdateTargetGraphicList();
                }
                return _listTargetGraphic;
            }
        }


        protected override void Awake()
        {
            base.Awake();
            UpdateTargetGraphicList();
        }

        public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData_)
        {
            base.OnPointerDown(eventData_);
            
            // A non-interactable button gets no scale or child colour change, though the base
            // handler above has already run.
            if(false == IsInteractable())
            {
                return;
            }


            // Starting at 0 with speed +10, progress reaches 1 in about 0.1 s of unscaled time, so
            // the button shrinks to 0.95.
            StartScaleTween(0, 10);
            StartColorTween(
                (graphic_) =>
                {
                    // Pressed colour times the multiplier, faded over fadeDuration, ignoring time
                    // scale and including alpha.
                    graphic_.CrossFadeColor(colors.pressedColor * colors.colorMultiplier, colors.fadeDuration, true, true);
                });
        }

        public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData_)
        {
            base.OnPointerUp(eventData_);

            if (false == IsInteractable())
            {
                return;
            }

            // Starting at 1 with speed -10, the button grows back to full scale over about 0.1 s.
            StartScaleTween(1, -10);
            StartColorTween(
                (graphic_) =>
                {
                    graphic_.CrossFadeColor(colors.normalColor * colors.colorMultiplier, colors.fadeDuration, true, true);
                });
        }

        public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData_)
        {
            base.OnPointerEnter(eventData_);
                        
            // Children get the pressed colour only when the pointer re-enters while the button is
            // still held; a plain hover leaves them unchanged.
            if (false == IsInteractable() || false == IsPressed())
            {
                return;
            }


            StartColorTween(
                (graphic_) =>
                {
                    graphic_.CrossFadeColor(colors.pressedColor * colors.colorMultiplier, colors.fadeDuration, true, true);
                });
        }

        public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData_)
        {
            base.OnPointerExit(eventData_);

            if (false == IsInteractable())
            {
                return;
            }

            // Leaving while held returns children to the normal colour, so a release outside the
            // button shows no pressed tint.
            StartColorTween(
                (graphic_) =>
                {
                    graphic_.CrossFadeColor(colors.normalColor * colors.colorMultiplier, colors.fadeDuration, true, true);
                });
        }
        

        /// <param name="isEnable_">버튼을 활성 처리 유무. '활성 :  색상 처리되어 있는 그래픽 활성화'로 처리됨.</param>
        public void SetEnable(bool isEnable_)
        {
            if (isEnable_)
            {
                Enable();
            }
            else
            {
                Disable();
            }
        }

        /// <summary>
        /// 버튼에 연결된 그래픽을 활성화 처리.
        /// </summary>
        public void Enable()
        {
            interactable = true;
            RectTM.localScale = Vector3.one;

            StartColorTween((graphic_) =>
            {
                // SetColor applies at once, with no fade and without the colour multiplier, unlike
                // the pointer handlers.
                graphic_.canvasRenderer.SetColor(colors.normalColor);
            });
        }

        /// <summary>
        /// 버튼에 연결된 그래픽을 비활성화 처리.
        /// </summary>
        public void Disable()
        {
            interactable = false;
            // Stops a running tween so it cannot overwrite the reset scale on later frames.
            if (null != _scaleTweenCoroutine)
            {
                StopCoroutine(_scaleTweenCoroutine);
            }
            RectTM.localScale = Vector3.one;

            StartColorTween(
                (graphic_) =>
                {
                    graphic_.canvasRenderer.SetColor(colors.disabledColor);
                });
        }

        /// <summary>
        /// 버튼 내의 활성화 가능한 그래픽 리스트 갱신하기. <br />
        /// 버튼 내부에 새로운 그래픽이 추가 되었을 때만 사용하면 됨.
        /// </summary>
        public void UpdateTargetGraphicList()
        {
            if (null == _listTargetGraphic)
            {
                _listTargetGraphic = new List<Graphic>();
            }
            // Clearing first means a repeat call replaces the entries instead of appending
            // duplicates.
            _listTargetGraphic.Clear();

            // The true argument includes inactive children, and the button's own graphics are
            // returned too.
            var listGraphic = GetComponentsInChildren<Graphic>(true);
            if (listGraphic.IsNullOrEmpty())
            {
                return;
            }

            for (int i = 0; i < listGraphic.Length; i++)
            {
                var curGraphic = listGraphic[i];
                // Skips targetGraphic, which Button already tints, and graphics named Image_New or
                // Image_Area or parented under Image_New, so this class never recolours them.
                if (targetGraphic.Equals(curGraphic) ||
                    curGraphic.name.Equals("Image_New") ||
                    curGraphic.transform.parent.name.Equals("Image_New") ||
                    curGraphic.name.Equals("Image_Area"))
                {
                    continue;
                }

                _listTargetGraphic.Add(curGraphic);
            }
        }


        //--------------------------------------------------------------
        //  Internal Method
        //--------------------------------------------------------------
        private void StartColorTween(System.Action<Graphic> actTween_)
        {
            var listGraphic = ListTargetGraphic;
            for (int i = 0; i < listGraphic.Count; i++)
            {
                // With a null action, every graphic is left untouched.
                if (null != actTween_)
                {
                    actTween_(listGraphic[i]);
                }
            }
        }

        private void StartScaleTween(
            float startDelta_,
            float speed_)
        {
            // Progress restarts at the given value instead of continuing from the current scale.
            _scaleTweenDelta = startDelta_;
            _scaleTweenSpeed = speed_;

            // Only one scale coroutine may run; two would both write localScale each frame.
            if (null != _scaleTweenCoroutine)
            {
                StopCoroutine(_scaleTweenCoroutine);
            }
            _scaleTweenCoroutine = StartCoroutine(ProcessTransition_Scale(_scaleTweenSpeed));
        }

        private IEnumerator ProcessTransition_Scale(float speed_)
        {
            // With speed 0, progress would never leave the loop range, so the coroutine exits at
            // once.
            if (0 == speed_)
            {
                yield break;
            }

            // Stepping before the loop test moves a start value of exactly 0 or 1 inside (0,1);
            // without it the loop would never run.
            _scaleTweenDelta += speed_ * Time.unscaledDeltaTime;

            while (1 > _scaleTweenDelta && 0 < _scaleTweenDelta)
            {
                // For example, progress 0.5 gives a scale of 0.975 on x and y, with z staying 1.
                RectTM.localScale = Vector3.Lerp(Vector3.one, new Vector3(0.95f, 0.95f, 1), _scaleTweenDelta);
                // At 60 fps each step adds about 0.17, so a full tween takes about six frames.
                yield return null;

                _scaleTweenDelta += speed_ * Time.unscaledDeltaTime;
            }


            // The last step overshoots past 0 or 1, so the scale snaps to its exact end value and
            // progress is clamped.
            if (1 <= _scaleTweenDelta)
            {
                RectTM.localScale = new Vector3(0.95f, 0.95f, 1);
                _scaleTweenDelta = 1;
            }
            else if (0 >= _scaleTweenDelta)
            {
                RectTM.localScale = Vector3.one;
                _scaleTweenDelta = 0;
            }

            speed_ = 0;
        }
    }
}
