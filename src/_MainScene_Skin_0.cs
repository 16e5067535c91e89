/*
 * Runs the skin menu where the player picks a character skin and a stage theme from two carousels,
 * and the menu opens and closes with a scale animation. Each frame Update refreshes the star count
 * and the exclamation marks, routes carousel taps and arrow buttons, and watches the back button.
 * Tapping an unowned skin or stage starts a coroutine that shows popups and then buys with stars,
 * opens a challenge skin, or plays a reward video. The checkCor flag is shared by every open and
 * close animation, and it blocks the back button, stage taps and several popup buttons while one
 * runs. Deactivating the object commits the chosen skins in OnDisable, which may also start a game
 * after a theme video.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Skin_0 : MonoBehaviour
{
    public _Value Star_Hold;

    public _MainScene_Skin_1_SelectSkin Slot_Player;
    public _Button Button_Slot_Player_Next;
    public _Button Button_Slot_Player_Prev;

    public _MainScene_Skin_1_SelectSkin Slot_Stage;
    public _Button Button_Slot_Stage_Next;
    public _Button Button_Slot_Stage_Prev;

    public _Button Button_GoBack;

    /// <summary>
    /// Scale of Base when closed and when fully open; both menu animations start and end exactly on
    /// these values.
    /// </summary>
    private float Scale_0 = 0.01f;
    private float Scale_1 = 0.9f;

    /// <summary>
    /// True while a menu or popup scale animation runs; MenuExit, stage taps and several popup
    /// buttons do nothing while it is set.
    /// </summary>
    private bool checkCor;

    /// <summary>
    /// Set after a theme video pays out; OnDisable reads it once to apply the unowned stage and
    /// start a game, then clears it.
    /// </summary>
    private bool Check_Video_Rewarded;

    [SerializeField]
    private _Value Value_Popup_Theme_inButton;

    [SerializeField]
    private _Value Value_Popup_ThemeYesNo_inButton;

    [SerializeField]
    private _Value Value_BonusStar;

    /// <summary>
    /// Last player index the marks were computed for; -1 forces Check_NearExcMark_Player to
    /// recompute on the next frame, which is why OnEnable and the purchase paths reset it.
    /// </summary>
    private int index_selected_Player = -1;
    public Image Image_ExcMark_Player_Next;
    public Image Image_ExcMark_Player_Prev;
    private int index_selected_Stage = -1;
    public Image Image_ExcMark_Stage_Next;
    public Image Image_ExcMark_Stage_Prev;
    [SerializeField]
    private Transform Base;
    [SerializeField]
    private Image GameOver_Restart_Cover;

    public GameObject Popup_Theme;
    [SerializeField]
    private Image Image_Popup_StageSkin;

    public GameObject Popup_Theme_YesNo;

    public GameObject Popup_Theme_BonusStar;

    /// <summary>
    /// Stage index shown in the theme popup; the buy, video and OnDisable paths act on this value
    /// rather than on the carousel selection.
    /// </summary>
    private int Index_Popup_Stage = -1;

    private void OnEnable()
    {
        _MainScene_Custom_0 mainScene_Custom = _Singleton<_Main_Manager_4_Object>._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
        mainScene_Custom._Setting();

        // Resetting both caches makes the first Update recompute the exclamation marks even if the
        // selection equals the last cached one.
        index_selected_Player = -1;
        index_selected_Stage = -1;

        _Singleton<_MainScene_1_Data>._Instance.Update_eMark(false);

        Slot_Player.SetIndex_Selected(_Singleton<_Data>._Instance.SkinIndex_Player);
        Slot_Stage.SetIndex_Selected(_Singleton<_Data>._Instance.SkinIndex_Stage);
        SetValue_inButton();

        // Any leftover exit or popup animation is stopped so it cannot keep changing scales or
        // deactivate the menu after it reopens.
        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuOpen");
    }

    /// <summary>
    /// Writes the current stage price into both theme popups; the price is read without a stage
    /// index, so the same value is shown whichever stage the popup displays.
    /// </summary>
    private void SetValue_inButton()
    {
        Value_Popup_Theme_inButton._SetValue(_Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Stage());
        Value_Popup_ThemeYesNo_inButton._SetValue(_Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Stage());
    }

    /// <summary>
    /// Lights the Next or Prev arrow mark when an openable skin lies beyond the immediate
    /// neighbours, on the side reached in fewer steps around the wrapped list. Example with 10
    /// skins and selection 2: skin 8 gives D = 6 and range - D = 4, so only Prev lights, since
    /// stepping back through 1, 0 and 9 reaches 8 sooner; at an exact tie (D = 5) both marks light.
    /// </summary>
    private void Check_NearExcMark_Player()
    {
        // Runs only when the selection changed since the last check; otherwise the marks keep
        // their current state.
        if (index_selected_Player == Slot_Player.index_Selected)
        {
            return;
        }
        index_selected_Player = Slot_Player.index_Selected;

        _Manager_1_Skin managerSkin = _Singleton<_Manager_1_Skin>._Instance;
        int range = managerSkin.Skin_Player.Length;

        bool Prev = false;
        // The immediate neighbours are already visible in the carousel, so they are excluded from
        // the scan below.
        int i_Prev = index_selected_Player - 1;
        if (i_Prev < 0)
        {
            i_Prev += range;
        }
        bool Next = false;
        int i_Next = index_selected_Player + 1;
        if (i_Next >= range)
        {
            i_Next -= range;
        }

        // With no selection both flags stay false and both marks are hidden.
        if (index_selected_Player != -1)
        {
            for (int i = 0; i < range; i++)
            {
                // Both sides are already marked, so scanning further cannot change the result.
                if (Next && Prev)
                {
                    break;
                }
                if (managerSkin._Check_Enable_Open_Skin(i) == false)
                {
                    continue;
                }
                if (i == i_Prev || i == i_Next || i == index_selected_Player)
                {
                    continue;
                }

                if (i < index_selected_Player)
                {
                    int D = index_selected_Player - i;
                    if (D <= range - D)
                    {
                        Prev = true;
                    }
                    if (D >= range - D)
                    {
                        Next = true;
                    }
                }
                else if (i > index_selected_Player)
                {
                    int D = i - index_selected_Player;
                    if (D <= range - D)
                    {
                        Next = true;
                    }
                    if (D >= range - D)
                    {
                        Prev = true;
                    }
                }
            }
        }

        Image_ExcMark_Player_Next.enabled = Next;
        Image_ExcMark_Player_Prev.enabled = Prev;
    }

    /// <summary>
    /// Same side rule as the player version, but the candidates are stages not yet owned, and
    /// _Check_Enable_Open_Stage takes no index, so it admits either every unowned stage or none.
    /// </summary>
    private void Check_NearExcMark_Stage()
    {
        if (index_selected_Stage == Slot_Stage.index_Selected)
        {
            return;
        }
        index_selected_Stage = Slot_Stage.index_Selected;

        _Manager_1_Skin managerSkin = _Singleton<_Manager_1_Skin>._Instance;
        int range = managerSkin.Skin_Stage.Length;

        bool Prev = false;
        int i_Prev = index_selected_Stage - 1;
        if (i_Prev < 0)
        {
            i_Prev += range;
        }
        bool Next = false;
        int i_Next = index_selected_Stage + 1;
        if (i_Next >= range)
        {
            i_Next -= range;
        }

        if (index_selected_Stage != -1)
        {
            for (int i = 0; i < range; i++)
            {
                if (Next && Prev)
                {
                    break;
                }
                if (_Singleton<_Data>._Instance.HaveSkin_Stage[i] == true)
                {
                    continue;
                }
                if (managerSkin._Check_Enable_Open_Stage() == false)
                {
                    continue;
                }
                if (i == i_Prev || i == i_Next || i == index_selected_Stage)
                {
                    continue;
                }

                if (i < index_selected_Stage)
                {
                    int D = index_selected_Stage - i;
                    if (D <= range - D)
                    {
                        Prev = true;
                    }
                    if (D >= range - D)
                    {
                        Next = true;
                    }
                }
                else if (i > index_selected_Stage)
                {
                    int D = i - index_selected_Stage;
                    if (D <= range - D)
                    {
                        Next = true;
                    }
                    if (D >= range - D)
                    {
                        Prev = true;
                    }
                }
            }
        }

        Image_ExcMark_Stage_Next.enabled = Next;
        Image_ExcMark_Stage_Prev.enabled = Prev;
    }

    /// <summary>
    /// Grows Base from Scale_0 to Scale_1 in 0.2 s with touches disabled, at (0.9 - 0.01) / 0.2 =
    /// 4.45 scale units per second. The step is added after the yield using that frame's deltaTime,
    /// so the last frame can overshoot; the assignment after the loop snaps to Scale_1 exactly.
    /// </summary>
    private IEnumerator Coroutine_MenuOpen()
    {
        checkCor = true;
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        Base.localScale = Vector3.one * Scale_0;
        float Value = (Scale_1 - Scale_0) / timer;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;

            Base.localScale += Vector3.one * Value * Time.deltaTime;
        }
        Base.localScale = Vector3.one * Scale_1;

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        checkCor = false;
    }

    /// <summary>
    /// Ignored while any animation runs, so a back tap during the opening or a popup transition is
    /// dropped.
    /// </summary>
    public void MenuExit()
    {
        if (checkCor)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuExit");
    }

    /// <summary>
    /// Mirror of Coroutine_MenuOpen, shrinking from Scale_1 to Scale_0 at the same rate before
    /// hiding the menu.
    /// </summary>
    private IEnumerator Coroutine_MenuExit()
    {
        checkCor = true;
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        Base.localScale = Vector3.one * Scale_1;
        float Value = (Scale_1 - Scale_0) / timer;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;

            Base.localScale -= Vector3.one * Value * Time.deltaTime;
        }
        Base.localScale = Vector3.one * Scale_0;

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        // Deactivating ends this coroutine at its next yield; none follows, so checkCor is still
        // reset.
        gameObject.SetActive(false);
        checkCor = false;
    }

    /// <summary>
    /// Commits the carousel selections when the menu closes. The player skin is kept only if
    /// PlayerPrefs holds a key named after it, the same test CheckSlot_Player uses to skip popups;
    /// an unowned stage is applied only right after a rewarded theme video, which also starts a
    /// game with the restart cover shown. Otherwise the saved stage index stays as it was.
    /// </summary>
    private void OnDisable()
    {
        _Manager_1_Skin managerSkin = _Singleton<_Manager_1_Skin>._Instance;
        _Data data = _Singleton<_Data>._Instance;
        if (PlayerPrefs.HasKey(managerSkin.Skin_Player[Slot_Player.index_Selected].Name))
        {
            data._SetSkinIndex_Player(Slot_Player.index_Selected);
        }
        if (data.HaveSkin_Stage[Slot_Stage.index_Selected])
        {
            data._SetSkinIndex_Stage(Slot_Stage.index_Selected);
        }
        else if (Check_Video_Rewarded)
        {
            Check_Video_Rewarded = false;
            // Assigned directly instead of through _SetSkinIndex_Stage, which the owned path uses.
            data.SkinIndex_Stage = Index_Popup_Stage;

            _Singleton<_Main_Manager_1_Event>._Instance.GameStart(true);
            GameOver_Restart_Cover.enabled = true;
        }

        // Backgrounds are refreshed after the data above has been updated, so they pick up the
        // committed skins.
        _Main_Manager_2_Background mainManager_Background = _Singleton<_Main_Manager_2_Background>._Instance;
        mainManager_Background.SetSkin_Player();
        mainManager_Background.SetSkin_BG();

        Slot_Player.Update();
        Slot_Stage.Update();
    }
    
    private void Update()
    {
        Star_Hold._SetValue(_Singleton<_Data>._Instance.Number_Star_Display);

        Check_NearExcMark_Player();
        Check_NearExcMark_Stage();

        // Carousel taps are handled before the arrow buttons; a tap moves the selection and can
        // start a popup flow.
        CheckSlot_Player();
        if (Button_Slot_Player_Next._CheckTouch())
        {
            Slot_Player.SlotNext();
        }
        if (Button_Slot_Player_Prev._CheckTouch())
        {
            Slot_Player.SlotPrev();
        }
        CheckSlot_Stage();
        if (Button_Slot_Stage_Next._CheckTouch())
        {
            Slot_Stage.SlotNext();
        }
        if (Button_Slot_Stage_Prev._CheckTouch())
        {
            Slot_Stage.SlotPrev();
        }

        if (Button_GoBack._CheckTouch())
        {
            MenuExit();
        }
    }

    /// <summary>
    /// GetIndex_Touch returns -1 when nothing was tapped or the carousel is still sliding.
    /// </summary>
    private void CheckSlot_Player()
    {
        int index_touch = Slot_Player.GetIndex_Touch();
        if (index_touch == -1)
        {
            return;
        }

        _Manager_1_Skin managerSkin = _Singleton<_Manager_1_Skin>._Instance;
        // A PlayerPrefs key named after the skin marks it as owned; tapping it only recentres the
        // carousel.
        if (PlayerPrefs.HasKey(managerSkin.Skin_Player[index_touch].Name))
        {
            return;
        }

        // Stopping by name first leaves at most one player popup flow running.
        StopCoroutine("Coroutine_CheckSlot_Player_Popup");
        StartCoroutine("Coroutine_CheckSlot_Player_Popup", index_touch);
    }

    /// <summary>
    /// Drives the popup flow for an unowned player skin. Challenge skins (index at or above
    /// _Skin_StartIndex_Challenge) and index 0 either open for free after a yes/no popup or show
    /// the challenge popup; other skins cost stars, and when stars are short the popup offers a
    /// reward video for bonus stars instead.
    /// </summary>
    private IEnumerator Coroutine_CheckSlot_Player_Popup(int index_touch)
    {
        int startIndex = _Singleton<_Manager_1_Skin>._Instance._Skin_StartIndex_Challenge;

        if (index_touch < startIndex)
        {
            // Skins below the challenge start are logged by their name minus its first seven
            // characters.
            string Name = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[index_touch].Name.Substring(7);
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Character", "open" + Name, "tap " + Name.ToLower());
        }

        _Data data = _Singleton<_Data>._Instance;
        _Main_Manager_3_Popup Popup = _Singleton<_Main_Manager_3_Popup>._Instance;
        if (index_touch >= startIndex || index_touch == 0)
        {
            if (_Singleton<_Manager_1_Skin>._Instance._Check_Enable_Open_Skin(index_touch))
            {
                Popup._OpenPopup_7_ChallengeSkin_Open(index_touch, true);

                _Enum_Popup_Result Result = _Enum_Popup_Result._0;
                // Polls the popup once per frame until it reports something other than _0.
                while (Result == _Enum_Popup_Result._0)
                {
                    Result = Popup._2_GetResult_YesNo();
                    yield return null;
                }

                Popup._3_ClosePopup();
                // Waits for the popup to finish closing before acting on the result.
                while (Popup.Popup != null)
                {
                    yield return null;
                }

                if (Result == _Enum_Popup_Result._1_Exit)
                {
                    yield break;
                }

                _Singleton<_Data>._Instance._OpenSkin_Player(index_touch);
                // Clearing the mark cache and re-initialising the buttons makes the marks and the
                // carousel reflect the newly opened skin.
                index_selected_Player = -1;

                int Count = Slot_Player.listButton.Count;
                for (int i = 0; i < Count; i++)
                {
                    Slot_Player.listButton[i]._InitSetting();
                }
            }
            else
            {
                Popup._OpenPopup_4_ChallengeSkin(index_touch);
            }

            // Challenge skins and index 0 never reach the star price path below.
            yield break;
        }

        // isPurchase is false whenever stars are below the price, for example 30 stars against a
        // price of 50, which switches to the bonus-star offer.
        int SkinValue = _Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Player(index_touch);
        bool isPurchase = true;
        if (data.Number_Star < SkinValue)
        {
            isPurchase = false;
        }

        if (isPurchase)
        {
            Popup._OpenPopup_1_BuySkin(index_touch);
        }
        else
        {
            Popup._OpenPopup_2_BonusStar_2_Skin();

            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Free star video", "video free tap character");
        }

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

        if (Choice == _Enum_Popup_Result._1_Exit)
        {
            yield break;
        }
        if (!isPurchase && Choice == _Enum_Popup_Result._2_Agree)
        {
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Free star video", "video free view character");

            _Manager_6_RewardVideo Reward = _Singleton<_Manager_6_RewardVideo>._Instance;
            // False means no video could be shown, and the flow ends with no change.
            bool Is_Load = Reward._1_ShowRewardVideo();
            if (Is_Load == false)
            {
                yield break;
            }

            _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();
            // Game time and sound are paused during the video; yield return null still resumes
            // every frame at timeScale 0, so the polling below keeps running.
            Time.timeScale = 0;
            _Singleton<_Manager_2_Sound>._Instance.PauseSound();
            _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;

            // _2_RewardResult is read after each yield until it leaves No.
            while (RewardResult == _Enum_RewardVideo.No)
            {
                yield return null;
                RewardResult = Reward._2_RewardResult();
            }

            _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
            Time.timeScale = 1;
            _Singleton<_Manager_2_Sound>._Instance.PauseSound();

            if (RewardResult == _Enum_RewardVideo.Fail)
            {
                yield break;
            }
            // Results other than Fail and Success add nothing but still set the timer below.
            if (RewardResult == _Enum_RewardVideo.Success)
            {
                // Zeroing the reward count lets _Button_Theme_Buy draw a fresh one next time.
                _Singleton<_Data>._Instance._AddStar(Popup._Number_RewardStar);
                Popup._Number_RewardStar = 0;
            }

            _Singleton<_Main_Manager_1_Event>._Instance.timer_Open_RewardVideo = 90;
            yield break;
        }

        // Deducts the price, opens the skin and resets both mark caches, then re-initialises every
        // button in both carousels so Update recomputes marks and visuals.
        data._CostStar(SkinValue);
        data._OpenSkin_Player(index_touch);
        index_selected_Player = -1;
        index_selected_Stage = -1;

        int indexRange = Slot_Player.listButton.Count;
        for (int i = 0; i < indexRange; i++)
        {
            Slot_Player.listButton[i]._InitSetting();
        }
        indexRange = Slot_Stage.listButton.Count;
        for (int i = 0; i < indexRange; i++)
        {
            Slot_Stage.listButton[i]._InitSetting();
        }
    }

    /// <summary>
    /// GetIndex_Touch returns -1 when nothing was tapped or the carousel is still sliding.
    /// </summary>
    private void CheckSlot_Stage()
    {
        int index_touch = Slot_Stage.GetIndex_Touch();
        if (index_touch == -1)
        {
            return;
        }

        // Owned stages need no popup; the tap only recentres the carousel.
        if (_Singleton<_Data>._Instance.HaveSkin_Stage[index_touch])
        {
            return;
        }
        // Unlike player taps, stage taps are dropped while any animation runs, since the theme
        // popups use that same animation.
        if (checkCor)
        {
            return;
        }

        StopCoroutine("Coroutine_CheckSlot_Stage_Popup");
        StartCoroutine("Coroutine_CheckSlot_Stage_Popup", index_touch);
    }

    /// <summary>
    /// Records which stage the popup is for and shows its sprite before the popup grows in; the
    /// popup's buttons then act on Index_Popup_Stage.
    /// </summary>
    private IEnumerator Coroutine_CheckSlot_Stage_Popup(int index_touch)
    {
        Index_Popup_Stage = index_touch;

        Image_Popup_StageSkin.sprite = _Singleton<_Manager_1_Skin>
            ._Instance.Skin_Stage[index_touch].Prefab_Sprite_Stage;

        yield return StartCoroutine(Popup_Control(Popup_Theme.transform, true));
    }

    /// <summary>
    /// Buy button on the theme popup: with too few stars it shows the bonus-star popup, otherwise
    /// the yes/no confirmation.
    /// </summary>
    public void _Button_Theme_Buy()
    {
        if (checkCor)
        {
            return;
        }

        if (_Singleton<_Data>._Instance.Number_Star < 
            _Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Stage())
        {
            if (_Singleton<_Main_Manager_3_Popup>._Instance._Number_RewardStar == 0)
            {
                // Random.Range with ints excludes the upper bound, so the offer is 10 to 20 stars;
                // it is drawn only when none is pending, so repeated taps show the same count
                // until a video pays it out.
                _Singleton<_Main_Manager_3_Popup>._Instance._Number_RewardStar = Random.Range(10, 21);
            }
            Value_BonusStar._SetValue(_Singleton<_Main_Manager_3_Popup>._Instance._Number_RewardStar);

            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Free star video", "video free tap theme");

            StartCoroutine(Popup_Control(Popup_Theme_BonusStar.transform, true));
            return;
        }

        StartCoroutine(Popup_Control(Popup_Theme_YesNo.transform, true));
    }

    /// <summary>
    /// Buys Index_Popup_Stage at the current stage price. Both theme popups are hidden by
    /// deactivating their parents directly, without the closing animation, and Index_Popup_Stage
    /// returns to -1.
    /// </summary>
    public void _Button_Theme_Buy_Yes()
    {
        _Singleton<_Data>._Instance._CostStar(_Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Stage());
        _Singleton<_Data>._Instance._OpenSkin_Stage(Index_Popup_Stage);
        // Labels are rewritten after the purchase so they show the stage price as read now.
        SetValue_inButton();

        index_selected_Player = -1;
        index_selected_Stage = -1;

        int Range = Slot_Player.listButton.Count;
        for (int i = 0; i < Range; i++)
        {
            Slot_Player.listButton[i]._InitSetting();
        }

        Range = Slot_Stage.listButton.Count;
        for (int i = 0; i < Range; i++)
        {
            Slot_Stage.listButton[i]._InitSetting();
        }

        Popup_Theme.transform.parent.gameObject.SetActive(false);
        Popup_Theme_YesNo.transform.parent.gameObject.SetActive(false);

        Index_Popup_Stage = -1;
    }

    public void _Button_Theme_Buy_No()
    {
        if (checkCor)
        {
            return;
        }

        StartCoroutine(Popup_Control(Popup_Theme_YesNo.transform, false));
    }

    public void _Button_Theme_Video_BonusStar()
    {
        StartCoroutine(Coroutine_Video_BonusStar());
    }

    /// <summary>
    /// Plays a reward video for bonus stars from the theme popup, with the same pause and polling
    /// as the player flow. On success the pending offer is added and cleared; the bonus popup is
    /// hidden after any result except Fail or a video that could not be shown.
    /// </summary>
    private IEnumerator Coroutine_Video_BonusStar()
    {
        _Manager_6_RewardVideo Reward = _Singleton<_Manager_6_RewardVideo>._Instance;
        bool Is_Load = Reward._1_ShowRewardVideo();
        if (Is_Load == false)
        {
            yield break;
        }

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();
        Time.timeScale = 0;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();
        _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;

        while (RewardResult == _Enum_RewardVideo.No)
        {
            yield return null;
            RewardResult = Reward._2_RewardResult();
        }

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        Time.timeScale = 1;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        if (RewardResult == _Enum_RewardVideo.Fail)
        {
            yield break;
        }
        if (RewardResult == _Enum_RewardVideo.Success)
        {
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Free star video", "video free view theme");

            _Singleton<_Data>._Instance._AddStar(_Singleton<_Main_Manager_3_Popup>._Instance._Number_RewardStar);
            _Singleton<_Main_Manager_3_Popup>._Instance._Number_RewardStar = 0;
        }
        _Singleton<_Main_Manager_1_Event>._Instance.timer_Open_RewardVideo = 90;

        Popup_Theme_BonusStar.transform.parent.gameObject.SetActive(false);
    }

    public void _Button_Theme_Video_BonusStar_Exit()
    {
        if (checkCor)
        {
            return;
        }

        StartCoroutine(Popup_Control(Popup_Theme_BonusStar.transform, false));
    }

    public void _Button_Theme_Video()
    {
        StartCoroutine(Coroutine_Theme_Video());
    }

    /// <summary>
    /// Plays a theme video that lets the player try the unowned stage without buying it. Success
    /// hides both theme popups and deactivates the whole menu, so OnDisable sees
    /// Check_Video_Rewarded, applies Index_Popup_Stage and starts a game.
    /// </summary>
    private IEnumerator Coroutine_Theme_Video()
    {
        // Only stage indexes 1 to 5 are logged; any other index skips logging.
        switch (Index_Popup_Stage)
        {
            case 01: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme sea tap"); break;
            case 02: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme temple tap"); break;
            case 03: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme polar tap"); break;
            case 04: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme goldMt tap"); break;
            case 05: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme space tap"); break;
        }

        _Manager_6_RewardVideo Reward = _Singleton<_Manager_6_RewardVideo>._Instance;
        bool Is_Load = Reward._1_ShowRewardVideo();
        if (Is_Load == false)
        {
            yield break;
        }

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();
        Time.timeScale = 0;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();
        _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;

        while (RewardResult == _Enum_RewardVideo.No)
        {
            yield return null;
            RewardResult = Reward._2_RewardResult();
        }

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        Time.timeScale = 1;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        if (RewardResult == _Enum_RewardVideo.Fail)
        {
            yield break;
        }

        // Cleared after any result except Fail, so the stage marks are recomputed on the next
        // Update.
        index_selected_Stage = -1;
        if (RewardResult == _Enum_RewardVideo.Success)
        {
            Check_Video_Rewarded = true;

            Popup_Theme.transform.parent.gameObject.SetActive(false);
            Popup_Theme_YesNo.transform.parent.gameObject.SetActive(false);

            switch (Index_Popup_Stage)
            {
                case 01: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme sea play"); break;
                case 02: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme temple play"); break;
                case 03: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme polar play"); break;
                case 04: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme goldMt play"); break;
                case 05: _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Background", "Theme video", "free theme space play"); break;
            }
            gameObject.SetActive(false);
        }
    }

    public void _Button_Exit()
    {
        if (checkCor)
        {
            return;
        }

        StartCoroutine(Popup_Control(Popup_Theme.transform, false));
    }

    /// <summary>
    /// Scales a popup between 0.01 and 1 in 0.2 s with touches disabled and checkCor set. Opening
    /// activates the parent first so the growth is visible; closing deactivates it only after the
    /// shrink. The rate is 0.99 / 0.2 = 4.95 per second, negated for closing, and the end scale is
    /// snapped after the loop to absorb the last frame's overshoot.
    /// </summary>
    private IEnumerator Popup_Control(Transform trf, bool isOpen)
    {
        checkCor = true;
        if (isOpen)
        {
            trf.parent.gameObject.SetActive(true);
        }
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        trf.localScale = Vector3.one;
        if (isOpen)
        {
            trf.localScale *= 0.01f;
        }

        float Value = 0.99f / timer;
        if (!isOpen)
        {
            Value *= -1;
        }

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;

            trf.localScale += Vector3.one * Value * Time.deltaTime;
        }
        if (isOpen)
        {
            trf.localScale = Vector3.one;
        }
        else
        {
            trf.localScale = Vector3.one * 0.01f;
        }

        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        checkCor = false;

        if (!isOpen)
        {
            trf.parent.gameObject.SetActive(false);
        }
    }
}
