/*
 * Moves a background bird left at xSpeed while its vertical speed eases toward a random target. A
 * new target is picked each time the speed gets close. The range is biased toward climbing below
 * Height_Min and toward descending above Height_Max. The bird is destroyed after moving 30 units
 * left.
 */
using UnityEngine;

public class _Main_bgObj_0_Bird : _Main_BackgroundObject
{
    public float xSpeed = -6f;

    public float ySpeed_Range_Max = 2f;
    public float ySpeed_Range_Min = -1f;

    public float Height_Max = 8f;
    public float Height_Min = 5f;

    float ySpeed_Destination;
    float ySpeed;

    float xMoveDistance = 0f;

    void Start()
    {
        _1_Set_ySpeed();
    }
    
    void Update()
    {
        _2_Control_ySpeed();
        _3_Move();
    }

    void _1_Set_ySpeed()
    {
        float Tmp_yPos = this.transform.position.y;

        float tmp_ySpeed_Range_Min = ySpeed_Range_Min;
        float tmp_ySpeed_Range_Max = ySpeed_Range_Max;

        // With the defaults, the range becomes 1 to 2 below Height_Min and -1 to -0.5 above
        // Height_Max.
        if(Tmp_yPos < Height_Min)
        {
            tmp_ySpeed_Range_Min = ySpeed_Range_Max / 2;
        }
        else if(Tmp_yPos > Height_Max)
        {
            tmp_ySpeed_Range_Max = ySpeed_Range_Min / 2;
        }

        ySpeed_Destination = Random.Range(tmp_ySpeed_Range_Min, tmp_ySpeed_Range_Max);
        ySpeed = 0;
    }

    void _2_Control_ySpeed()
    {
        // Each frame closes a share of the gap equal to the frame time, so the speed eases in
        // smoothly.
        ySpeed += (ySpeed_Destination - ySpeed) * Time.deltaTime;

        if(Mathf.Abs(ySpeed_Destination - ySpeed) < 0.1f)
        {
            _1_Set_ySpeed();
        }
    }

    void _3_Move()
    {
        this.transform.position += new Vector3(xSpeed, ySpeed, 0f) * Time.deltaTime;

        xMoveDistance += xSpeed * Time.deltaTime;

        if (xMoveDistance < -30f)
            Destroy(this.gameObject);
    }
}
