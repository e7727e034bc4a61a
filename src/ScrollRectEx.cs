using UnityEngine.UI;

/// <summary>
/// The ScrollRect that ReuseScroll requires on its object.
/// </summary>
public class ScrollRectEx : ScrollRect
{
}
