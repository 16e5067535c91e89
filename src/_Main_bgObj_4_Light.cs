/*
 * Twinkles forever: after a random wait, jumps to a random point in a unit circle around its
 * parent, grows from zero to full scale in time_Blink seconds, then shrinks back.
 */
using System.Collections;
using UnityEngine;

public class _Main_bgObj_4_Light : _Main_BackgroundObject
{
    Transform trf;
    float time_Blink = 0.5f;
    float time_Slip = 1f;
    void Awake()
    {
        this.trf = this.transform;
        this.trf.localScale = Vector3.zero;
        this.StartCoroutine(this.Coroutine_Animation());
    }
    IEnumerator Coroutine_Animation()
    {
        while (true)
        {
            // The integer Range excludes its maximum, giving 1 to 10, so the wait is 0.1 to 1.0 s.
            this.time_Slip = 0.1f * Random.Range(1, 11);
            yield return new WaitForSeconds(this.time_Slip);

            trf.localPosition = Random.insideUnitCircle;
            // Each frame adds dt/0.5, so growth takes about 0.5 s; the scale is then set to
            // exactly 1.
            while (this.trf.localScale.x < 1)
            {
                yield return null;
                this.trf.localScale += Vector3.one * (Time.deltaTime / this.time_Blink);
            }
            this.trf.localScale = Vector3.one;
            while (this.trf.localScale.x > 0)
            {
                yield return null;
                this.trf.localScale -= Vector3.one * (Time.deltaTime / this.time_Blink);
            }
            this.trf.localScale = Vector3.zero;
        }
    }
}
