using UnityEngine;

public class _Manager_8_GoogleAnalytics : _Singleton<_Manager_8_GoogleAnalytics>
{
    #region 변수

    public GoogleAnalyticsV4 Analytics;                 // 유니티에 부착되어있는 구글 애널리틱스 객체

    private EventHitBuilder logEvent = new EventHitBuilder();      // 로그 이벤트를 사용하기 위한 반드시 필요한 것. 구글 에널리틱스 측 제공
    private string Label = string.Empty;


    #endregion

    #region 기본

    protected override void Awake()
    {
        base.Awake();

        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }
        Analytics.StartSession();                       // 구글 에널리틱스 넘겨주는 객체캐치하기 위해선 반드시 필요.
    }
    private void OnApplicationQuit()
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }
        // The session is stopped only if the connection is reported at quit.
        Analytics.StopSession();                        // 구글 에널리틱스 넘겨주는 객체캐치하기 위해선 반드시 필요.
    }

    #endregion

    #region 구글 애널리틱스 함수

    public void _LogEvent(string Category, string Action, string Label)
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        // One builder is reused, so each call overwrites category, action and label.
        logEvent.SetEventCategory(Category).SetEventAction(Action).SetEventLabel(Label);
        Analytics.LogEvent(logEvent);
    }

    #endregion

    #region 함수

    public void _LogEvent_Character_Play(bool isBonusStage)
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        string Label = "play ";

        int     skinIndex_player = _Singleton<_Data>._Instance.SkinIndex_Player;
        switch (_Singleton<_Data>._Instance.SkinIndex_Player)
        {
            case 0: Label += "photo1"; break;
            case 1: Label += "photo2"; break;
            // Skin names must be at least seven characters long, or Substring throws. The rest is
            // lowercased.
            default: Label += _Singleton<_Manager_1_Skin>._Instance.Skin_Player[skinIndex_player].Name.Substring(7).ToLower(); break;
        }
        // Restores the capital that ToLower removed: "play tigerw" becomes "play tigerW".
        if (Label == "play tigerw") { Label = "play tigerW"; }

        _LogEvent("Character", "Play", Label);

        if (isBonusStage) { return; }          // 보너스 스테이지의 경우 행성 플레이는 추가 플레이 X

        Label = "theme ";
        // Stage indices outside 0–5 still log, with the bare label "theme ".
        switch (_Singleton<_Data>._Instance.SkinIndex_Stage)
        {
            case 0: Label += "castle";    break;
            case 1: Label += "sea";       break;
            case 2: Label += "temple";    break;
            case 3: Label += "polar";     break;
            case 4: Label += "goldMt";    break;
            case 5: Label += "space";     break;
        }
        _LogEvent("Background", "Play", Label);
    }

    public void _LogEvent_Play_Record()
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        _Data         _data = _Singleton<_Data>._Instance;
        _Game_Data    game  = _Singleton<_Game_Data>._Instance;

        // 누적 플레이횟수
        int play = PlayerPrefs.GetInt("Number_PlayTime", 0) + 1;
        PlayerPrefs.SetInt("Number_PlayTime", play);


        // The cast truncates the timer: 83.9 logs as "83s".
        Label = "one play " + ((int)game.timer_Game).ToString() + "s";                                  // 플레이당 최대시간
        _LogEvent("Play", "One time", Label);

        // Star count is bonus stars plus stars picked up as items.
        Label = "one play " + (_Singleton<_Game_Data>._Instance.Number_BonusStar + _Singleton<_Game_Manager_3_Item>._Instance._Number_getStar).ToString() + "ea";  // 플레이당 최대 별획득수
        _LogEvent("Play", "One getstar", Label);

        Label = "S-" + _Singleton<_Game_Data>._Instance.Number_Get_Item_Shield +                 // 최대 쉴드 획득개수
               "_P-" + _Singleton<_Game_Data>._Instance.Number_Get_Item_Potion +                // 최대 포션 획득개수
               "_I-" + _Singleton<_Game_Data>._Instance.Number_Get_Item_Ice    +                // 최대 냉동 획득개수
               "_L-" + _Singleton<_Game_Data>._Instance.Number_Get_Item_Laser;                  // 최대 레이저 획득개수
        _LogEvent("Play", "One get item", Label);



        Label = "avg time " + ((_data._GetTotalTime_inSec()) / play).ToString("N0") + "s";                       // 플레이당 평균시간 : 총 플레이 시간 / 총 플레이 횟수
        _LogEvent("Play", "Record avg", Label);

        // Integer division truncates: 10 stars over 3 plays logs "3ea". N0 adds group separators
        // from 1000 up.
        Label = "avg getstar " + (PlayerPrefs.GetInt("Number_GetStar_inGame", 0) / play).ToString("N0") + "ea"; // 플레이당 평균 인게임별 획득수 : 총 누적 인게임 획득수 / 총 플레이 횟수
        _LogEvent("Play", "Record avg", Label);

        Label = "avg timestar " + (PlayerPrefs.GetInt("Number_GetStar_Bonus", 0) / play).ToString("N0") + "ea"; // 플레이당 평균 시간별 획득수 : 총 누적 시간 획득수 / 총 플레이 횟수
        _LogEvent("Play", "Record avg", Label);



        // Reads back the value just stored, so it equals play.
        Label = "total play " + PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();                             // 총 플레이 횟수 기록
        _LogEvent("Play", "Record total", Label);


        Label = string.Empty;
        // Days are folded into hours: 1 day, 3 hours, 5 min, 9.7 s gives "27:05:09". Hours above
        // 99 print three digits.
        int time = _data.TotalTime_Day * 24 + _data.TotalTime_Hour;
        if (time < 10) { Label += "0"; }
        Label += time.ToString() + ":";

        if (_data.TotalTime_Min < 10) { Label += "0"; }
        Label += _data.TotalTime_Min.ToString() + ":";

        if (_data.TotalTime_Sec < 10) { Label += "0"; }
        Label += ((int)_data.TotalTime_Sec).ToString();

        Label = "total time " + Label;
        _LogEvent("Play", "Record total", Label);                                                                // 총 플레이 시간 기록

        Label = "total star " + (PlayerPrefs.GetInt("Number_GetStar_inGame", 0) + PlayerPrefs.GetInt("Number_GetStar_Bonus", 0)).ToString() + "ea";  // 총 누적 획득수 기록
        _LogEvent("Play", "Record total", Label);
    }
    #endregion
}
