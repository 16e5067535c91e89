/*
 * Switches play between the menu scene object and the game scene object. GameStart freezes game
 * time, turns on the touch blocker, reparents the blockers and the joystick, then HideButton
 * slides the menu buttons out and fades the titles before activating the game scene, restoring the
 * menu layout and unfreezing. ReturnToMain and Restart show the black BlockScreen and set
 * timer_Fade, which Update fades back to clear through Event_FadeOut. Update also counts down two
 * public reward-video timers.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_1_Event : _Singleton<_Main_Manager_1_Event>
{
    public Image BlockScreen;
    public Image BlockTouch;
    private _MainScene_1_Data MainScene;
    private _Game_Data GameScene;
    private GameObject canvas;
    private _Data data;

    /// <summary>
    /// These cooldowns only count down here; Update stops them at zero and never lets them go
    /// negative.
    /// </summary>
    public float timer_Open_RewardVideo = 0f;
    public float timer_Open_RewradVideo_Stage = 0f;
    public float timer_Fade = 0f;
    /// <summary>
    /// Fade length in seconds; alpha is timer_Fade / Time_Fade, so 0.75 s left gives alpha 0.5.
    /// </summary>
    private float Time_Fade = 1.5f;

    private GameObject JoystickPad;
    public GameObject Hierarchy_Tutorial;

    [SerializeField]
    private Image Title_Main;
    [SerializeField]
    private Image Title_Sub_Stage;
    [SerializeField]
    private Image Title_Sub_Language;

    void Start()
    {
        MainScene = _Singleton<_MainScene_1_Data>._Instance;
        GameScene = _Singleton<_Game_Data>._Instance;
        MainScene.gameObject.SetActive(true);
        GameScene.gameObject.SetActive(false);
        BlockScreen.enabled = false;
        canvas = GameObject.Find("Canvas");
    }
    void Update()
    {
        // Unscaled time keeps the cooldowns running while Time.timeScale is 0.
        if (timer_Open_RewardVideo > 0)
        {
            timer_Open_RewardVideo -= Time.unscaledDeltaTime;
            if (timer_Open_RewardVideo <= 0) timer_Open_RewardVideo = 0f;
        }
        if (timer_Open_RewradVideo_Stage > 0)
        {
            timer_Open_RewradVideo_Stage -= Time.unscaledDeltaTime;
            if (timer_Open_RewradVideo_Stage <= 0) timer_Open_RewradVideo_Stage = 0f;
        }


        Event_FadeOut();
    }
    private void Event_FadeOut()
    {
        if (this.timer_Fade <= 0) return;

        this.BlockScreen.color = new Color(0f, 0f, 0f, this.timer_Fade / this.Time_Fade);
        // The step is multiplied by the factor _Check_IsPaused returns, in unscaled time so the
        // fade runs even with timeScale 0.
        this.timer_Fade -= Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
        if (this.timer_Fade <= 0)
        {
            this.timer_Fade = 0;
            Time.timeScale = 1f;
            // Resetting to opaque black before hiding means the next time BlockScreen is enabled
            // it starts fully black.
            this.BlockScreen.color = new Color(0f, 0f, 0f, 1f);
            this.BlockScreen.enabled = false;
            this._SetJoysticPadOrder_2();
            if (_MainScene_1_Data._Instance.gameObject.activeSelf) _MainScene_1_Data._Instance.Update_eMark(true);
            // The tutorial opens only while fewer than two have been counted and the game scene is
            // active; time is frozen until the tutorial closes.
            if (PlayerPrefs.GetInt("Number_Tutorial", 0) < 2)
            {
                if (GameScene.gameObject.activeSelf)
                {
                    Hierarchy_Tutorial.SetActive(true);
                    Time.timeScale = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Toggles the blockers between the Canvas and the game scene object based on their current
    /// parent, so GameStart and ReturnToMain must stay paired or the blockers land under the wrong
    /// parent.
    /// </summary>
    private void SetBlocksParent()
    {
        Transform canvasTRF = this.canvas.transform;
        if (this.BlockScreen.transform.parent == canvasTRF)
        {
            this.BlockScreen.transform.SetParent(this.GameScene.transform);
            this.BlockTouch.transform.SetParent(this.GameScene.transform);
        }
        else
        {
            this.BlockScreen.transform.SetParent(canvasTRF);
            this.BlockTouch.transform.SetParent(canvasTRF);
        }
    }
    /// <summary>
    /// The joystick is fetched from _Main_Manager_4_Object once and cached; last sibling draws it
    /// above the other children.
    /// </summary>
    public void _SetJoysticPadOrder_Last()
    {
        if (JoystickPad == null)
        {
            JoystickPad = _Main_Manager_4_Object._Instance._Game_Joystick;
        }
        JoystickPad.transform.SetAsLastSibling();
    }
    /// <summary>
    /// Puts the joystick back at index 2 among its parent's children once a fade or transition
    /// ends.
    /// </summary>
    public void _SetJoysticPadOrder_2()
    {
        if (JoystickPad == null)
        {
            JoystickPad = _Main_Manager_4_Object._Instance._Game_Joystick;
        }
        JoystickPad.transform.SetSiblingIndex(2);
    }
    public void GameStart(bool isBonusStage)
    {
        _Manager_5_Ads._Instance._Check_RemoveAds_Banner(true);
        // Takes 0.5 alpha off here; HideButton adds it back, so the two must stay balanced.
        this.BlockTouch.color -= new Color(0f, 0f, 0f, 0.5f);
        this.BlockTouch.enabled = true;
        // Game time is frozen; the slide animation uses unscaled time so it still plays.
        Time.timeScale = 0f;
        this.SetBlocksParent();
        this._SetJoysticPadOrder_Last();
        this.JoystickPad.transform.SetParent(this.canvas.transform);

        // Stopping by name before starting means a repeated call restarts the slide instead of
        // running two at once.
        this.StopCoroutine("HideButton");
        this.StartCoroutine("HideButton");

        _Slider_Sensitivity._InitSetting();

        _Manager_8_GoogleAnalytics._Instance._LogEvent_Character_Play(isBonusStage);
        MainScene.Value_HoldStar.transform.parent.gameObject.SetActive(false);
    }
    IEnumerator HideButton()
    {
        // Relies on child order: 0 option, 1 skin, 2 custom, 3 start, 4 ranking, 5 remove ads, 6
        // reward video.
        Transform Buttons = _MainScene_1_Data._Instance.Button_Option.transform.parent;
        Transform Option = Buttons.GetChild(0);
        Transform Skin = Buttons.GetChild(1);
        Transform Custom = Buttons.GetChild(2);
        Transform Ranking = Buttons.GetChild(4);
        Transform RemoveAds = Buttons.GetChild(5);
        Transform RewardVideo = Buttons.GetChild(6);
        yield return null;

        // Positions are saved so the buttons can be put back after sliding off, ready for the next
        // return to the menu.
        Vector3 Ori_Option = Option.localPosition;
        Vector3 Ori_Ranking = Ranking.localPosition;
        Vector3 Ori_RemoveAds = RemoveAds.localPosition;
        Vector3 Ori_Skin = Skin.localPosition;
        Vector3 Ori_Custom = Custom.localPosition;
        Vector3 Ori_RewardVideo = RewardVideo.localPosition;

        Image Image_Start = Buttons.GetChild(3).GetChild(0).GetComponent<Image>();

        yield return null;
        float timer = 0.5f;
        // 450 units over 0.5 s, scaled by 1080/Screen.width; at width 720 that is 1350 units per
        // second, 675 units in total.
        float Speed = 450f / timer * (1080f / Screen.width);
        while (timer > 0)
        {
            float dTime = Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
            Vector3 movement = Vector3.right * Speed * dTime;
            Option.localPosition -= movement;
            Ranking.localPosition -= movement;
            RemoveAds.localPosition -= movement;
            Skin.localPosition += movement;
            Custom.localPosition += movement;
            RewardVideo.localPosition += movement;
            // Alpha drops by dt/0.5 per frame, reaching zero at about the same time as the timer.
            Image_Start.color -= new Color(0f, 0f, 0f, dTime / 0.5f);

            Title_Main.color -= new Color(0f, 0f, 0f, dTime / 0.5f);
            Title_Sub_Stage.color -= new Color(0f, 0f, 0f, dTime / 0.5f);
            Title_Sub_Language.color -= new Color(0f, 0f, 0f, dTime / 0.5f);

            timer -= dTime;
            yield return null;
        }

        // The game scene is activated and initialised before touches and time are released.
        MainScene.gameObject.SetActive(false);
        _Manager_2_Sound._Instance.RunBGM_Game();
        GameScene.gameObject.SetActive(true);
        this.GameScene.InitSetting();
        this.BlockTouch.color += new Color(0f, 0f, 0f, 0.5f);
        this.BlockTouch.enabled = false;
        Time.timeScale = 1f;
        this.JoystickPad.transform.SetParent(this.GameScene.transform);
        this._SetJoysticPadOrder_2();

        Option.localPosition = Ori_Option;
        Ranking.localPosition = Ori_Ranking;
        RemoveAds.localPosition = Ori_RemoveAds;
        Skin.localPosition = Ori_Skin;
        Custom.localPosition = Ori_Custom;
        RewardVideo.localPosition = Ori_RewardVideo;
        Image_Start.color = Color.white;

        Title_Main.color = Color.white;
        Title_Sub_Stage.color = Color.white;
        Title_Sub_Language.color = Color.white;

        // Same tutorial rule as after a fade: fewer than two counted opens it and freezes time.
        if (PlayerPrefs.GetInt("Number_Tutorial", 0) < 2)
        {
            Hierarchy_Tutorial.SetActive(true);
            Time.timeScale = 0f;
        }
    }
    /// <summary>
    /// The game scene is reinitialised before it is deactivated, and SetBlocksParent moves the
    /// blockers back under the Canvas.
    /// </summary>
    public void ReturnToMain()
    {
        this.BlockScreen.enabled = true;
        this.timer_Fade = this.Time_Fade;
        MainScene.gameObject.SetActive(true);
        this.GameScene.InitSetting();
        this.GameScene.gameObject.SetActive(false);
        Time.timeScale = 1f;
        this.SetBlocksParent();
    }
    /// <summary>
    /// The game scene stays active; the joystick goes to last sibling during the fade and
    /// Event_FadeOut returns it to index 2.
    /// </summary>
    public void Restart()
    {
        this.GameScene.InitSetting();
        this.BlockScreen.enabled = true;
        this.timer_Fade = this.Time_Fade;
        this._SetJoysticPadOrder_Last();

        _Manager_8_GoogleAnalytics._Instance._LogEvent_Character_Play(false);
    }

    /// <summary>
    /// These two only switch the touch blocker image on and off.
    /// </summary>
    public void _Event_Touch_Disable()
    {
        this.BlockTouch.enabled = true;
    }
    public void _Event_Touch_Enable()
    {
        this.BlockTouch.enabled = false;
    }
}
