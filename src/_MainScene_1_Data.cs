/*
 * Runs the main-menu screen. Each frame it refreshes the star count, hides the remove-ads button
 * once a restore is recorded in PlayerPrefs, and updates the reward-video cooldown display. When
 * no submenu is open, it handles button touches in a fixed priority order. Update_eMark decides
 * whether the exclamation mark on the skin button shows; on the home pass it also announces a
 * newly openable skin through a popup and a coroutine that then opens the skin menu. The
 * reward-video flow runs in a coroutine kept in a field, so only one runs at a time; it stops time
 * and touches while the ad plays and then starts a cooldown on the event manager.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _MainScene_1_Data : _Singleton<_MainScene_1_Data>
{
    public _Timer Timer_RewardVideo;
    public _Timer Timer_RewardVideo_Stage;

    _Main_Manager_1_Event mEvent;
    _Main_Manager_4_Object mObject;

    public _Button Button_Option;
    public _Button Button_Skin;
    public _Button Button_Custom;
    public _Button Button_Play;
    public _Button Button_RemoveAds;
    public _Button Button_RewardVideo;

    public _Value Value_HoldStar;

    public Image ExclamationMark;

    /// <summary>
    /// Logs in to Google Play during Awake, ahead of this object's Start.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _Singleton<_Manager_3_GooglePlay>._Instance._1_LogIn();
    }

    void Start()
    {
        Timer_RewardVideo.gameObject.SetActive(false);
        Timer_RewardVideo_Stage.gameObject.SetActive(false);

        mEvent = _Singleton<_Main_Manager_1_Event>._Instance;
        mObject = _Singleton<_Main_Manager_4_Object>._Instance;

        // The home pass may open the challenge-skin popup for a skin that has not been announced
        // yet.
        Update_eMark(true);
    }

    /// <summary>
    /// True if any of the option, skin or custom submenus is active; Update then ignores every main
    /// button so touches go to that submenu.
    /// </summary>
    public bool isOpened_Menu()
    {
        bool Check = false;

        if (mObject._MainScene_Menu_Option.activeSelf == true)
        {
            Check = true;
        }

        if (mObject._MainScene_Menu_Skin.activeSelf == true)
        {
            Check = true;
        }

        if (mObject._MainScene_Menu_Custom.activeSelf == true)
        {
            Check = true;
        }

        return Check;
    }

    private void OnEnable()
    {
        _Singleton<_Manager_2_Sound>._Instance.RunBGM_Game();

        Value_HoldStar.transform.parent.gameObject.SetActive(true);
    }

    void Update()
    {
        Value_HoldStar._SetValue(_Singleton<_Data>._Instance.Number_Star_Display);

        if (Button_RemoveAds.gameObject.activeSelf && PlayerPrefs.HasKey("Restored"))
        {
            Button_RemoveAds.gameObject.SetActive(false);
        }

        // Runs before the open-menu check, so the cooldown display keeps updating while a submenu
        // is open.
        Update_BonusStar();

        if (isOpened_Menu())
        {
            return;
        }

        // Each branch returns, so at most one of custom, option, play or remove-ads acts per
        // frame, and the reward-video button is checked only when none of them was touched.
        if (Button_Custom._CheckTouch())
        {
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Photo", "photo tap");
            mObject._MainScene_Menu_Custom.SetActive(true);
            return;
        }
        else if (Button_Option._CheckTouch())
        {
            mObject._MainScene_Menu_Option.SetActive(true);
            return;
        }
        else if (Button_Play._CheckTouch())
        {
            _Singleton<_Main_Manager_1_Event>._Instance.GameStart(false);
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Start", "taptostart");
            return;
        }
        else if (Button_RemoveAds._CheckTouch())
        {
            if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection_withPopup())
            {
                return;
            }

            PlayerPrefs.SetInt("RestoreButton", 0);
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "No Ads", "no ads tap");

            _Main_Manager_3_Popup Popup = _Singleton<_Main_Manager_3_Popup>._Instance;

            // A false result from the purchase call opens the remove-ads failure popup.
            if (!_Singleton<_Manager_4_IAP>._Instance.Purchase_RemoveAds())
            {
                Popup._OpenPopup_6_1_Fail_RemoveAds();
            }

            return;
        }
        else
        {
            Check_RewardVideo();
        }

        // Reached only when the reward-video branch ran, meaning none of the four buttons above
        // returned.
        if (Button_Skin._CheckTouch())
        {
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Menu Character", "character tap");
            mObject._MainScene_Menu_Skin.SetActive(true);
            return;
        }

        // While the skin button is held the mark is hidden; after release, a hidden mark is
        // recomputed with the non-home pass.
        if (Button_Skin.isPress)
        {
            ExclamationMark.enabled = false;
        }
        else
        {
            if (ExclamationMark.enabled == false)
            {
                Update_eMark(false);
            }
        }
    }

    /// <summary>
    /// Does nothing while a fade timer is running. Otherwise it lights the mark if any skin or the
    /// stage can be opened.
    /// </summary>
    public void Update_eMark(bool isHome)
    {
        if (_Singleton<_Main_Manager_1_Event>._Instance.timer_Fade > 0)
        {
            return;
        }

        int Total = _Singleton<_Manager_1_Skin>._Instance.Skin_Player.Length;

        bool Check_Enable = false;
        bool Check_StartCor = false;

        // Counts down, so on the home pass the highest qualifying index is announced. Example:
        // skins 0 and 7 are openable, the challenge start is 5, and neither is marked Old. Skin 7
        // gets the popup and is opened. Then both 7 and 0 receive their Old keys.
        for (int i = Total - 1; i >= 0; i--)
        {
            if (_Singleton<_Manager_1_Skin>._Instance._Check_Enable_Open_Skin(i))
            {
                Check_Enable = true;

                // Outside the home pass, one openable skin is enough to light the mark, so the
                // loop stops early.
                if (isHome == false)
                {
                    break;
                }

                if (isHome)
                {
                    if (i >= _Singleton<_Manager_1_Skin>._Instance._Skin_StartIndex_Challenge || i == 0)
                    {
                        // Check_StartCor limits the popup, the unlock and the coroutine to the
                        // first qualifying skin in a call.
                        if (Check_StartCor == false)
                        {
                            if (!PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[i].Name + "Old"))
                            {
                                Check_StartCor = true;
                                _Singleton<_Main_Manager_3_Popup>._Instance._OpenPopup_7_ChallengeSkin_Open(i, false);
                                _Singleton<_Data>._Instance._OpenSkin_Player(i);

                                // Stopping by name first keeps a single Coroutine_NewSkin_Open
                                // running if an earlier one is still waiting.
                                StopCoroutine("Coroutine_NewSkin_Open");
                                StartCoroutine("Coroutine_NewSkin_Open", i);
                            }
                        }
                        // Set even when no popup was shown, so each qualifying skin passes the
                        // announcement check at most once while its key exists.
                        PlayerPrefs.SetInt(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[i].Name + "Old", 0);
                    }
                }
            }
        }

        if (_Singleton<_Manager_1_Skin>._Instance._Check_Enable_Open_Stage())
        {
            Check_Enable = true;
        }

        ExclamationMark.enabled = Check_Enable;
    }

    /// <summary>
    /// Polls the yes/no popup each frame until the result is no longer _0, then closes it and waits
    /// for the popup reference to clear. Either answer leads to the skin menu. One frame passes
    /// after activation before the player slot is set, and -1 skips that step.
    /// </summary>
    IEnumerator Coroutine_NewSkin_Open(int index_PlayerSkin)
    {
        _Main_Manager_3_Popup Popup = _Singleton<_Main_Manager_3_Popup>._Instance;

        _Enum_Popup_Result Choice = _Enum_Popup_Result._0;

        while (Choice == _Enum_Popup_Result._0)
        {
            Choice = Popup._2_GetResult_YesNo();
            yield return null;
        }

        Popup._3_ClosePopup();

        while (Popup.Popup != null)
        {
            yield return null;
        }

        mObject._MainScene_Menu_Skin.SetActive(true);

        yield return null;

        if (index_PlayerSkin != -1)
        {
            mObject._MainScene_Menu_Skin.GetComponent<_MainScene_Skin_0>().Slot_Player.SetIndex_Selected(index_PlayerSkin);
        }
    }

    /// <summary>
    /// While timer_Open_RewardVideo is above zero, the button is disabled and greyed, and both
    /// timers show the remaining time. At zero or below, the button is enabled in white and both
    /// timers are hidden.
    /// </summary>
    void Update_BonusStar()
    {
        if (mEvent.timer_Open_RewardVideo > 0)
        {
            Button_RewardVideo.enabled = false;
            Button_RewardVideo.Icon.color = new Color32(45, 57, 57, 255);

            Timer_RewardVideo.gameObject.SetActive(true);
            Timer_RewardVideo._SetTimer(mEvent.timer_Open_RewardVideo);

            Timer_RewardVideo_Stage.gameObject.SetActive(true);
            Timer_RewardVideo_Stage._SetTimer(mEvent.timer_Open_RewardVideo);
        }
        else
        {
            Button_RewardVideo.enabled = true;
            Button_RewardVideo.Icon.color = Color.white;

            Timer_RewardVideo.gameObject.SetActive(false);
            Timer_RewardVideo_Stage.gameObject.SetActive(false);
        }
    }

    void Check_RewardVideo()
    {
        if (!Button_RewardVideo._CheckTouch())
        {
            return;
        }

        // A second tap while the flow is running is ignored.
        if (Coroutine != null)
        {
            return;
        }
        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Free star video", "video free tap");

        Coroutine = Coroutine_RewardVideo();
        StartCoroutine(Coroutine);
    }

    /// <summary>
    /// Holds the running reward-video flow; every ending of Coroutine_RewardVideo sets it back to
    /// null so a new run can start.
    /// </summary>
    IEnumerator Coroutine;

    IEnumerator Coroutine_RewardVideo()
    {
        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "video star", "tap");

        _Data data = _Singleton<_Data>._Instance;

        _Main_Manager_3_Popup Popup = _Singleton<_Main_Manager_3_Popup>._Instance;
        Popup._OpenPopup_2_BonusStar_1_MainScene();
        _Manager_6_RewardVideo Reward = _Singleton<_Manager_6_RewardVideo>._Instance;

        _Enum_Popup_Result Choice = _Enum_Popup_Result._0;

        // On agree the video is shown; if showing fails, the result is reset to _0, so the loop
        // keeps polling the popup for another choice.
        while (Choice == _Enum_Popup_Result._0)
        {
            Choice = Popup._2_GetResult_YesNo();
            yield return null;

            if (Choice == _Enum_Popup_Result._2_Agree)
            {
                _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Free star video", "video free view");

                if (!Reward._1_ShowRewardVideo())
                {
                    Choice = _Enum_Popup_Result._0;
                }
            }
        }

        Popup._3_ClosePopup();

        while (Popup.Popup != null)
        {
            yield return null;
        }

        // Only _1_Exit ends the flow here; any other result goes on to the ad wait.
        if (Choice == _Enum_Popup_Result._1_Exit)
        {
            Coroutine = null;
            yield break;
        }

        // Touches and time are stopped and PauseSound is called while the ad plays. Once a result
        // arrives, touches are re-enabled, time returns to 1, and PauseSound is called again.
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();
        Time.timeScale = 0f;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;

        // Yields before each poll, so the first read comes a frame after the pause; a null yield
        // still resumes every frame at time scale 0.
        while (RewardResult == _Enum_RewardVideo.No)
        {
            yield return null;
            RewardResult = Reward._2_RewardResult();
        }

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        Time.timeScale = 1f;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        if (RewardResult == _Enum_RewardVideo.Fail)
        {
            Coroutine = null;
            yield break;
        }

        // Only Success grants the popup's reward stars, and the count is zeroed so it cannot be
        // added twice; any result other than Fail still reaches the cooldown below.
        if (RewardResult == _Enum_RewardVideo.Success)
        {
            data._AddStar(Popup._Number_RewardStar);
            Popup._Number_RewardStar = 0;
        }

        Button_RewardVideo.enabled = false;
        Button_RewardVideo.Icon.color = new Color32(45, 57, 57, 255);

        // Update_BonusStar reads this each frame and keeps the button greyed and the timers shown
        // while it stays above zero.
        mEvent.timer_Open_RewardVideo = 90; // 1분 30초
        Timer_RewardVideo.gameObject.SetActive(true);

        Coroutine = null;
    }
}
