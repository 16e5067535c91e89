/*
 * Moves a live arrow each frame along data.Forward unless it is frozen. While frozen it counts
 * timer_Ice down, fades the sprite in the last second and retires the arrow at zero.
 */
using UnityEngine;

public class _Game_Arrow_4_Update_ETC : MonoBehaviour {
    public _Game_Arrow_1_Data data;
    [SerializeField] private SpriteRenderer MainImage;

    private void Update() {
        if (data.isOut) return;

        Movement();

        if (data.timer_Ice == 0) { return; }
        data.timer_Ice -= Time.deltaTime;

        if (data.timer_Ice <= 1) {
            MainImage.color -= new Color(0, 0, 0, Time.deltaTime);
        }

        if (data.timer_Ice <= 0) {
            data._IsOut();
            transform.localPosition = Vector3.zero;
        }
    }
    private void Movement() {
        if (data.timer_Ice > 0) { return; }
        data.TRF.position = data.TRF.position + data.Speed * data.Forward * Time.deltaTime;
    }
}
