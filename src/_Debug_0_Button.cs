/*
 * A round touch button: a press counts only if it lands within half the rect's scaled width of the
 * center, and _CheckTouch reports each counted press once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class _Debug_0_Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private RectTransform Rect;

    private float Radi;

    private bool isTouch;

    private void Start()
    {
        Rect = GetComponent<RectTransform>();
        // Radius in world units is lossy x scale times width over two, so scale 0.5 and width 200
        // give 50.
        Radi = Rect.lossyScale.x * Rect.rect.width / 2;
    }

    public void OnPointerDown(PointerEventData touch)
    {
        isTouch = CheckIn(touch.position);
    }

    public void OnPointerUp(PointerEventData touch)
    {
        isTouch = false;
    }

    private bool CheckIn(Vector2 touch)
    {
        if((touch - (Vector2)Rect.position).magnitude > Radi)
        {
            return false;
        }
        return true;
    }

    public bool _CheckTouch()
    {
        if (!isTouch)
        {
            return false;
        }
        // Clearing the flag consumes the press, so a poller sees it on one frame only.
        isTouch = false;
        return true;
    }
}
