/*
 * When the canvas is narrower than 1080 units, enlarges the camera's orthographic size, the
 * background and the player anchor by 1080 divided by that width.
 */
using UnityEngine;

public class _Main_Camera : MonoBehaviour
{
    [SerializeField]
    private RectTransform Hierarchy_Canvas;
    [SerializeField]
    private Transform Background;
    [SerializeField]
    private Transform PlayerAnchor;

    private void Start()
    {
        if (this.Hierarchy_Canvas.rect.width >= 1080) return;

        // A width of 720 gives Rate 1.5, so the size, both scales and the anchor's y all grow by
        // half.
        float Rate = 1080f / this.Hierarchy_Canvas.rect.width;
        this.GetComponent<Camera>().orthographicSize *= Rate;
        Background.localScale = Vector3.one * Rate;
        this.PlayerAnchor.localScale = Vector3.one * Rate;
        Vector3 Posi = this.PlayerAnchor.position;
        this.PlayerAnchor.position = new Vector3(Posi.x, Posi.y * Rate, Posi.z);
    }
}
