/*
 * Reward-video button that adds a looping star animation on top of the circular button. Update
 * starts Coroutine_Animation_Star whenever no run is stored and the button is not pressed. The
 * coroutine clears its stored handle when it finishes, so the animation repeats back to back.
 * Pressing, or dragging back inside, hides the star, resets its scale and rotation and stops the
 * run. Releasing or dragging out shows the star again, and the next Update restarts the animation
 * from the beginning. Enabling and disabling set the star's tint from the event manager's
 * reward-video cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _Button_Circle_RewardVideo_Star : _Button_CirCle
{
    public Image Image_Main_RewardButton_Star;

    private bool isRunning_Coroutine;
    /// <summary>
    /// Handle to the running animation. Non-null means a run is in progress, and it is the only
    /// guard against starting a second one.
    /// </summary>
    private IEnumerator Coroutine;

    // === === === === === === === === === === === === === === === === ===
    protected override void Update()
    {
        base.Update();
        Update_Coroutine();
    }



    public override void OnPointerDown(PointerEventData touch)
    {
        base.OnPointerDown(touch);
        Image_Main_RewardButton_Star.enabled = false;
        Image_Main_RewardButton_Star.transform.localScale = Vector3.one;
        Image_Main_RewardButton_Star.transform.localRotation = Quaternion.identity;

        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;
        }
    }
    public override void OnPointerUp(PointerEventData touch)
    {
        base.OnPointerUp(touch);
        Image_Main_RewardButton_Star.enabled = true;
    }
    public override void OnDrag(PointerEventData touch)
    {
        // base.OnDrag must run first because it sets isPress from the pointer position, and this
        // branch reads that flag.
        base.OnDrag(touch);
        if (isPress)
        {
            Image_Main_RewardButton_Star.enabled = false;
            Image_Main_RewardButton_Star.transform.localScale = Vector3.one;
            Image_Main_RewardButton_Star.transform.localRotation = Quaternion.identity;

            if (Coroutine != null)
            {
                StopCoroutine(Coroutine);
                Coroutine = null;
            }
        }
        else
        {
            Image_Main_RewardButton_Star.enabled = true;
        }
    }


    void Update_Coroutine()
    {
        if (Coroutine != null) return;
        if (isPress) return;

        Coroutine = Coroutine_Animation_Star();
        StartCoroutine(Coroutine);
    }

    IEnumerator Coroutine_Animation_Star()
    {
        Transform TRF = Image_Main_RewardButton_Star.transform;

        #region Value

        float Scale_Max = 2f;
        float Time_Scaling = 0.5f;
        // Scale rate per second: (2 - 1) / 0.5 = 2, so each half-second phase moves the scale
        // between 1 and 2.
        float Speed = (Scale_Max - 1) / Time_Scaling;

        float timer = 0f;

        #endregion Value

        #region Scale_Up

        timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;

            TRF.localScale += new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        // Snapping to the exact target absorbs the overshoot from the last frame's delta time.
        TRF.localScale = new Vector3(Scale_Max, Scale_Max, 1f);

        #region Scale_Down

        timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;

            TRF.localScale -= new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = Vector3.one;

        #endregion Scale_Down

        timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;

            TRF.localScale += new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = new Vector3(Scale_Max, Scale_Max, 1f);

        #endregion Scale_Up

        #region Rotation

        #region Value

        float Speed_Angle_Max = 360f;
        float Speed_Angle_Min = 90f;
        float accel_Angle = 180f;
        // The spin starts at 90 deg/s and gains 180 deg/s each second, so it reaches 360 deg/s
        // after 1.5 s.
        float Speed_Angle = Speed_Angle_Min;

        #endregion Value

        #region Rota_Fast

        timer = 0f;
        while(timer <= 1f)
        {
            yield return null;

            float dt = Time.deltaTime;
            TRF.localEulerAngles += new Vector3(0f, 0f, Speed_Angle) * dt;

            if (Speed_Angle < Speed_Angle_Max)
            {
                Speed_Angle += accel_Angle * dt;
                if (Speed_Angle >= Speed_Angle_Max)
                {
                    Speed_Angle = Speed_Angle_Max;
                }
            }

            // The one-second timer runs only once full speed is reached, so this phase lasts about
            // 2.5 s in total.
            if (Speed_Angle == Speed_Angle_Max)
            {
                timer += dt;
            }
        }

        #region Rota_Fin

        // Slows at the same rate from 360 to 180 deg/s, about 1 s. The loop exits only when the
        // speed has been clamped to exactly 180.
        while (Speed_Angle != 2 * Speed_Angle_Min)
        {
            yield return null;

            float dt = Time.deltaTime;
            TRF.localEulerAngles += new Vector3(0f, 0f, Speed_Angle) * dt;
            
            if (Speed_Angle > 2 * Speed_Angle_Min)
            {
                Speed_Angle -= accel_Angle * dt;
                if (Speed_Angle <= 2 * Speed_Angle_Min)
                {
                    Speed_Angle = 2 * Speed_Angle_Min;
                }
            }
        }
        #endregion Rota_Fin

        // Finishes the turn at 180 deg/s from the current angle up to 360 so the star ends
        // upright, then snaps the angle to zero.
        float zRota = TRF.localEulerAngles.z;
        if (zRota < 0f)
        {
            zRota += 360;
        }
        else if (zRota > 360)
        {
            zRota -= 360;
        }
        while (zRota < 360)
        {
            yield return null;

            TRF.localEulerAngles = new Vector3(0, 0, zRota);

            float dt = Time.deltaTime;
            zRota += Speed_Angle * dt;
        }
        TRF.localEulerAngles = Vector3.zero;

        #endregion Rota_Fast

        #endregion Rotation

        #region Scale_Down

        timer = 0f;
        while (timer < Time_Scaling)
        {
            yield return null;

            TRF.localScale -= new Vector3(Speed, Speed, 0f) * Time.deltaTime;
            timer += Time.deltaTime;
        }
        TRF.localScale = Vector3.one;

        #endregion Scale_Down

        // Clearing the handle lets the next Update start a fresh run.
        Coroutine = null;
    }

    private void OnEnable()
    {
        // If the event manager does not exist yet, the current tint is left as it is.
        if (_Singleton<_Main_Manager_1_Event>._Instance == null) return;

        if (_Singleton<_Main_Manager_1_Event>._Instance.timer_Open_RewardVideo > 0f)
        {
            // While the reward-video cooldown is above zero, the star gets the same tint that
            // OnDisable applies; otherwise it is white.
            Image_Main_RewardButton_Star.color = new Color(45f / 255f, 57f / 255f, 57f / 255f, 1f);
        }
        else
        {
            Image_Main_RewardButton_Star.color = Color.white;
        }

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Image_Main_RewardButton_Star.color = new Color(45f / 255f, 57f / 255f, 57f / 255f, 1f);

        // A coroutine stopped mid-run would leave the star scaled or rotated, so its transform is
        // reset here.
        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;

            Image_Main_RewardButton_Star.transform.localScale = Vector3.one;
            Image_Main_RewardButton_Star.transform.localRotation = Quaternion.identity;
        }
    }
}
