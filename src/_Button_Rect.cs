/*
 * Rectangular hit area for _Button. Start caches half the rect's width and height in world scale.
 * CheckIn accepts a point whose offset from the rect position lies within both halves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _Button_Rect : _Button
{
    float RectX, RectY;

    protected override void Start()
    {
        Vector2 Size = Rect.rect.max - Rect.rect.min;
        Size.x *= Rect.lossyScale.x;
        Size.y *= Rect.lossyScale.y;

        // For example, a 300 x 100 rect at lossy scale 0.5 gives half extents of 75 and 25.
        RectX = Size.x / 2.0f;
        RectY = Size.y / 2.0f;
    }

    protected override bool CheckIn(Vector2 touch)
    {
        Vector2 offset = touch - (Vector2)Rect.position;

        if (Mathf.Abs(offset.x) > RectX)
        {
            return false;
        }
        if (Mathf.Abs(offset.y) > RectY)
        {
            return false;
        }

        return true;
    }
}
