using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base card button. It tells a tap from a swipe and reports the horizontal drag. Subclasses supply
/// the index and decide whether each mark shows.
/// </summary>
public class _MainScene_Skin_2_DragButton : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /*--------------------------------------------------*/
    // Serialize a Value
    [SerializeField] RectTransform Rect;
    /*--------------------------------------------------*/
    // Non Serialized Values
    [HideInInspector] public bool isPress;
    /*--------------------------------------------------*/
    // Serialize a Value
    [SerializeField] Image Mark_Info;
    [SerializeField] Image Mark_Exc;
    float Width;
    float Height;
    float timer_Press;
    float DragValue;
    bool isDrag;
    bool isTouch;
    Vector2 touchPrev = Vector2.zero;
    /*-------------------------------------------*/


    protected virtual void Update()
    {
        // Update Size of Ractangle
        Width = Rect.lossyScale.x * Rect.rect.width;
        // Size is in world units so CheckIn can compare it with the pointer position. It treats
        // the rect as unrotated and centred on its position.
        Height = Rect.lossyScale.y * Rect.rect.height;

        // If press Button (isPress == true)
        // timer is increase
        // else, if release Button, (isPress == false)
        // timer is set by zero.
        if (!isPress) timer_Press = 0;
        else timer_Press += Time.deltaTime;
    }
    public virtual int _Get_Index() { return -1; }
    public virtual void _InitSetting(int index)
    {
        isPress = false;

        // Mark Enable Setting
        Mark_Info.enabled = Check_Enable_Mark_Info();
        Mark_Exc.enabled = Check_Enable_Mark_Exc();
    }
    public void _InitSetting()
    {
        _InitSetting(_Get_Index());
    }

    protected virtual bool Check_Enable_Mark_Info() { return true; }
    protected virtual bool Check_Enable_Mark_Exc() { return true; }

    public void OnPointerDown(PointerEventData touch)
    {
        isPress = true;

        touchPrev = touch.position;
        DragValue = 0;
        isDrag = false;
    }
    public void OnDrag(PointerEventData touch)
    {
        // Only the x delta of this finger since its previous drag event is kept. A later event
        // overwrites it rather than adding to it.
        DragValue = touch.delta.x;

        touchPrev = touch.position;
        isDrag = true;
    }
    public void OnPointerUp(PointerEventData touch)
    {
        // A tap counts only if it is released inside the card, held no longer than 0.2 seconds,
        // and had no drag event.
        if (CheckIn(touch.position))
        {
            isTouch = true;

            // Disable Touch
            // When time is availible
            if (timer_Press > 0.2f) isTouch = false;
            // When Touch has Value
            if (isDrag) isTouch = false;
        }

        // Cleared after the tap test, which still needs the press timer. Update zeroes that timer
        // once isPress is false.
        isPress = false;

        touchPrev = Vector2.zero;
        DragValue = 0;
        isDrag = false;
    }
    private void OnDisable()
    {
        isPress = false;
        DragValue = 0;
    }

    bool CheckIn(Vector2 touch)
    {
        Vector2 Distance = touch - (Vector2)Rect.position;

        if (Mathf.Abs(Distance.x) > Width / 2) return false;
        if (Mathf.Abs(Distance.y) > Height / 2) return false;

        return true;
    }
    public bool _CheckTouch()
    {
        // Reading a tap consumes it, so only the first caller after a tap gets true.
        if (!isTouch) return false;

        isTouch = false;
        return true;
    }
    public float GetDrag()
    {
        // Reading the drag clears it, so each delta is returned once.
        float touchValue = DragValue;
        DragValue = 0;

        return touchValue;
    }
}
