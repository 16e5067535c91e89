/*
 * Base touch button for UI. The EventSystem's pointer down, drag and up callbacks switch the icon
 * between its normal and pressed look and keep isPress current. A release inside the hit area sets
 * isTouch. Hit testing is left to CheckIn, which subclasses override; the base version rejects
 * every point, so a plain _Button never registers a touch. Callers poll _CheckTouch, which
 * consumes the touch so each release is reported once. OnDisable clears both flags so a button
 * hidden mid-press does not come back pressed or holding a stale touch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [System.Serializable]
    public class class_Sprite_Button
    {
        public Sprite Sprite_1_Noraml;
        public Sprite Sprite_2_Pressed;
    }

    public Image Icon;
    protected RectTransform Rect;
    /// <summary>
    /// One normal/pressed sprite pair per stage skin, indexed by SkinIndex_Stage. When the array is
    /// non-empty it needs an entry for every stage skin index that can occur.
    /// </summary>
    public class_Sprite_Button[] Sprite_Button;

    public bool isPress;
    protected bool isTouch;


    // === === === === === === === === === === === === === === === === ===
    protected virtual void Awake()
    {
        Rect = GetComponent<RectTransform>();
    }
    protected virtual void Start() { }

    protected virtual void Update()
    {
        // Calling Start every frame lets subclasses recompute their hit area, for example after
        // the button's world scale changes.
        Start();
    }

    


    public virtual void OnPointerDown(PointerEventData touch)
    {
        if (Icon != null)
        {
            // Skinned buttons swap sprites; unskinned ones scale the icon to 1.2 on press and back
            // to 1 on release.
            if (Sprite_Button.Length == 0)
            {
                Icon.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }
            else
            {
                int index = _Singleton<_Data>._Instance.SkinIndex_Stage;
                Icon.sprite = Sprite_Button[index].Sprite_2_Pressed;
            }
        }
        isPress = true;
    }
    public virtual void OnPointerUp(PointerEventData touch)
    {
        if (Icon != null)
        {
            if (Sprite_Button.Length == 0)
            {
                Icon.transform.localScale = Vector3.one;
            }
            else
            {
                int index = _Singleton<_Data>._Instance.SkinIndex_Stage;
                Icon.sprite = Sprite_Button[index].Sprite_1_Noraml;
            }
        }

        isPress = false;

        // A release outside the hit area acts as a cancel: isTouch is cleared so _CheckTouch
        // reports nothing.
        if (!CheckIn(touch.position))
        {
            isTouch = false; return;
        }

        isTouch = true;
    }
    public virtual void OnDrag(PointerEventData touch)
    {
        // Dragging back inside restores the pressed look and flag, and dragging out drops them,
        // but only the release decides isTouch.
        if (CheckIn(touch.position))
        {
            isPress = true;

            if (Icon != null)
            {
                if (Sprite_Button.Length == 0)
                {
                    Icon.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                }
                else
                {
                    int index = _Singleton<_Data>._Instance.SkinIndex_Stage;
                    Icon.sprite = Sprite_Button[index].Sprite_2_Pressed;
                }
            }
        }
        else
        {
            if (Icon != null)
            {
                if (Sprite_Button.Length == 0)
                {
                    Icon.transform.localScale = Vector3.one;
                }
                else
                {
                    int index = _Singleton<_Data>._Instance.SkinIndex_Stage;
                    Icon.sprite = Sprite_Button[index].Sprite_1_Noraml;
                }
            }

            isPress = false;
        }
    }
    protected virtual bool CheckIn(Vector2 touch)
    {
        return false;
    }


    /// <summary>
    /// Returns true once per inside release and clears isTouch, so a second call before the next
    /// release returns false.
    /// </summary>
    public bool _CheckTouch()
    {
        if (!isTouch) 
            return false; isTouch = false; return true;
    }

    protected virtual void OnDisable()
    {
        isPress = false;
        isTouch = false;
    }
}
