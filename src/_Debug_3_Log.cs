/*
 * A single-instance on-screen debug overlay. _DebugLog stores a message and a countdown; Update
 * shows the text on each frame until the countdown reaches zero, then clears it. A second routine
 * averages frames per second over batches of ten. A third fills the play-statistics texts from
 * PlayerPrefs counts and _Data totals, dividing totals by the number of plays to get averages.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Debug_3_Log : MonoBehaviour
{
    public static _Debug_3_Log _Instance = null;

    /// <summary>
    /// Seconds left for the current message; Update counts it down with unscaled time multiplied by
    /// _Check_IsPaused.
    /// </summary>
    private float timer;
    /// <summary>
    /// When set, new messages are refused until the current one expires, and the remaining time is
    /// appended with three decimals.
    /// </summary>
    private bool enabled_DisplayTime;

    public Text Text_Log;

    public _Value Value_FPS;
    private int FPS_Count;
    private float FPS_timer;

    public Text Text_PlayTime;
    public Text Text_Time_Total_Day;
    public Text Text_Time_Total_Hour;
    public Text Text_Time_Total_Min;
    public Text Text_Time_Total_Sec;
    public _Timer Timer_Time_Average;

    public Text Text_Star_Total_inGame;
    public Text Text_Star_Total_Bonus;
    public Text Text_Star_Average_inGame;
    public Text Text_Star_Average_Bonus;

    public GameObject Child_Info;

    private int Number_PlayTime;

    private void Awake()
    {
        // A second instance destroys its object and leaves _Instance to the first.
        if(_Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _Instance = this;

        Text_Log.enabled = true;
    }
    private string DebugText = string.Empty;

    private void Update()
    {
        if(timer > 0)
        {
            timer -= Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
            if (!enabled_DisplayTime)
            {
                Text_Log.text = DebugText;
            }
            else
            {
                Text_Log.text = DebugText + " : " + timer.ToString("N3");
            }
            // At zero the text, the message and enabled_DisplayTime are all reset, so the next
            // _DebugLog is accepted.
            if(timer <= 0)
            {
                timer = 0;
                enabled_DisplayTime = false;
                Text_Log.text = string.Empty;
                DebugText = string.Empty;
            }
        }
    }

    /// <summary>
    /// 화면에 log 출력 후 글자 수 × 0.2초 동안 띄워짐
    /// </summary>
    public void _DebugLog(string log)
    {
        if (enabled_DisplayTime)
        {
            return;
        }
        // Display time grows with message length, so a 10-character log stays for 2 seconds. An
        // empty string sets the timer to 0 and is never shown.
        timer = 0.2f * log.Length;
        DebugText = log;
    }

    public void _DebugLog_60sec(string log)
    {
    }

    private void Display_FPS()
    {
        if(Value_FPS == null)
        {
            return;
        }

        // Skips frames while gameplay time is frozen, since deltaTime is zero then.
        if (Time.timeScale == 0)
        {
            return;
        }

        FPS_Count++;
        FPS_timer += Time.deltaTime;
        // Averages over 10 frames: 10 frames in 0.2 s give 50.
        if(FPS_Count < 10)
        {
            return;
        }

        Value_FPS._SetValue((int)(FPS_Count / FPS_timer));

        FPS_Count = 0;
        FPS_timer = 0;
    }

    private void Display_Time_andStar()
    {
        if(Text_Time_Total_Day == null)
        {
            return;
        }

        if(!Child_Info.activeSelf)
        {
            return;
        }

        Number_PlayTime = PlayerPrefs.GetInt("Number_PlayTime", 0);
        // With no recorded plays the fields are blanked and zeros shown, which also avoids
        // dividing by zero below.
        if(Number_PlayTime == 0)
        {
            Text_PlayTime.text = string.Empty;
            Text_Time_Total_Day.text = string.Empty;
            Text_Time_Total_Hour.text = string.Empty;
            Text_Time_Total_Min.text = string.Empty;
            Text_Time_Total_Sec.text = string.Empty;
            Timer_Time_Average._SetTimer(0);

            Text_Star_Total_inGame.text = 0.ToString();
            Text_Star_Total_Bonus.text = 0.ToString();
            Text_Star_Average_inGame.text = 0.ToString();
            Text_Star_Average_Bonus.text = 0.ToString();
            return;
        }

        Text_PlayTime.text = Number_PlayTime.ToString();
        _Data data = _Data._Instance;
        Text_Time_Total_Day.text = data.TotalTime_Day.ToString();
        Text_Time_Total_Hour.text = data.TotalTime_Hour.ToString();
        Text_Time_Total_Min.text = data.TotalTime_Min.ToString();
        Text_Time_Total_Sec.text = ((int)data.TotalTime_Sec).ToString();

        // Average run time is total seconds divided by play count, so 600 s over 4 plays gives
        // 150.
        Timer_Time_Average._SetTimer((float)data._GetTotalTime_inSec() / Number_PlayTime);

        int Number_GetStar_InGame = PlayerPrefs.GetInt("Number_GetStar_inGame", 0);
        Text_Star_Total_inGame.text = Number_GetStar_InGame.ToString();
        // N1 keeps one decimal, so 250 stars over 4 plays shows 62.5.
        Text_Star_Average_inGame.text = ((float)Number_GetStar_InGame / Number_PlayTime).ToString("N1");

        int Number_GetStar_Bonus = PlayerPrefs.GetInt("Number_GetStar_Bonus", 0);
        Text_Star_Total_Bonus.text = Number_GetStar_Bonus.ToString();
        Text_Star_Average_Bonus.text = ((float)Number_GetStar_Bonus / Number_PlayTime).ToString("N1");
    }

}
