/*
 * Runs the game-over popup. OnEnable freezes time and sound, switches the canvas to camera mode
 * and sets up the ad buttons from _Game_Data._State_Continue: _1_Enable offers a continue video,
 * _2_Finished shows only covers, and _3_Bonus offers a bonus video with a rolled star multiplier.
 * It then records the score and may show an interstitial, from the third counted game over on,
 * before the new-high effects. A completed continue video resumes play through the pause menu and
 * sets the state to _3_Bonus; the bonus video pays extra stars and sets _2_Finished. The restart
 * and home buttons save the time and log before leaving, and OnDisable undoes the canvas, particle
 * and stage-skin changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _Game_Menu_GameOver_0 : MonoBehaviour
{
    public GameObject Effect_Particle;
    public _Timer Timer_Last, Timer_High;
    public _Value Value_GetStar, Value_BonusStar;

    [SerializeField]
    GameObject Ads_Continue, Ads_Bonus, Cover_Continue, Cover_Bonus;
    /// <summary>
    /// Position saved by _Debug_Button_HidePopup; zero means the popup was never moved.
    /// </summary>
    Vector3 Debug_Ori_Popup = Vector3.zero;
    public GameObject Debug_HidePopup;

    /// <summary>
    /// Star multiplier rolled in OnEnable for the bonus state and used by the bonus reward.
    /// </summary>
    int Bonus_X = 1;

    public GameObject Review;

    /// <summary>
    /// Game overs reached while a continue is still unused, counted across showings to pace
    /// interstitial ads.
    /// </summary>
    int Count = 0;

    Canvas canvas;

    [SerializeField]
    Image Cover_Restart;

    /// <summary>
    /// Lets the share counter in PlayerPrefs grow at most once per showing of this menu; OnEnable
    /// re-arms it.
    /// </summary>
    bool EnableCount_Sharing = true;


    void OnEnable()
    {
        EnableCount_Sharing = true;

        // Undoes a debug hide left over from the previous showing.
        if (Debug_Ori_Popup != Vector3.zero)
        {
            transform.position = Debug_Ori_Popup;
        }

        // The Canvas is found by name once and cached; OnDisable puts it back to overlay mode.
        if (canvas == null) 
        {
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        }

        canvas.renderMode = RenderMode.ScreenSpaceCamera;

        // 보상 광고 보고 이어하기 안했으면 횟수 증가
        if (_Singleton<_Game_Data>._Instance._State_Continue == _Game_Data._Enum_State_Continue._1_Enable)
        {
            Count++;
        }


        Review.SetActive(false);

        // Time stays frozen while the menu is up, which is why the coroutines below wait with
        // WaitForSecondsRealtime and per-frame yields.
        Time.timeScale = 0f;
        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        _Data data = _Singleton<_Data>._Instance;

        // 광고활성화
        Ads_Continue.SetActive(true);
        Ads_Bonus.SetActive(false);

        // 커버 비활성화
        Cover_Continue.SetActive(false);
        Cover_Bonus.SetActive(false);

        // 이어하기 광고 / 커버 여부
        if (_Singleton<_Game_Data>._Instance._State_Continue == _Game_Data._Enum_State_Continue._2_Finished)
        {
            // Once the continue has been used, its button is replaced by its cover.
            Ads_Continue.SetActive(false);
            Cover_Continue.SetActive(true);
        }
        // 보너스를 위한 X2~5 설정
        else if (_Singleton<_Game_Data>._Instance._State_Continue == _Game_Data._Enum_State_Continue._3_Bonus)
        {
            // 보너스 확률 광고 / 커버 적용
            Ads_Continue.SetActive(false);
            Ads_Bonus.SetActive(true);

            // 안보여줄 숫자들 OFF
            for (int i = 1; i <= 4; i++)
            {
                // Children 1 to 4 of both objects are switched off first, so only the number label
                // found by name below stays visible.
                Ads_Bonus.transform.GetChild(i).gameObject.SetActive(false);
                Cover_Bonus.transform.GetChild(i).gameObject.SetActive(false);
            }
            // percent runs from 1 to 100: 1 to 5 gives ×5, 6 to 20 ×4, 21 to 50 ×3, and 51 to 100
            // ×2.
            int percent = Random.Range(1, 101);
            if (percent <= 5)
            {   // 5% 확률로 X5
                Bonus_X = 5;
            }
            else if (percent <= 20)
            {   // 15% 확률로 X4
                Bonus_X = 4;
            }
            else if (percent <= 50)
            {   // 30% 확률로 X3
                Bonus_X = 3;
            }
            else
            {   // 50% 확률로 X2
                Bonus_X = 2;
            }
            switch (Bonus_X)
            {
                case 2:
                    Ads_Bonus.transform.Find("Number_2").gameObject.SetActive(true);
                    Cover_Bonus.transform.Find("Number_2").gameObject.SetActive(true);
                    break;
                case 3:
                    Ads_Bonus.transform.Find("Number_3").gameObject.SetActive(true);
                    Cover_Bonus.transform.Find("Number_3").gameObject.SetActive(true);
                    break;
                case 4:
                    Ads_Bonus.transform.Find("Number_4").gameObject.SetActive(true);
                    Cover_Bonus.transform.Find("Number_4").gameObject.SetActive(true);
                    break;
                case 5:
                    Ads_Bonus.transform.Find("Number_5").gameObject.SetActive(true);
                    Cover_Bonus.transform.Find("Number_5").gameObject.SetActive(true);
                    break;
            }
        }

        // 최고점 기록
        bool isSuccess_NewHigh
            = data._SetScore(_Singleton<_Game_Data>._Instance.timer_Game);


        // 두 번째 사망이면 전광고 불러옴
        if (Count == 2)
        {
            // On the second counted game over an interstitial is requested ahead of time, so it
            // can be loaded by the third.
            _Singleton<_Manager_5_Ads>._Instance.CreateNewInterAd();
        }

        // 전광고 체크
        if (Count >= 3
            && _Singleton<_Manager_5_Ads>._Instance.InterAd.IsLoaded())
        {
            // Reached from the third counted game over on, and only if the ad is loaded; otherwise
            // Count keeps rising and the check repeats next time.
            Count = 0;

            // 광고 시행
            bool isSuccess_InterAd
                = _Singleton<_Manager_5_Ads>._Instance._ShowInterAd();

            // The high-score effects wait until the interstitial has closed.
            StopCoroutine("Coroutine_WaitForInterAd");
            StartCoroutine(Coroutine_WaitForInterAd(isSuccess_InterAd, isSuccess_NewHigh));
        }
        else
        {
            Check_isSuccess_NewHigh(isSuccess_NewHigh);
        }


        // 기록 초기화
        Timer_High._SetTimer(_Singleton<_Data>._Instance.Score_High);
        Timer_Last._SetTimer(_Singleton<_Data>._Instance.Score_Last);
        Value_GetStar._SetValue(_Singleton<_Game_Manager_3_Item>._Instance._Number_getStar);
        Value_BonusStar._SetValue(_Singleton<_Game_Data>._Instance.Number_BonusStar);
    }

    /// <summary>
    /// Stops any fireworks, releases the joystick and waits out the interstitial, then waits 0.5 s
    /// more in real time before the new-high check.
    /// </summary>
    IEnumerator Coroutine_WaitForInterAd(bool isSuccess_InterAd, bool isSuccess_NewHigh)
    {
        // 파티클 초기화
        for (int i = 0; i < Effect_Particle.transform.childCount; i++)
        {
            Effect_Particle.transform.GetChild(i)
            .GetComponent<ParticleSystem>()
            .Stop();
        }


        // 전광고 중에는 조이스틱이 비활성화 되지 않으므로 수동으로 비활성화 시켜주기
        // 광고 끝나면 활성화 됨
        if (isSuccess_InterAd == true)
        {
            _Singleton<_Main_Manager_4_Object>._Instance._Game_Joystick
                .GetComponent<_Game_Player_3_JoystickPad>()
                .touchCount = 0;


            _Manager_5_Ads InterAd = _Singleton<_Manager_5_Ads>._Instance;

            // Polled once per frame; yield return null keeps running while timeScale is 0.
            while (InterAd._isShowing == true)
            {
                yield return null;
            }
        }

        // 광고 끝나고 살짝 대기
        yield return new WaitForSecondsRealtime(0.5f);

        Check_isSuccess_NewHigh(isSuccess_NewHigh);
    }

    /// <summary>
    /// Plays every child particle system as fireworks on a new high score, then counts new highs in
    /// PlayerPrefs "Number_NewHigh" and shows the review popup on the 3rd, 4th and 5th, unless
    /// "Once_Review" exists.
    /// </summary>
    void Check_isSuccess_NewHigh(bool isSuccess_NewHigh)
    {
        // 최고점 아니면 리턴
        if (!isSuccess_NewHigh)
        {
            return;
        }

        // 불꽃놀이
        for (int i = 0; i < Effect_Particle.transform.childCount; i++)
        {
            Effect_Particle.transform.GetChild(i)
            .GetComponent<ParticleSystem>()
            .Play();
        }


        // 리뷰 팝업을 안한적이 있으면 리턴
        if (PlayerPrefs.HasKey("Once_Review"))
        {
            return;
        }
        
        // 리뷰안함이 아니면 횟수 합산 및 저장
        int count_NewHigh = PlayerPrefs.GetInt("Number_NewHigh", 0);
        // The counter keeps growing past 5 while the popup no longer appears; e.g. the 6th new
        // high stores 6 and shows nothing.
        count_NewHigh += 1;

        // 3, 4, 5번째 팝업
        if (count_NewHigh >= 3 && count_NewHigh <= 5)
        {
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Rating Popup", "rate popup imp");
            Review.SetActive(true);
        }

        PlayerPrefs.SetInt("Number_NewHigh", count_NewHigh);
    }


    public void OnDisable()
    {
        if (canvas == null)
        {
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        }

        // Restores the overlay mode that OnEnable replaced with camera mode.
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;

        // 파티클 초기화
        for (int i = 0; i < Effect_Particle.transform.childCount; i++)
        {
            // Stop and then Clear remove particles already emitted, so the next game over starts
            // without leftover fireworks.
            Effect_Particle.transform.GetChild(i)
            .GetComponent<ParticleSystem>()
            .Stop();
            Effect_Particle.transform.GetChild(i)
            .GetComponent<ParticleSystem>()
            .Clear();
        }
        
        // 이어하기 게임이 아니면 이번 판의 스킨으로 설정된 세이브데이터를 다시 정상으로 돌려놓는다. 이로서 배경도 정상으로 돌아온다. (스탑데이터까지 보유)
        if (Cover_Restart.enabled == true && _Singleton<_Game_Data>._Instance._State_Continue != _Game_Data._Enum_State_Continue._3_Bonus)
        {
            Cover_Restart.enabled = false;

            int index = PlayerPrefs.GetInt("SkinIndex_Stage", 0);
            _Singleton<_Data>._Instance._SetSkinIndex_Stage(index);
            _Singleton<_Main_Manager_2_Background>._Instance.SetSkin_BG();
        }


        Debug_HidePopup.SetActive(false);
    }


    /// <summary>
    /// Saves the run's time and logs before restarting; deactivating this object last runs
    /// OnDisable, which restores the canvas and particles.
    /// </summary>
    public void Button_Restart()
    {
        // 기록 저장
        _Singleton<_Data>._Instance._RecordTime(
            _Singleton<_Game_Data>._Instance.timer_Game);


        // 구글애널리틱스 : 로그 남기기
        _Manager_8_GoogleAnalytics GoogleAnalytics
            = _Singleton<_Manager_8_GoogleAnalytics>._Instance;

        GoogleAnalytics._LogEvent("Play", "Gameover", "restart");
        GoogleAnalytics._LogEvent_Play_Record();


        // 재시작
        _Singleton<_Main_Manager_1_Event>._Instance.Restart();

        // Sound paused on game over is stopped outright, and the game BGM starts fresh.
        _Singleton<_Manager_2_Sound>._Instance.StopSound();
        _Singleton<_Manager_2_Sound>._Instance.RunBGM_Game();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Same saving and logging as Button_Restart, then returns to the main screen instead of
    /// restarting.
    /// </summary>
    public void Button_GoToMain()
    {
        // 기록 저장
        _Singleton<_Data>._Instance._RecordTime(
            _Singleton<_Game_Data>._Instance.timer_Game);


        // 구글애널리틱스 : 로그 남기기
        _Manager_8_GoogleAnalytics GoogleAnalytics
            = _Singleton<_Manager_8_GoogleAnalytics>._Instance;

        GoogleAnalytics._LogEvent("Play", "Homebutton", "home gameover");
        GoogleAnalytics._LogEvent_Play_Record();


        _Singleton<_Manager_2_Sound>._Instance.StopSound();
        // 메인화면으로
        _Singleton<_Main_Manager_1_Event>._Instance.ReturnToMain();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns early when the connection check fails; otherwise starts the continue video.
    /// </summary>
    public void Button_ContinueWithAds()
    {
        if (!_Singleton<_Manager_9_CheckInternet>
            ._Instance._CheckConnection_withPopup())
        {
            return;
        }

        // Only the _1_Enable state may continue; each state is offered one continue.
        if (_Singleton<_Game_Data>._Instance._State_Continue
            == _Game_Data._Enum_State_Continue._2_Finished)
        {
            return;
        }
        else if (_Singleton<_Game_Data>._Instance._State_Continue
            == _Game_Data._Enum_State_Continue._3_Bonus)
        {
            return;
        }

        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Gameover", "video continue view");

        // Restarting by name keeps at most one continue-video coroutine running if the button is
        // pressed again.
        StopCoroutine("Coroutine_PlayRewardVideo");
        StartCoroutine("Coroutine_PlayRewardVideo");
    }

    /// <summary>
    /// Shows the video and waits for its result with touch disabled, then either retires the
    /// continue button or resumes the game.
    /// </summary>
    IEnumerator Coroutine_PlayRewardVideo()
    {
        _Manager_6_RewardVideo Reward = _Singleton<_Manager_6_RewardVideo>._Instance;

        // 광고 실행
        bool isSuccess = Reward._1_ShowRewardVideo();
        // If the video cannot be shown, nothing changes and the continue button stays available.
        if (isSuccess == false)
        {
            yield break;
        }


        // 광고 시청
        _Singleton<_Main_Manager_1_Event>._Instance
            ._Event_Touch_Disable();

        _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
        // _2_RewardResult is polled once per frame until it leaves No.
        while (RewardResult == _Enum_RewardVideo.No)
        {
            yield return null;
            RewardResult = Reward._2_RewardResult();
        }

        _Singleton<_Main_Manager_1_Event>._Instance
            ._Event_Touch_Enable();
        // 광고를 다 보지 못했을 때
        if (RewardResult != _Enum_RewardVideo.Success)
        {
            // A skipped or failed video uses up the continue: the button is swapped for its cover.
            Ads_Continue.SetActive(false);
            Cover_Continue.SetActive(true);
            yield break;
        }


        // 광고 다 보면
        _Singleton<_Game_Data>._Instance.GameState
            = _Enum_GameState.No;

        _Singleton<_Game_Data>._Instance.timer_Bonus = 0f;

        _Singleton<_Manager_2_Sound>._Instance.PauseSound();

        // The pause menu is activated and its continue event is run to resume play.
        _Singleton<_Game_Menu_Pause>._Instance.gameObject.SetActive(true);
        _Singleton<_Game_Menu_Pause>._Instance._Event_Continue();

        int BonusCondition = Random.Range(1, 11);
        if (BonusCondition > 10)
        {   // 이어하기
            _Singleton<_Game_Data>._Instance._State_Continue
            = _Game_Data._Enum_State_Continue._2_Finished;
        }
        else
        {   // 보너스 첫판
            _Singleton<_Game_Data>._Instance._State_Continue
            = _Game_Data._Enum_State_Continue._3_Bonus;
        }

        // Player data is reinitialised but its scaled position is kept, so play resumes where the
        // player died.
        Vector3 Ori = _Singleton<_Game_Data>._Instance.Player.Posi_Scaled;
        _Singleton<_Game_Data>._Instance.Player.DataInit();
        _Singleton<_Game_Data>._Instance.Player.Posi_Scaled = Ori;

        // All arrows on the field are removed before play resumes.
        _Singleton<_Game_Manager_2_Arrow>._Instance._RemoveAllArrow(true);

        
        // Deactivating runs OnDisable, which skips the stage-skin restore while the state is
        // _3_Bonus.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The share runs on every press, but the lifetime count in PlayerPrefs "Number_SharingTime"
    /// rises by one at most once per showing of the menu.
    /// </summary>
    public void Button_snsSharing()
    {
        if (!_Singleton<_Manager_9_CheckInternet>
            ._Instance._CheckConnection_withPopup())
        {
            return;
        }

        GetComponent<_Game_Menu_GameOver_2_snsSharing>()._Sharing();

        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Gameover", "share");

        if (EnableCount_Sharing == false)
        {
            return;
        }
        EnableCount_Sharing = false;

        int Number_snsSharing
            = PlayerPrefs.GetInt("Number_SharingTime", 0);

        PlayerPrefs.SetInt(
            "Number_SharingTime", Number_snsSharing + 1);
    }

    /// <summary>
    /// Opens the leaderboard only after a successful connection check.
    /// </summary>
    public void Button_GoogleRanking()
    {
        if (!_Singleton<_Manager_9_CheckInternet>
            ._Instance._CheckConnection_withPopup())
        {
            return;
        }
        _Singleton<_Manager_3_GooglePlay>._Instance._4_Show_Leaderboard();

        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Gameover", "leaderboard");
    }

    /// <summary>
    /// Offered only in the _3_Bonus state, which the continue video sets.
    /// </summary>
    public void Button_BonusWithAds()
    {
        if (!_Singleton<_Manager_9_CheckInternet>
            ._Instance._CheckConnection_withPopup())
        {
            return;
        }

        if (_Singleton<_Game_Data>._Instance._State_Continue
            != _Game_Data._Enum_State_Continue._3_Bonus)
        {
            return;
        }

        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Gameover", "video continue 2 view");

        StopCoroutine("Coroutine_PlayRewardVideo_Bonus");
        StartCoroutine("Coroutine_PlayRewardVideo_Bonus");
    }

    /// <summary>
    /// Same video flow as the continue; on success the state becomes _2_Finished and extra stars
    /// are added.
    /// </summary>
    IEnumerator Coroutine_PlayRewardVideo_Bonus()
    {
        _Manager_6_RewardVideo Reward = _Singleton<_Manager_6_RewardVideo>._Instance;


        // 광고 실행
        bool isSuccess = Reward._1_ShowRewardVideo();
        if (isSuccess == false)
        {
            yield break;
        }


        // 광고 시청
        _Singleton<_Main_Manager_1_Event>._Instance
            ._Event_Touch_Disable();
        _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
        while (RewardResult == _Enum_RewardVideo.No)
        {
            yield return null;
            RewardResult = Reward._2_RewardResult();
        }
        _Singleton<_Main_Manager_1_Event>._Instance
            ._Event_Touch_Enable();


        // 광고를 다 봤을 때
        if (RewardResult == _Enum_RewardVideo.Success)
        {
            // With _2_Finished set, later presses of either ad button return at once. The reward
            // adds (Bonus_X - 1) times this round's stars; e.g. Bonus_X 3 with 4 bonus and 6
            // collected stars adds 2 × 10 = 20.
            _Singleton<_Game_Data>._Instance._State_Continue
                = _Game_Data._Enum_State_Continue._2_Finished;

            // 이어하기 안하는 것을 전제로 보상 추가한다.
            _Singleton<_Data>._Instance._AddStar(
                (Bonus_X - 1)
                * (_Singleton<_Game_Data>._Instance.Number_BonusStar
                +
                _Singleton<_Game_Manager_3_Item>._Instance._Number_getStar));
        }

        // 보상받으면 비활성화
        Ads_Bonus.SetActive(false);

        // 별의 개수도 배수가 된 상황을 Cover로 반영한다.
        Cover_Bonus.SetActive(true);
    }

    /// <summary>
    /// The first call stores the popup's position; after that each call moves it 100 units along -z
    /// or back to that position.
    /// </summary>
    public void _Debug_Button_HidePopup()
    {
        if (Debug_Ori_Popup == Vector3.zero)
        {
            Debug_Ori_Popup = transform.position;
        }

        if (Debug_Ori_Popup == transform.position)
        {
            transform.position
                = Debug_Ori_Popup + Vector3.forward * -100f;
        }
        else
        {
            transform.position = Debug_Ori_Popup;
        }
    }
}
