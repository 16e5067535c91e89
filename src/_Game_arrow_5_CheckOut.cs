/*
 * Retires any arrow that enters this trigger, hiding it and resetting its local position.
 */
using UnityEngine;

public class _Game_arrow_5_CheckOut : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D Arrow) {
        if (!Arrow.CompareTag("Arrow")) return;

        Arrow.GetComponent<_Game_Arrow_1_Data>()._IsOut();
        Arrow.transform.localPosition = Vector3.zero;
    }
}
