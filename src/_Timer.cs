/*
 * Shows a time in seconds as hours, minutes, seconds and hundredths on pairs of digit images,
 * picking each sprite from Prefabs_Sprite_Number by digit value. _SetTimer splits the time into
 * these units and redraws only the units whose cached value changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Timer : MonoBehaviour
{
    public Image Image_Hour_10;
    public Image Image_Hour_1;
    public Image Image_min_10;
    public Image Image_min_1;
    public Image Image_sec_10;
    public Image Image_sec_1;
    public Image Image_mSec_10;
    public Image Image_mSec_1;

    public Sprite[] Prefabs_Sprite_Number;

    /// <summary>
    /// Cached shown values that start at 0, so when a first time has 0 in a unit, that unit's
    /// images keep the sprites set in the scene.
    /// </summary>
    private int mSec;
    private int sec;
    private int min;
    private int hour;

    private bool testCheck;

    public void _SetTimer(float TotalTime)
    {
        if (TotalTime < 0)
        {
            TotalTime = 0;
        }

        // Example: 83.25 gives hundredths 25, then 83 whole seconds split into 0 hours, 1 minute
        // and 23 seconds.
        int new_mSec = (int)(TotalTime * 100) % 100;
        int Sec_Total = (int)TotalTime;
        int new_Hour = Sec_Total / 3600;
        Sec_Total = Sec_Total % 3600;
        int new_Min = Sec_Total / 60;
        Sec_Total = Sec_Total % 60;
        int new_Sec = Sec_Total;

        if (hour != new_Hour)
        {
            SetHour(new_Hour);
        }
        if (min != new_Min)
        {
            SetMin(new_Min);
        }
        if (sec != new_Sec)
        {
            SetSec(new_Sec);
        }
        if (mSec != new_mSec)
        {
            SetMSec(new_mSec);
        }
    }

    void SetHour(int newHour)
    {
        // With the hour tens image disabled, the hour is neither drawn nor cached, so every later
        // call tries the update again.
        if (Image_Hour_10.enabled == false)
        {
            return;
        }
        hour = newHour;

        int _tmp_hour_10 = hour / 10;
        // Caps the tens digit at 9 so 100 hours or more still picks one of the ten sprites.
        if(_tmp_hour_10 > 9)
        {
            _tmp_hour_10 = 9;
        }

        Image_Hour_10.sprite = Prefabs_Sprite_Number[_tmp_hour_10];
        Image_Hour_1.sprite = Prefabs_Sprite_Number[hour % 10];
    }

    void SetMin(int newMin)
    {
        min = newMin;

        int _tmp_Min_10 = min / 10;
        if(_tmp_Min_10 > 10)
        {
            _tmp_Min_10 = 9;
        }

        Image_min_10.sprite = Prefabs_Sprite_Number[_tmp_Min_10];
        Image_min_1.sprite = Prefabs_Sprite_Number[min % 10];
    }


    /// <summary>
    /// _SetTimer passes seconds from 0 to 59, so the tens digit indexes sprite 5 at most.
    /// </summary>
    void SetSec(int newSec)
    {
        sec = newSec;
        Image_sec_10.sprite = Prefabs_Sprite_Number[sec / 10];
        Image_sec_1.sprite = Prefabs_Sprite_Number[sec % 10];
    }

    void SetMSec(int newMSec)
    {
        // As with hours, a disabled tens image skips both drawing and caching.
        if (Image_mSec_10.enabled == false)
        {
            return;
        }
        mSec = newMSec;
        Image_mSec_10.sprite = Prefabs_Sprite_Number[mSec / 10];
        Image_mSec_1.sprite = Prefabs_Sprite_Number[mSec % 10];
    }
}
