using System.Collections;
using UnityEngine;

/// <summary>
/// A laser attack run in phases by one coroutine, after _Effect_Start resets the anchors, sounds
/// and side lasers and places the object. First the effect moves 1.5 units along its up axis over
/// 1.5 s, playing the show sound at 0.5 s. Next, over 0.2 s, the mask slides 9.5 units and the
/// collider's height grows from zero to full. The side lasers then switch on one after another
/// across 1.2 s, and after 2 s the beam and collider shrink over 0.3 s. Finally the effect retreats
/// 1.5 units over 0.5 s and deactivates. Any Arrow touching the trigger is sent out.
/// </summary>
public class _Game_Item_5_Laser_1_Effect : MonoBehaviour
{
    [SerializeField] private SpriteRenderer Laser_Start;
    [SerializeField] private Animator[] Laser_Side;
    [SerializeField] private Transform Anchor_Laser;
    [SerializeField] private Transform Anchor_Collider;
    [SerializeField] private Transform Anchor_Mask;

    [SerializeField] private AudioSource Sound_Show;
    [SerializeField] private AudioSource Sound_Laser;



    private float Time_1_Show = 1.5f;
    private float Time_2_Fire = 0.2f;
    private float Time_3_Wait = 2;
    private float Time_4_Remove = 0.3f;
    private float Time_5_Return = 0.5f;

    private float Laser_End_0 = 1f;
    private float Laser_End_1 = 10f;

    private float Mask_MoveDistance = 9.5f;

    private void OnDisable()
    {
        StopAllCoroutines();
        transform.position = Vector3.zero;
    }

    public void _Effect_Start(Vector3 posi, Quaternion rota)
    {
        Laser_Start.enabled = false;
        Anchor_Laser.localScale = Vector3.one;
        // The collider starts at zero height, so nothing is hit until firing begins.
        Anchor_Collider.localScale = new Vector3(1, 0, 1);
        Anchor_Mask.localPosition = Vector3.zero;

        Sound_Show.Stop();
        Sound_Laser.pitch = 0.5f;
        Sound_Laser.Stop();

        transform.position = posi;
        transform.localRotation = rota;
        gameObject.SetActive(true);

        for (int i = 0; i < Laser_Side.Length; i++)
        {
            Laser_Side[i].transform.localPosition = new Vector3(0, Laser_End_0, 0);
            Laser_Side[i].gameObject.SetActive(false);
        }

        StartCoroutine(Coroutine());
    }

    private IEnumerator Coroutine()
    {
        // 캐릭터 앞으로 나옴
        {
            float MoveDistance = 1.5f;
            float MoveSpeed = MoveDistance / Time_1_Show;

            float timer = 0;
            bool SoundPlay = false;
            Vector3 Ori = transform.position;
            while (timer < Time_1_Show)
            {
                yield return null;
                timer += Time.deltaTime;
                // The show sound starts only once, 0.5 s into the slide.
                if (timer >= 0.5f && !SoundPlay)
                {
                    SoundPlay = true;
                    Sound_Show.Play();
                }
                transform.position += transform.up * MoveSpeed * Time.deltaTime;
            }
            // Snaps to exactly 1.5 units along up from the start point.
            transform.position = Ori + transform.up * MoveDistance;
        }
        Laser_Start.enabled = true;
        Sound_Show.Stop();

        // 레이저 발사
        {
            // The mask covers 9.5 units in 0.2 s, which is 47.5 units per second; the collider's y
            // scale gains 5 per second and reaches 1.
            Vector3 Velo_Mask = new Vector3(0, Mask_MoveDistance / Time_2_Fire, 0);
            Vector3 Scale_Col = new Vector3(0, 1 / Time_2_Fire, 0);

            Sound_Laser.Play();

            float timer = 0;
            while (timer < Time_2_Fire)
            {
                yield return null;
                timer += Time.deltaTime;
                Anchor_Mask.localPosition += Velo_Mask * Time.deltaTime;
                Anchor_Collider.localScale += Scale_Col * Time.deltaTime;
            }
        }
        Anchor_Mask.localPosition = new Vector3(0, Mask_MoveDistance, 0);
        Anchor_Collider.localScale = Vector3.one;

        // 레이저 시전 마무리 효과 시작
        {
            // This phase lasts 2 + 0.3 = 2.3 s; side lasers start during it, and shrinking begins
            // after 2 s.
            float TotalTime = Time_3_Wait + Time_4_Remove;

            float Time_Side = 1.2f;
            // With 4 side lasers the gap is 0.3 s, so laser i switches on at i·0.3 s. Setting
            // speed to 1/1.2 plays its animation at about 0.83 times normal speed.
            float Time_Side_Interval = Time_Side / Laser_Side.Length;

            Vector3 Velo_Return = new Vector3(0, 1 / Time_4_Remove, 0);
            Vector3 Scale_Col = new Vector3(1 / Time_4_Remove, 0, 0);

            float timer = 0;
            while (timer < TotalTime)
            {
                yield return null;
                timer += Time.deltaTime;

                #region Side Laser

                for (int i = 0; i < Laser_Side.Length; i++)
                {
                    if (timer < i * Time_Side_Interval)
                    {
                        continue;
                    }
                    // Side lasers that are already active are skipped, so each is switched on
                    // once.
                    if (Laser_Side[i].gameObject.activeSelf)
                    {
                        continue;
                    }
                    
                    Laser_Side[i].gameObject.SetActive(true);
                    Laser_Side[i].speed = 1f / Time_Side;
                }

                #endregion


                if (timer < Time_3_Wait)
                {
                    continue;
                }

                Sound_Laser.Stop();

                // Beam length and collider width drop by about 3.33 per second, roughly 1 over the
                // 0.3 s, and are then snapped to zero.
                Anchor_Laser.localScale -= Velo_Return * Time.deltaTime;
                Anchor_Collider.localScale -= Scale_Col * Time.deltaTime;
            }
        }
        Anchor_Laser.localScale = Vector3.zero;
        Anchor_Collider.localScale = Vector3.zero;
        Laser_Start.enabled = false;

        // 캐릭터 뒤로 숨음
        {
            float MoveDistance = 1.5f;
            float MoveSpeed = MoveDistance / Time_5_Return;

            float timer = 0;
            while (timer < Time_5_Return)
            {
                yield return null;
                timer += Time.deltaTime;
                transform.position -= transform.up * MoveSpeed * Time.deltaTime;
            }
        }
        // Returns to the local origin rather than the start point, then hides.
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
        // An arrow touching the beam is sent out and moved to its parent's origin.
        arrow._IsOut();
        arrow.transform.localPosition = Vector3.zero;
    }
}
