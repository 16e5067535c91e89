using UnityEngine;

/// <summary>
/// Shows its children one at a time across Time_Display, then hides all of them for Time_Interval,
/// and repeats.
/// </summary>
public class _Main_bgObj_1_Fish : _Main_BackgroundObject
{
    GameObject[] Child_Object_Fish;

    public float Time_Display;
    public float Time_Interval;

    float timer;

    float Time_Interval_Sprite;

    int Index_Sprite = -1;

    // Use this for initialization
    void Start()
    {
        int Child_Count = this.transform.childCount;
        Child_Object_Fish = new GameObject[Child_Count];
        for (int i = 0; i < Child_Count; i++)
        {
            Child_Object_Fish[i] = this.transform.GetChild(i).gameObject;
            // Every child starts hidden, so the cycle controls which child is shown.
            Child_Object_Fish[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        _1_Control();
    }

    void _1_Control()
    {
        // Recalculated each frame so that changing Time_Display in the Inspector takes effect.
        // With 4 children and 2 s, each child shows for 0.5 s.
        if (Time_Interval_Sprite != Time_Display / (Child_Object_Fish.Length))
        {
            Time_Interval_Sprite = Time_Display / (Child_Object_Fish.Length);
        }

        timer += Time.deltaTime;

        // At the end of Time_Display the index would reach the child count, one past the last
        // child, so from there the hidden part of the cycle takes over.
        if ((int)(timer / Time_Interval_Sprite) < Child_Object_Fish.Length)
        {
            if ((int)(timer / Time_Interval_Sprite) != Index_Sprite)
            {
                Index_Sprite = (int)(timer / Time_Interval_Sprite);
                _2_SetDisableAllChild();
                this.transform.GetChild(Index_Sprite).gameObject.SetActive(true);
            }
        }
        else if (timer < (Time_Display + Time_Interval))
        {
            if (Index_Sprite != -1)
            {
                Index_Sprite = -1;
                _2_SetDisableAllChild();
            }
        }
        else
        {
            // Subtracting rather than zeroing keeps the overshoot, so the cycle does not drift.
            timer -= (Time_Display + Time_Interval);
        }
    }

    void _2_SetDisableAllChild()
    {
        for (int i = 0, Count = this.transform.childCount; i < Count; i++)
        {
            Child_Object_Fish[i].SetActive(false);
        }
    }
}
