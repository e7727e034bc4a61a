/*
 * Provides extension helpers used across the UI code. Collection helpers iterate sequences, lists
 * and arrays with optional indices, and the List and array For overloads do nothing when given
 * null or empty input. Number formatters produce grouped money, level and rounded strings.
 * GameObject, Transform and MonoBehaviour helpers toggle active state only when it differs, and
 * others reset transforms, find typed children and destroy or hide children. Button helpers wire
 * click listeners and switch a button between an enabled look and a disabled look drawn by a
 * "Button(Cover)" overlay child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

public static class Extension
{
    /// <summary>
    /// Walks the enumerator by hand, calling the action once per element in order; the index
    /// overload passes a counter that starts at 0.
    /// </summary>
    public static void Each<T>(this IEnumerable<T> this_, Action<T> action_)
    {
        IEnumerator<T> e = this_.GetEnumerator();
        while( e.MoveNext() )
        {
            action_(e.Current);
        }
    }

    public static void Each<T>(this IEnumerable<T> this_, Action<T, int> action_)
    {
        int index = 0;

        IEnumerator<T> e = this_.GetEnumerator();
        while (e.MoveNext())
        {
            action_(e.Current, index++);
        }
    }

    /// <summary>
    /// Returns true at the first element the predicate accepts and stops evaluating the rest, so it
    /// returns false for an empty sequence.
    /// </summary>
    public static bool IsCondition<T>(this IEnumerable<T> this_, Func<T, bool> func_)
    {
        IEnumerator<T> e = this_.GetEnumerator();
        while( e.MoveNext() )
        {
            if (func_(e.Current))
                return true;
        }

        return false;
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> this_)
    {
        // Count() on a sequence that is not a collection enumerates all of it just to test for
        // emptiness.
        return (null == this_) || (this_.Count() < 1);
    }

    public static T Find<T>(this IEnumerable<T> this_, Func<T, bool> match_)
    {
        // Returns default(T) when nothing matches, which is null for reference types, so a null
        // result cannot tell "not found" apart from a stored null.
        return this_.FirstOrDefault(match_);
    }

    public static void For<T>(this List<T> this_, Action<T> action_)
    {
        if (this_.IsNullOrEmpty())
        {
            return;
        }

        // Count is re-read on every pass, so items the action appends to the list are also
        // visited.
        for( int i = 0; i < this_.Count; ++i)
        {
            action_(this_[i]);
        }
    }

    public static void For<T>(this List<T> this_, Action<T, int> action_)
    {
        if (this_.IsNullOrEmpty())
        {
            return;
        }

        for (int i = 0; i < this_.Count; ++i)
        {
            action_(this_[i], i);
        }
    }
    
    public static T Find<T>(this T[] this_, Predicate<T> match_)
    {
        // Array.Find returns default(T) when nothing matches, and FindIndex below returns -1 in
        // that case.
        return Array.Find( this_, match_ );
    }

    public static int FindIndex<T>(this T[] this_, Predicate<T> match_)
    {
        return Array.FindIndex(this_, match_);
    }

    public static void For<T>(this T[] this_, Action<T> action_)
    {
        // A null or empty array returns before the loop, so the action never runs for it.
        if (this_.IsNullOrEmpty())
            return;

        for (int i = 0; i < this_.Length; ++i)
        {
            action_( this_[i] );
        }
    }

    public static void For<T>(this T[] this_, Action<T, int> action_)
    {
        if (this_.IsNullOrEmpty())
            return;

        for (int i = 0; i < this_.Length; ++i)
        {
            action_(this_[i], i);
        }
    }

    public static string Concat( this string this_ , object arg1 )
    {
        return this_ + arg1;
    }

    public static string Concat(this string this_, string str1)
    {
        return this_ + str1;
    }

    public static bool IsNullOrEmptyString(this string this_)
    {
        return string.IsNullOrEmpty(this_);
    }

    public static string ToStringMoney(this Int16 this_)
    {
        // "###,##0" groups thousands and prints at least one digit: 1234567 becomes "1,234,567"
        // and 0 becomes "0". The separator follows the current culture.
        return this_.ToString("###,##0");
    }

    public static string ToStringMoney(this Int32 this_)
    {
        return this_.ToString("###,##0");
    }

    public static string ToStringMoney(this Int64 this_)
    {
        return this_.ToString("###,##0");
    }

    public static string ToStringMoney(this Single this_)
    {
        // The format has no decimal places, so float and double values are rounded to whole units
        // before they are grouped.
        return this_.ToString("###,##0");
    }
        
    public static string ToStringMoney(this double this_)
    {
        return this_.ToString("###,##0");
    }

    public static string ToStringMoney(this decimal this_)
    {
        // Keeps up to two decimals and drops trailing zeros: 1234.5m becomes "1,234.5" and 1234m
        // becomes "1,234".
        return this_.ToString("###,##0.##");
    }

    public static string ToStringLevel(this int this_)
    {
        if (this_ < 10)
        {
            // The custom format " 0" adds a literal space before the digit, so 5 becomes "Lv. 5"
            // while 10 becomes "Lv.10".
            return string.Format("Lv.{0: 0}", this_);
        }

        return "Lv." + this_;
    }

    public static string ToStringRound(this float value_)
    {
        // Mathf.Round sends .5 to the even neighbour, so 2.5f prints "2" and 3.5f prints "4"; N0
        // then adds grouping separators.
        return Mathf.Round(value_).ToString("N0");
    }

    public static string ToStringFloor(this float value_)
    {
        // Floors toward negative infinity: 2.9f prints "2" and -2.1f prints "-3".
        return Mathf.Floor(value_).ToString("N0");
    }

    public static bool IsKindOf(this Type this_, Type type_)
    {
        // The recursion ends when BaseType becomes null above object, which returns false here.
        // Only class inheritance is followed, so implemented interfaces never match.
        if (null == this_ || null == type_)
            return false;

        // 타입이 같다면 ture.
        if (this_ == type_)
            return true;

        // this_의 BaseType을 비교. 
        return this_.BaseType.IsKindOf(type_);
    }

    public static void Show(this GameObject this_)
    {
        if (!this_.activeSelf)
        {
            this_.SetActive(true);
        }
    }

    public static void Hide(this GameObject this_)
    {
        if (this_.activeSelf)
        {
            this_.SetActive(false);
        }
    }

    public static string GetHierarchy(this GameObject this_)
    {
        if (null == this_)
            return string.Empty;

        GameObject obj = this_;
        string strPath = obj.name;

        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            // Builds a backslash-separated path from the root, for example "Canvas\Panel\Button".
            strPath = obj.name + "\\" + strPath;
        }

        return strPath;
    }

    public static void AttachCanvas(this GameObject this_, bool isEnable = false)
    {
        // Only missing components are added, with enabled set from isEnable; components already
        // present keep their current enabled state.
        if (null == this_.GetComponent<Canvas>())
        {
            var cav = this_.AddComponent<Canvas>();
            cav.enabled = isEnable;
        }

        if (null == this_.GetComponent<GraphicRaycaster>())
        {
            var raycast = this_.AddComponent<GraphicRaycaster>();
            raycast.enabled = isEnable;
        }
    }

    public static void ShowCanvas(this GameObject this_)
    {
        var cav = this_.GetComponent<Canvas>();
        if (null == cav)
        {
            // A missing Canvas or GraphicRaycaster is created first, so ShowCanvas and HideCanvas
            // always leave both components on the object.
            cav = this_.gameObject.AddComponent<Canvas>();
        }
        cav.enabled = true;

        var raycast = this_.GetComponent<GraphicRaycaster>();
        if (null == raycast)
        {
            raycast = this_.gameObject.AddComponent<GraphicRaycaster>();
        }
        raycast.enabled = true;
    }

    public static void HideCanvas(this GameObject this_)
    {
        var cav = this_.GetComponent<Canvas>();
        if (null == cav)
        {
            cav = this_.gameObject.AddComponent<Canvas>();
        }
        cav.enabled = false;

        var raycast = this_.GetComponent<GraphicRaycaster>();
        if (null == raycast)
        {
            raycast = this_.gameObject.AddComponent<GraphicRaycaster>();
        }
        raycast.enabled = false;
    }

    public static void SetActive(this Transform this_, bool isActive_)
    {
        if (isActive_ != this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(isActive_);
        }
    }

    public static void Show(this Transform this_)
    {
        if (!this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(true);
        }
    }

    public static void Hide(this Transform this_)
    {
        if (this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(false);
        }
    }
    
    public static void Reset(this Transform this_)
    {
        this_.localPosition = Vector3.zero;
        this_.localRotation = Quaternion.identity;
        this_.localScale = Vector3.one;
    }

    public static void ResetPosition(this Transform this_)
    {
        this_.localPosition = Vector3.zero;
    }

    public static void ResetRotation(this Transform this_)
    {
        this_.localRotation = Quaternion.identity;
    }

    public static void ResetScale(this Transform this_)
    {
        this_.localScale = Vector3.one;
    }

    public static T Find<T>(this Transform this_, string name_) where T : Component
    {
        if (null == this_)
            return null;

        // Transform.Find looks only at direct children unless given a slash path. The result is
        // null when there is no such child or the child lacks a T component.
        var child = this_.Find(name_);
        if (null == child)
            return null;

        return child.GetComponent(typeof(T)) as T;
    }

    public static T FindInChildren<T>(this Transform this_, string name_) where T : Component
    {
        var child = this_.Find(name_);
        if (null == child)
            return null;

        // GetComponentInChildren also checks the found child itself and then its descendants.
        return child.GetComponentInChildren(typeof(T)) as T;
    }
    
    public static void DestroyChildren(this Transform this_, string name_)
    {
        foreach ( var child in this_ )
        {
            if (null != child)
            {
                var trans = child as Transform;

                if (null != trans && trans.name.Equals(name_) == true)
                {
                    // Object.Destroy is deferred to the end of the frame, so the children are
                    // still present while this loop enumerates them. The name match is exact and
                    // case-sensitive.
                    UnityEngine.Object.Destroy(trans.gameObject);
                }
            }
        }
    }

    public static void DestroyChildren(this Transform this_)
    {
        foreach (var child in this_)
        {
            if (null != child)
            {
                var trans = child as Transform;

                if (null != trans)
                {
                    UnityEngine.Object.Destroy(trans.gameObject);
                }
            }
        }
    }

    public static void HideChildren(this Transform this_)
    {
        foreach (var child in this_)
        {
            if (null != child)
            {
                var trans = child as Transform;

                if (null != trans)
                {
                    // Only direct children are deactivated; deeper descendants keep their own
                    // activeSelf flag.
                    trans.gameObject.SetActive(false);
                }
            }
        }
    }

    public static bool ExistsChild(this Transform this_)
    {
        return 0 < this_.childCount;
    }

    public static void HideChildren(this Transform[] this_)
    {
        foreach (var child in this_)
        {
            if (null != child)
                child.gameObject.SetActive(false);
        }
    }

    public static void ShowChildren(this Transform[] this_)
    {
        foreach (var child in this_)
        {
            if (null != child)
                child.gameObject.SetActive(true);
        }
    }

    public static void Show<T>(T this_) where T : Component
    {
        if (!this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(true);
        }
    }

    public static void Hide<T>(T this_) where T : Component
    {
        if (this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(false);
        }
    }

    public static void RemoveEvent(this Button this_, Action action_)
    {
        if (null == this_)
            return;

        // The delegate is rebuilt from the action's target and method so that it equals the one
        // AddEvent registered, which lets RemoveListener find and remove it.
        this_.onClick.RemoveListener( (UnityEngine.Events.UnityAction)Delegate.CreateDelegate( typeof(UnityEngine.Events.UnityAction), action_.Target, action_.Method ) );
    }

    public static void AddEvent(this Button this_, Action action_)
    {
        if (null == this_)
            return;

        this_.onClick.AddListener( (UnityEngine.Events.UnityAction)Delegate.CreateDelegate( typeof(UnityEngine.Events.UnityAction), action_.Target, action_.Method ) );
    }

    public static void SetEvent(this Button this_, Action action_)
    {
        if (null == this_)
            return;

        // Clears every listener added from code, then registers a wrapping lambda. Because of that
        // wrapper, RemoveEvent with the same action cannot remove it later.
        this_.onClick.RemoveAllListeners();
        this_.onClick.AddListener( () => action_() );
    }

    public static void EnableEx(this Button this_)
    {
        // Hides the overlay child that DisableEx creates, if one exists.
        var tranformCover = this_.transform.Find("Button(Cover)");
        if( null != tranformCover )
        {
            tranformCover.Hide();
        }

        // An Animator on the button selects animation transitions; otherwise the button returns to
        // color-tint transitions.
        if (this_.GetComponent<Animator>())
        {
            this_.transition = Selectable.Transition.Animation;
        }
        else
        {
            this_.transition = Selectable.Transition.ColorTint;
        }

        this_.interactable = true;
    }
    
    public static void DisableEx(this Button this_)
    {
        var transformCover = this_.transform.Find("Button(Cover)");
        if( null == transformCover )
        {
            // The overlay is created only once per button. Later calls show the existing child
            // instead.
            var goCover = new GameObject("Button(Cover)", typeof(Image), typeof(LayoutElement));

            goCover.transform.SetParent(this_.transform);

            // RectTransform
            var rectTransform = goCover.GetComponent<RectTransform>();
            
            rectTransform.pivot         = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMin     = new Vector2(0.0f, 0.0f);
            rectTransform.anchorMax     = new Vector2(1.0f, 1.0f);
            // Anchors 0..1 with zero offsets stretch the overlay over the button's full rect,
            // whatever the button's size.
            rectTransform.offsetMin     = new Vector2(0.0f, 0.0f);
            rectTransform.offsetMax     = new Vector2(0.0f, 0.0f);

            rectTransform.localScale    = Vector3.one;

            // 회색 Alpha 이미지.
            var targetImage = this_.targetGraphic as Image;
            
            var coverImage = goCover.GetComponent<Image>();
            // Copies the sprite, material, type and aspect setting from the button's target
            // graphic, so targetGraphic must be an Image. The overlay then matches the button's
            // shape and is drawn in half-transparent black.
            coverImage.sprite       = targetImage.sprite;
            coverImage.material     = targetImage.material;
            coverImage.type         = targetImage.type;
            coverImage.preserveAspect = targetImage.preserveAspect;
            coverImage.color        = new Color(0.0f, 0.0f, 0.0f, 0.5f);

            // ignoreLayout
            var layout = goCover.GetComponent<LayoutElement>();
            // Keeps any layout group on the button from repositioning or resizing the overlay.
            layout.ignoreLayout = true;

            // 리스트에 버튼이 있으면 리스트 컴포넌트를 뒤에 재배치.
            var tranformNew = this_.transform.Find("Image_New");
            if( null != tranformNew )
            {
                // Moving the "Image_New" child to the last sibling draws it above the overlay, so
                // it is not darkened.
                tranformNew.SetAsLastSibling();
            }
        }
        else
        {
            transformCover.Show();
        }

        

        // 버튼 컬러.
        var btnColor = this_.colors;

        // With a white disabled color, the color tint leaves the graphic unchanged; the overlay
        // alone provides the dimmed look.
        btnColor.disabledColor = Color.white;
        this_.colors = btnColor;

        // 버튼 상태.
        this_.transition = Selectable.Transition.ColorTint;
        this_.interactable = false;
    }

    public static void Active(this Button this_, bool isEnable_)
    {
        if (isEnable_)
            EnableEx(this_);
        else
            DisableEx(this_);
    }
    
    public static void AddEvent(this Toggle this_, UnityEngine.Events.UnityAction<bool> action_)
    {
        this_.onValueChanged.AddListener(action_);
    }
    
    public static void TurnOn(this Toggle this_)
    {
        // Setting isOn fires onValueChanged listeners only when the value actually changes.
        this_.isOn = true;
    }

    public static void SetColor(this Image this_, byte r_, byte g_, byte b_, byte a_ = 255)
    {
        // Byte channels are scaled to 0..1 through Color32; for example, 128 becomes about 0.502.
        // Alpha defaults to 255, which is fully opaque.
        this_.color = new Color32(r_, g_, b_, a_);
    }

    public static void InitSource( this Image this_ )
    {
        // Passes an sImageData built from two nulls through SetSource, so the sprite and material
        // are assigned in the same way as any other image data.
        this_.SetSource( new sImageData( null, null ) );
    }

    /// <summary>
    /// 단일 이미지 아닌 이미지 데이터.
    /// </summary>
    public static void SetSource(this Image this_, sImageData imgData_)
    {
        this_.sprite = imgData_.Sprite;
        this_.material = imgData_.Material;
    }

    public static void SetColor(this Text this_, byte r_, byte g_, byte b_, byte a_ = 255)
    {
        this_.color = new Color32(r_, g_, b_, a_);
    }

    public static void Show(this MonoBehaviour this_)
    {
        if (!this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(true);
        }
    }

    public static void Hide(this MonoBehaviour this_)
    {
        if (this_.gameObject.activeSelf)
        {
            this_.gameObject.SetActive(false);
        }
    }

    public static void SetActive(this MonoBehaviour this_, bool isActive_)
    {
        // Calls SetActive only when the requested state differs from activeSelf.
        if (this_.gameObject.activeSelf != isActive_)
        {
            this_.gameObject.SetActive(isActive_);
        }
    }
}
