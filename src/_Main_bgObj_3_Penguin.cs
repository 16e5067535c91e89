/*
 * Once Posi_Diving is set, repeatedly plays a penguin dive: slide left to the diving point, rock
 * its z tilt up to Angle, back to -Angle/2, up to 1.5·Angle, then fall 3 units while tipping
 * toward 90 degrees, wait 3 seconds and reset to Posi_Sliding. Update starts the coroutine only
 * when none is running, and the coroutine clears its field at the end, so the cycles never
 * overlap.
 */
using System.Collections;
using UnityEngine;

public class _Main_bgObj_3_Penguin : _Main_BackgroundObject
{
    GameObject[] Child_Object_Penguin;
    IEnumerator Coroutine;
    public Vector3 Posi_Sliding = Vector3.zero;
    public Vector3 Posi_Diving = Vector3.zero;
    public float Speed = 5f;
    public float Angle = 30;

    void Awake()
    {
        int childCount = transform.childCount;
        this.Child_Object_Penguin = new GameObject[childCount];

        Transform TRF = this.transform;

        for (int i = 0; i < childCount; i++)
        {
            this.Child_Object_Penguin[i] = TRF.GetChild(i).gameObject;
        }
    }

    void Update()
    {
        if (this.Posi_Diving == Vector3.zero) return;
        if (this.Coroutine != null) return;

        this.Coroutine = this.Cor_Animation();
        this.StartCoroutine(this.Coroutine);
    }
    IEnumerator Cor_Animation()
    {
        Transform TRF = this.transform;
        // Moves left at Speed units per second; if it starts left of Posi_Diving.x the loop is
        // skipped and it snaps there.
        while (TRF.position.x > this.Posi_Diving.x)
        {
            yield return null;
            float dt = Time.deltaTime;
            TRF.position -= Vector3.right * this.Speed * dt;
        }
        TRF.position = this.Posi_Diving;

        // Rotation is reset to identity at the end of each cycle, so later cycles start from 0;
        // each tilt phase turns at Angle degrees per second.
        float zRota = this.transform.localEulerAngles.z;
        while (zRota < this.Angle)
        {
            yield return null;
            float dt = Time.deltaTime;
            zRota += this.Angle * dt;
            TRF.localEulerAngles = Vector3.forward * zRota;
        }
        zRota = this.Angle;
        TRF.localEulerAngles = Vector3.forward * zRota;

        // With Angle 30 the tilt goes 0 to 30 in 1 s, down to -15 in 1.5 s, then up to 45 in 2 s.
        while (zRota > this.Angle * (-0.5f))
        {
            yield return null;
            float dt = Time.deltaTime;
            zRota -= this.Angle * dt;
            TRF.localEulerAngles = Vector3.forward * zRota;
        }
        zRota = this.Angle * (-0.5f);
        TRF.localEulerAngles = Vector3.forward * zRota;

        while (zRota < this.Angle * 1.5f)
        {
            yield return null;
            float dt = Time.deltaTime;
            zRota += this.Angle * dt;
            TRF.localEulerAngles = Vector3.forward * zRota;
        }
        zRota = this.Angle * 1.5f;
        TRF.localEulerAngles = Vector3.forward * zRota;

        float H = TRF.position.y;
        // With Speed 5 the 3-unit fall takes 0.6 s, while the tilt turns at three times Angle per
        // second, capped at 90.
        while (H - TRF.position.y < 3f)
        {
            yield return null;
            float dt = Time.deltaTime;

            if(zRota < 90f)
            {
                zRota += 3f * this.Angle * dt;
                if(zRota >= 90)
                {
                    zRota = 90f;
                }
            }
            TRF.localEulerAngles = Vector3.forward * zRota;
            TRF.position -= Vector3.up * this.Speed * dt;
        }
        // WaitForSeconds uses scaled time, so this pause stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(3f);
        TRF.position = this.Posi_Sliding;
        TRF.localRotation = Quaternion.identity;

        this.Coroutine = null;
    }
}
