/*
 * An expanding freeze circle. _Effect_Start places and resets the effect, activates it and starts
 * the coroutine. Over 1.5 s the trigger radius grows from 0.6 to 2.8 and the masks move from 1.7
 * to 4. The collider then switches off, the sprite fades and the object deactivates. While the
 * trigger is on, any arrow inside it without a running ice timer gets _GetIce.
 */
using System.Collections;
using UnityEngine;

public class _Game_Item_2_Ice_1_Effect : MonoBehaviour
{
    [SerializeField] private CircleCollider2D Coll;

    [SerializeField] private SpriteRenderer SpRend;

    [SerializeField] private Transform[] Mask;

    private Vector3 Scale_Mask_Max = new Vector3(3.4f, 3.4f, 1f);

    private float Time_Spread = 1.5f;

    private float Radi_0 = 0.6f;
    private float Radi_1 = 2.8f;

    private float Dist_0 = 1.7f;
    private float Dist_1 = 4f;

    public void _Effect_Start(Vector3 posi)
    {
        SpRend.color = Color.white;
        transform.position = posi;
        Coll.enabled = false;
        for (int i = 0; i < Mask.Length; i++)
        {
            Mask[i].localPosition = Vector3.up * Dist_0;
        }
        Coll.radius = Radi_0;
        gameObject.SetActive(true);
        StartCoroutine(Coroutine());
    }

    /// <summary>
    /// Deactivating mid-effect stops the coroutine and recenters the object, so the next start
    /// begins clean.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        transform.position = Vector3.zero;
    }

    private IEnumerator Coroutine()
    {
        Coll.enabled = true;

        // Linear rates: (2.8−0.6)/1.5 ≈ 1.47 radius per second and (4−1.7)/1.5 ≈ 1.53 units per
        // second.
        float Velo_Radi = (Radi_1 - Radi_0) / Time_Spread;
        float Velo_Dist = (Dist_1 - Dist_0) / Time_Spread;

        float timer = 0;
        while (timer < Time_Spread)
        {
            yield return null;
            timer += Time.deltaTime;
            Coll.radius += Velo_Radi * Time.deltaTime;
            for (int i = 0; i < Mask.Length; i++)
            {
                Mask[i].localPosition += Vector3.up * Velo_Dist * Time.deltaTime;
            }
        }
        // Snapping removes the overshoot of the last frame.
        Coll.radius = Radi_1;
        for (int i = 0; i < Mask.Length; i++)
        {
            Mask[i].localPosition = Vector3.up * Dist_1;
        }

        Coll.enabled = false;

        timer = 1;

        while (timer > 0)
        {
            yield return null;
            timer -= Time.deltaTime;
            // Alpha drops by 5 per second, so the sprite is clear after 0.2 s while the loop runs
            // for the full second.
            SpRend.color -= new Color(0, 0, 0, Time.deltaTime / 0.2f);
        }
        SpRend.color = Color.clear;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (!coll.CompareTag("Arrow"))
        {
            return;
        }

        _Game_Arrow_1_Data arrow = coll.gameObject.GetComponent<_Game_Arrow_1_Data>();

        // Already iced arrows are skipped, so ice is not applied again while their timer_Ice runs.
        if (arrow.timer_Ice > 0)
        {
            return;
        }

        arrow._GetIce();
    }
}
