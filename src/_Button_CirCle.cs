/*
 * Circular hit area for _Button plus an optional idle pulse. The radius is recomputed every frame
 * from the rect width and world scale. A play button breathes between scale 1 and 1.2 while it is
 * not pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _Button_CirCle : _Button
{
    float Radi;

    public bool isPlayButton;
    private bool isIncrease = true;


    protected override void Start()
    {
        if (Rect == null)
        {
            Rect = GetComponent<RectTransform>();
        }

        // Half the on-screen width; for example, width 200 at lossy scale 0.5 gives a radius of
        // 50, measured from Rect.position.
        Radi = (Rect.lossyScale.x * Rect.rect.width) / 2.0f;
    }
    protected override bool CheckIn(Vector2 touch)
    {
        // 거리
        if ((touch - (Vector2)Rect.position).magnitude > Radi)
        {
            return false;
        }
        return true;
    }


    protected override void Update()
    {
        base.Update();
        Update_IsPlayButton();
    }

    /// <summary>
    /// Grows or shrinks at 0.2 per second, so each half of the pulse takes one second. It halts
    /// while pressed, leaving the scale wherever it was.
    /// </summary>
    void Update_IsPlayButton()
    {
        if (!isPlayButton) return;
        if (isPress) return;

        if (isIncrease)
        {
            transform.localScale += Vector3.one * 0.2f * Time.deltaTime;
            if (transform.localScale.x >= 1.2f)
            {
                transform.localScale = Vector3.one * 1.2f;
                isIncrease = false;
            }
        }
        else
        {
            transform.localScale -= Vector3.one * 0.2f * Time.deltaTime;
            if (transform.localScale.x <= 1f)
            {
                transform.localScale = Vector3.one;
                isIncrease =true;
            }
        }
    }
}
