/*
 * Loops a meteor: places it within radius 2 of its parent, aims it at a random point at y -10,
 * shows the sprite while it moves there over 1.5 to 3 s, then hides it for 0.5 to 2 s.
 */
using System.Collections;
using UnityEngine;

public class _Main_bgObj_5_Meteor : _Main_BackgroundObject
{
    [SerializeField]
    private Transform Trf;
    [SerializeField]
    private SpriteRenderer SpRend;

    void Awake()
    {
        this.SpRend.enabled = false;
        this.StartCoroutine(this.Coroutine_Animation());
    }
    IEnumerator Coroutine_Animation()
    {
        while (true)
        {
            Trf.localPosition = Random.insideUnitCircle * 2f;
            Vector3 End = new Vector3(Random.Range(-9f, -3f), -10f, 0);
            // Vector3.Angle is unsigned, so the z tilt is between 0 and 180 degrees.
            Trf.localEulerAngles = new Vector3(0f, 0f, Vector3.Angle(End - Trf.position, Vector3.up));

            float MoveTime = Random.Range(1.5f, 3f);
            // Displacement divided by the travel time, so moving at this rate for MoveTime covers
            // the path.
            Vector3 velocity = (End - Trf.position) / MoveTime;
            this.SpRend.enabled = true;
            float timer = 0f;
            while (timer < MoveTime)
            {
                yield return null;
                timer += Time.deltaTime;
                Trf.localPosition += velocity * Time.deltaTime;
            }
            this.SpRend.enabled = false;

            yield return new WaitForSeconds(Random.Range(0.5f, 2f));
        }
    }
}
