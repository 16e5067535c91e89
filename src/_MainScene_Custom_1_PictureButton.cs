using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Pinch-zoom and drag for the custom photo; all handlers ignore input while the image color is
/// clear, i.e. no photo is set.
/// </summary>
public class _MainScene_Custom_1_PictureButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    RectTransform Rect;
    Image image;

    float DistancePrev = 0f;

    bool isPress = false;

    Vector2 touchPrev = Vector2.zero;

    void Start()
    {
        Rect = GetComponent<RectTransform>();
        image = GetComponent<Image>();
    }

    void Update()
    {
        if (!isPress)
        {
            // Resetting to zero makes the next two-finger frame re-seed the baseline instead of
            // jumping by the gap since the last pinch.
            DistancePrev = 0f;
            return;
        }

        if (Input.touchCount != 2)
        {
            DistancePrev = 0f;
            return;
        }

        if (image.color == Color.clear)
        {
            return;
        }

        float Distance = (Input.touches[0].position - Input.touches[1].position).magnitude;

        // First frame of a pinch only records the baseline, so the delta below is zero.
        if (DistancePrev == 0)
        {
            DistancePrev = Distance;
        }

        // Spreading fingers grows the image; 150 px of spread adds 1.0 to the scale.
        if (Distance > DistancePrev)
        {
            ScaleUp(Distance - DistancePrev);
        }
        else if (Distance < DistancePrev)
        {
            ScaleDown(DistancePrev - Distance);
        }

        DistancePrev = Distance;
    }

    void ScaleUp(float dis)
    {
        transform.localScale += new Vector3(dis / 150, dis / 150, 0);
    }

    void ScaleDown(float dis)
    {
        // Clamped at 0.01 so the scale never reaches zero or goes negative and flips the image.
        float Scale = transform.localScale.x - dis / 150;
        if (Scale <= 0.01f)
        {
            Scale = 0.01f;
        }
        transform.localScale = new Vector3(Scale, Scale, 1);
    }

    public void OnPointerDown(PointerEventData touch)
    {
        if (image.color == Color.clear)
        {
            return;
        }

        touchPrev = touch.position;
        isPress = true;
    }
    public void OnPointerUp(PointerEventData touch)
    {
        if (image.color == Color.clear)
        {
            return;
        }

        touchPrev = Vector2.zero;
        isPress = false;
    }
    public void OnDrag(PointerEventData touch)
    {
        if (image.color == Color.clear)
        {
            return;
        }

        // One-finger drag moves the image by that finger's own movement, so a finger left from a
        // pinch goes on from where it is; during a pinch the drag is ignored so the photo does
        // not slide while scaling.
        if (Input.touchCount < 2)
        {
            transform.position += (Vector3)touch.delta;
        }

        // touchPrev keeps where the last drag reached, also during a pinch.
        touchPrev = touch.position;
    }

    private void OnEnable()
    {
        // Each time the panel opens the stage skin is reloaded, which also resets position, scale
        // and rotation.
        GetComponent<_MainScene_Custom_3_Image_Canvas>()._SetImage(_Singleton<_Data>._Instance.SkinIndex_Stage);
    }
}
