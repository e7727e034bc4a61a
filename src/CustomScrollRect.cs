using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ScrollRect that tells whether the user is dragging it (VerticalReuseScroll.DragState).
/// </summary>
public class CustomScrollRect : ScrollRect
{
	public bool dragging { get; private set; }

	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		dragging = true;
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		dragging = false;
	}
}
