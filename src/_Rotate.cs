/*
 * Swings the object back and forth about its z axis at AnglePerSecond, turning at plus and minus
 * PluseMinusAngle degrees, and holds still while the time scale is 0.
 */
using UnityEngine;

public class _Rotate : MonoBehaviour {

    public float PluseMinusAngle;
    public float AnglePerSecond;
    bool isClockwise = false;

    Transform Anchor;
    void Update()
    {
        if (Anchor == null)
        {
            Anchor = this.transform;
        }

        if(Time.timeScale == 0)
        {
            return;
        }

        Vector3 Rotate = Vector3.forward * AnglePerSecond;
        if (isClockwise)
        {
            Rotate = -1 * Rotate;
        }
        Anchor.localEulerAngles += Rotate * Time.deltaTime;

        // Unity reports z in the range 0 to 360, so -30 reads as 330; values up to 180 count as a
        // positive swing, values from 180 up as negative. With PluseMinusAngle 30, reaching 30
        // flips to clockwise and snaps to 30, so one frame's overshoot goes no further. Dropping
        // to 330 flips back and snaps to -30.
        float Computed_Angle = Anchor.localEulerAngles.z;
        if (Computed_Angle < 0)
        {
            Computed_Angle = 360 + Computed_Angle;
        }
        if (Computed_Angle >= PluseMinusAngle && Computed_Angle <= 180f)
        {
            isClockwise = true;
            Anchor.localEulerAngles = Vector3.forward * PluseMinusAngle;
        }
        else if (Computed_Angle <= 360 - PluseMinusAngle && Computed_Angle >= 180f)
        {
            isClockwise = false;
            Anchor.localEulerAngles = Vector3.forward * -PluseMinusAngle;
        }
        

        
	}
}
