/*
 * Holds the player's saved progress and settings in a singleton that survives scene loads. Start
 * loads everything from PlayerPrefs, and each setter writes its change straight back. A player
 * skin counts as owned when a PlayerPrefs key named after it exists. Stage ownership is kept both
 * in HaveSkin_Stage and in keys named "HaveSkin_Stage" plus the index. Unlock methods send
 * analytics events and refresh the main scene's marker. Each frame the displayed star count climbs
 * toward the real count, faster when the gap is larger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Through _Singleton, the first instance claims _Instance and, unless Enable_Destroy is set,
/// survives scene loads; later copies destroy themselves.
/// </summary>
public class _Data : _Singleton<_Data>
{
    [HideInInspector] public SystemLanguage UserLanguage;
    [HideInInspector] public int SkinIndex_Player;
    [HideInInspector] public int SkinIndex_Stage;
    [HideInInspector] public bool[] HaveSkin_Stage;
    [HideInInspector] public bool Enable_Effect;
    [HideInInspector] public bool Enable_BGM;
    [HideInInspector] public float Score_High;
    [HideInInspector] public float Score_Last;
    [HideInInspector] public int Number_Star;
    /// <summary>
    /// Star count shown to the player. update_DisplayNumber moves it up toward Number_Star and
    /// snaps it down at once when stars are spent.
    /// </summary>
    [HideInInspector] public int Number_Star_Display;

    /// <summary>
    /// Play time split into units. _RecordTime keeps seconds under 60, minutes under 60 and hours
    /// under 24 by carrying into the next unit.
    /// </summary>
    [HideInInspector] public int TotalTime_Day;
    [HideInInspector] public int TotalTime_Hour;
    [HideInInspector] public int TotalTime_Min;
    [HideInInspector] public float TotalTime_Sec;

    /// <summary>
    /// These are public for the Inspector, but Start overwrites all five from PlayerPrefs,
    /// defaulting to 0.
    /// </summary>
    public int StageTimeBonus1;
    public int StageTimeBonus2;
    public int StageTimeBonus3;
    public int StageTimeBonus4;
    public int StageTimeBonus5;

    /// <summary>
    /// Fraction collected toward the next display step; each 0.1 adds one to Number_Star_Display.
    /// </summary>
    float timer_Display;
    bool isPause;
    List<_Image> listImage_Language = new List<_Image>();
    /// <summary>
    /// Multiplier for the display counter. It is set to 0 when the app pauses and restored to 1 by
    /// _Check_IsPaused.
    /// </summary>
    float PauseValue = 1f;


    protected override void Awake()
    {
        // base.Awake must run first so that duplicates are destroyed and _Instance is set.
        base.Awake();
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        // English is applied first, so a system language other than the four checked below still
        // gets a valid setting.
        _SetLanguage(SystemLanguage.English);
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            _SetLanguage(SystemLanguage.Korean);
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            _SetLanguage(SystemLanguage.ChineseSimplified);
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            _SetLanguage(SystemLanguage.ChineseTraditional);
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            _SetLanguage(SystemLanguage.Japanese);
        }

        // The default index 2 is one of the two skins granted below, so a fresh install selects an
        // owned skin.
        SkinIndex_Player = PlayerPrefs.GetInt("SkinIndex_Player", 2);
        SkinIndex_Stage = PlayerPrefs.GetInt("SkinIndex_Stage", 0);

        Enable_Effect = true;
        // A missing key reads as 1, so effects start on; only a stored 0, as written by
        // _Turn_Effect, turns them off. Music follows the same rule.
        if (PlayerPrefs.GetInt("Enable_Effect", 1) == 0)
        {
            Enable_Effect = false;
        }

        Enable_BGM = true;
        if (PlayerPrefs.GetInt("Enable_BGM", 1) == 0)
        {
            Enable_BGM = false;
        }

        Score_High = PlayerPrefs.GetFloat("Score_High", 0f);
        Score_Last = 0f;

        // _Manager_1_Skin._Instance must already be set when Start runs, because its skin arrays
        // size the ownership data.
        _Manager_1_Skin Manager_Skin = _Manager_1_Skin._Instance;

        //PLAYER SKIN
        PlayerPrefs.SetInt(Manager_Skin.Skin_Player[1].Name, 0);
        // Skins 1 and 2 are granted on every launch. Only the key's existence counts; the stored 0
        // is never read.
        PlayerPrefs.SetInt(Manager_Skin.Skin_Player[2].Name, 0);

        HaveSkin_Stage = new bool[Manager_Skin.Skin_Stage.Length];
        // Stage skin 0 is always owned. The others are owned only when their key exists, whatever
        // value it holds.
        HaveSkin_Stage[0] = true;
        for (int i = 1; i < HaveSkin_Stage.Length; i++)
        {
            string Tmp_StageName = "HaveSkin_Stage" + i.ToString();
            HaveSkin_Stage[i] = false;

            if (PlayerPrefs.HasKey(Tmp_StageName)) HaveSkin_Stage[i] = true;
        }

        Number_Star = PlayerPrefs.GetInt("Number_Star", 0);
        Number_Star_Display = Number_Star;

        TotalTime_Day = PlayerPrefs.GetInt("TotalTime_Day", 0);
        TotalTime_Hour = PlayerPrefs.GetInt("TotalTime_Hour", 0);
        TotalTime_Min = PlayerPrefs.GetInt("TotalTime_Min", 0);
        TotalTime_Sec = PlayerPrefs.GetFloat("TotalTime_Sec", 0f);

        StageTimeBonus1 = PlayerPrefs.GetInt("StageTimeBonus1", 0);
        StageTimeBonus2 = PlayerPrefs.GetInt("StageTimeBonus2", 0);
        StageTimeBonus3 = PlayerPrefs.GetInt("StageTimeBonus3", 0);
        StageTimeBonus4 = PlayerPrefs.GetInt("StageTimeBonus4", 0);
        StageTimeBonus5 = PlayerPrefs.GetInt("StageTimeBonus5", 0);
    }
    
    public void _SetLanguage(SystemLanguage language)
    {
        // The images are gathered once, and only while the main scene's data object exists.
        // FindObjectsOfTypeAll also returns inactive objects. Images created after the list is
        // filled are not picked up.
        if (listImage_Language.Count == 0 && _MainScene_1_Data._Instance != null)
        {
            _Image[] Array_Image = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];            
            for (int i = 0; i < Array_Image.Length; i++)
            {
                if (Array_Image[i].Type == _Image.Type_Skin.Language)
                {
                    listImage_Language.Add(Array_Image[i]);
                }
            }
        }

        UserLanguage = language;

        // Slot passed to _Image._SetImage: Korean 0, English 1, Simplified Chinese 2, Traditional
        // Chinese 3, Japanese 4.
        int Index = 0;
        if (language == SystemLanguage.Korean)
        {
            Index = 0;
        }
        else if (language == SystemLanguage.English)
        {
            Index = 1;
        }
        else if (language == SystemLanguage.ChineseSimplified)
        {
            Index = 2;
        }
        else if (language == SystemLanguage.ChineseTraditional)
        {
            Index = 3;
        }
        else if (language == SystemLanguage.Japanese)
        {
            Index = 4;
        }

        for(int i=0; i<listImage_Language.Count; i++)
        {
            listImage_Language[i]._SetImage(Index);
        }
    }

    public bool _SetSkinIndex_Player(int index)
    {
        _Manager_1_Skin Manager_Skin = _Manager_1_Skin._Instance;

        // Example with 5 skins: 5 and -2 return false. -1 is stored with no ownership check.
        // Indexes 0 to 4 need the skin's key to exist.
        if (index > Manager_Skin.Skin_Player.Length - 1) return false;

        if (index >= 0 && !PlayerPrefs.HasKey(Manager_Skin.Skin_Player[index].Name)) return false;

        if (index < -1) return false;

        SkinIndex_Player = index;
        PlayerPrefs.SetInt("SkinIndex_Player", index);

        return true;
    }

    public bool _SetSkinIndex_Stage(int index)
    {
        // The stage must be opened already, either by _OpenSkin_Stage or as the default stage 0.
        if (index > HaveSkin_Stage.Length - 1) return false;

        if (!HaveSkin_Stage[index]) return false;

        SkinIndex_Stage = index;
        PlayerPrefs.SetInt("SkinIndex_Stage", index);

        return true;
    }

    public bool _OpenSkin_Player(int index)
    {
        _Manager_1_Skin Manager_Skin = _Manager_1_Skin._Instance;

        if (index > Manager_Skin.Skin_Player.Length - 1) return false;

        // The analytics event is sent only the first time a skin is opened, while its key is still
        // missing.
        if (!PlayerPrefs.HasKey(Manager_Skin.Skin_Player[index].Name))
        {
            if (index != 1 || index != 2)
            {
                string Category = "open";
                string Label = "yes ";

                if(index == 0)
                {
                    Category += "Photo2";
                    Label += "photo2";
                }
                else
                {
                    // The category and label drop the first seven characters of the skin name. The
                    // label is lowercased, and one name gets its capital W back.
                    Category += _Manager_1_Skin._Instance.Skin_Player[index].Name.Substring(7);
                    Label += _Manager_1_Skin._Instance.Skin_Player[index].Name.Substring(7).ToLower();
                    if(Label == "yes tigerw") Label = "yes tigerW";
                }

                _Manager_8_GoogleAnalytics._Instance._LogEvent(Action: "Character", Category: Category, Label: Label);
            }
        }

        // Creating this key is what lets _SetSkinIndex_Player accept the skin.
        PlayerPrefs.SetInt(Manager_Skin.Skin_Player[index].Name, 0);

        if (_MainScene_1_Data._Instance != null)
        {
            _MainScene_1_Data._Instance.Update_eMark(false);
        }

        return true;
    }

    public bool _OpenSkin_Stage(int index)
    {
        if (index > HaveSkin_Stage.Length - 1) return false;

        // Start checks only that the key exists, so writing it makes ownership survive a restart.
        HaveSkin_Stage[index] = true;
        string StageName = "HaveSkin_Stage" + index.ToString();
        PlayerPrefs.SetString(StageName, StageName);

        // An event is sent for stages 1 to 5 on each call, even for a stage that was already open;
        // other indexes send none.
        switch (index)
        {
            case 1:
                _Manager_8_GoogleAnalytics._Instance._LogEvent(Action: "Background", Category: "Theme open", Label: "yes star sea");
                break;

            case 2:
                _Manager_8_GoogleAnalytics._Instance._LogEvent(Action: "Background", Category: "Theme open", Label: "yes star temple");
                break;

            case 3:
                _Manager_8_GoogleAnalytics._Instance._LogEvent(Action: "Background", Category: "Theme open", Label: "yes star polar");
                break;

            case 4:
                _Manager_8_GoogleAnalytics._Instance._LogEvent(Action: "Background", Category: "Theme open", Label: "yes star goldMt");
                break;

            case 5:
                _Manager_8_GoogleAnalytics._Instance._LogEvent(Action: "Background", Category: "Theme open", Label: "yes star space");
                break;
        }

        if (_MainScene_1_Data._Instance != null)
        {
            _MainScene_1_Data._Instance.Update_eMark(false);
        }

        return true;
    }

    /// <summary>
    /// Flips the setting, stores 1 for on or 0 for off, and returns the new state.
    /// </summary>
    public bool _Turn_Effect()
    {
        if (Enable_Effect == false)
        {
            Enable_Effect = true;
            PlayerPrefs.SetInt("Enable_Effect", 1);
        }
        else
        {
            Enable_Effect = false;
            PlayerPrefs.SetInt("Enable_Effect", 0);
        }

        return Enable_Effect;
    }

    public bool _Turn_BGM()
    {
        if (Enable_BGM == false)
        {
            Enable_BGM = true;
            PlayerPrefs.SetInt("Enable_BGM", 1);
        }
        else
        {
            Enable_BGM = false;
            PlayerPrefs.SetInt("Enable_BGM", 0);
        }

        return Enable_BGM;
    }

    public bool _SetScore(float score)
    {
        // The last score is kept on every call. The high score changes only when the new score is
        // strictly higher, so a tie returns false.
        Score_Last = score;

        if (score <= Score_High) return false;

        Score_High = score;
        PlayerPrefs.SetFloat("Score_High", score);
        return true;           
    }

    public void _AddStar(int star)
    {
        Number_Star += star;
        PlayerPrefs.SetInt("Number_Star", Number_Star);

        // A lifetime total is kept only in PlayerPrefs, and _CostStar never lowers it.
        int Number_Star_Total = PlayerPrefs.GetInt("Number_Star_Total", 0);

        PlayerPrefs.SetInt("Number_Star_Total", Number_Star_Total + star);
    }

    public bool _CostStar(int star)
    {
        // If the balance is too small, the method returns false and changes nothing. Spending
        // exactly the balance leaves 0.
        if(star > Number_Star)
        {
            return false;
        }

        Number_Star -= star;

        PlayerPrefs.SetInt("Number_Star", Number_Star);

        return true;
    }

    public void _RecordTime(float sec)
    {
        // Example: 50 s plus 75 s gives 125 s, so 2 minutes carry over and 5 s remain. If
        // TotalTime_Min was 59, it becomes 61, which carries as 1 hour and 1 minute.
        TotalTime_Sec += sec;

        if (TotalTime_Sec >= 60f)
        {
            int Tmp_Min = (int)TotalTime_Sec / 60;
            TotalTime_Sec -= Tmp_Min * 60f;
            TotalTime_Min += Tmp_Min;

            if (TotalTime_Min >= 60)
            {
                TotalTime_Hour += TotalTime_Min / 60;
                TotalTime_Min = TotalTime_Min % 60;

                if (TotalTime_Hour >= 24)
                {
                    TotalTime_Day += TotalTime_Hour / 24;
                    TotalTime_Hour = TotalTime_Hour % 24;

                    // Each larger unit is saved only when a carry changed it; seconds are saved on
                    // every call.
                    PlayerPrefs.SetInt("TotalTime_Day", TotalTime_Day);
                }

                PlayerPrefs.SetInt("TotalTime_Hour", TotalTime_Hour);
            }

            PlayerPrefs.SetInt("TotalTime_Min", TotalTime_Min);
        }

        PlayerPrefs.SetFloat("TotalTime_Sec", TotalTime_Sec);
    }

    public int _GetTotalTime_inSec()
    {
        int Tmp_Sec = 0;

        Tmp_Sec += (int)TotalTime_Sec;
        Tmp_Sec += TotalTime_Min * 60;
        Tmp_Sec += TotalTime_Hour * 60 * 60;
        Tmp_Sec += TotalTime_Day * 60 * 60 * 24;

        return Tmp_Sec;
    }

    public void _AddNumber_Number_BonusTime_toOpenStage()
    {
        // The counter raised matches the number of open stages. Stage 0 is always owned, so the
        // count starts at 1, and counts above 5 change nothing.
        switch(_GetNumber_Opened_Stage())
        {
            case 1:
                StageTimeBonus1++;
                PlayerPrefs.SetInt("StageTimeBonus1", StageTimeBonus1);
                break;
            case 2:
                StageTimeBonus2++;
                PlayerPrefs.SetInt("StageTimeBonus2", StageTimeBonus2);
                break;
            case 3:
                StageTimeBonus3++;
                PlayerPrefs.SetInt("StageTimeBonus3", StageTimeBonus3);
                break;
            case 4:
                StageTimeBonus4++;
                PlayerPrefs.SetInt("StageTimeBonus4", StageTimeBonus4);
                break;
            case 5:
                StageTimeBonus5++;
                PlayerPrefs.SetInt("StageTimeBonus5", StageTimeBonus5);
                break;
        }
    }

    public int _GetNumber_Opened_Stage()
    {
        int Result = 0;

        for(int i=0; i<HaveSkin_Stage.Length; i++)
        {
            if(HaveSkin_Stage[i])
            {
                Result++;
            }
        }

        return Result;
    }

    //Update
    void Update()
    {
        update_DisplayNumber();
    }

    void update_DisplayNumber()
    {
        // Once the display has caught up with or passed the real count, it is clamped and the
        // fraction is cleared.
        if (Number_Star_Display >= Number_Star)
        {
            Number_Star_Display = Number_Star;
            timer_Display = 0f;
            return;
        }

        // Steps per second are about 10 plus the gap. Example: a gap of 50 adds 6 per second,
        // about 60 steps per second, or one per frame at 60 FPS.
        timer_Display += ((1f + (this.Number_Star - Number_Star_Display) / 10f) * Time.unscaledDeltaTime * _Check_IsPaused());

        if (timer_Display >= 0.1f)
        {
            int Tmp_Number = (int)(timer_Display * 10f);

            if (Tmp_Number != 0)
            {
                timer_Display -= 0.1f * Tmp_Number;
                Number_Star_Display += Tmp_Number;
            }
            // Float error after the bulk subtraction can leave 0.1 or more, so this loop adds the
            // remaining steps one at a time.
            while (timer_Display >= 0.1f)
            {
                timer_Display -= 0.1f;
                Number_Star_Display += 1;
            }
        }
    }

    public float _Check_IsPaused()
    {
        // A frame longer than 0.1 s, such as a hitch or resume, adds nothing, so the counter does
        // not jump.
        if (Time.unscaledDeltaTime > 0.1f) return 0;

        // PauseValue is read before it is reset. After a resume the first call returns 0 and
        // restores 1, and later calls return 1.
        float Result = PauseValue;

        if (!isPause)
        {
            PauseValue = 1f;
        }

        return Result;
    }

    void OnApplicationPause(bool Pause)
    {
        // Pause events are ignored in the editor.
        if (Application.isEditor) return;

        isPause = Pause;
        if (isPause) PauseValue = 0f;
    }
}
