using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Rectangular hit area centred on the RectTransform position, using lossy scale on each axis.
/// </summary>
public class _Button_Rect : _Button
{
    float RectX, RectY;

    protected override void Start()
    {
        Vector2 Pos = Rect.rect.max - Rect.rect.min;
        Pos.x *= Rect.lossyScale.x;
        Pos.y *= Rect.lossyScale.y;

        RectX = Pos.x / 2.0f;
        RectY = Pos.y / 2.0f;
    }

    protected override bool CheckIn(Vector2 touch)
    {
        // Relative to the pivot position, so the test assumes a centred pivot.
        Vector2 _toucch = touch - (Vector2)Rect.position;

        if (Mathf.Abs(_toucch.x) > RectX)
        {
            return false;
        }
        if (Mathf.Abs(_toucch.y) > RectY)
        {
            return false;
        }

        return true;
    }
}
