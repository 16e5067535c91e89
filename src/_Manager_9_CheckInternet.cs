/*
 * Tracks network reachability and shows a localized popup when an action needs a connection.
 * isConnected is set only in Awake; once _CheckConnection sees the network unreachable, it returns
 * false for the rest of this object's life. _CheckConnection_withPopup switches a camera-space
 * canvas to overlay so the popup draws on top, and starts at most one popup coroutine at a time.
 * Camera mode returns once the connection check passes or the popup closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 11.29 인터넷 확인
public class _Manager_9_CheckInternet : _Singleton<_Manager_9_CheckInternet>
{
    private bool   isConnected;
    private IEnumerator Coroutine;

    public GameObject Prefab_Popup_NotReachable_Internet;
    private bool isGameOver;
    private Canvas canvas;
    public GameObject Background;
    private _Popup popup;
    public _Enum_Popup_Result Result;
    private bool isPaused = true;



    protected override void Awake()
    {
        base.Awake();

        if (Application.internetReachability == NetworkReachability.NotReachable) { isConnected = false; }
        else                                                               { isConnected = true; }
    }


    // 인터넷 연결 여부 확인 (단순 체크 목적)
    public bool _CheckConnection()
    {
        // Sticky: a connection lost earlier is not rechecked.
        if (!isConnected) { return false; }  // 애초에 연결 안되어있으면

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isConnected = false;
            return false;
        }
        return true;
    }



    // 인터넷 연결 여부 확인 (연결 안되어있으면 팝업 띄움)
    public bool _CheckConnection_withPopup()
    {
        // Finds the canvas by the name "Canvas"; that object is cached after the first call.
        if (canvas == null) { canvas = GameObject.Find("Canvas").GetComponent<Canvas>(); }
        isGameOver = false;
        // isGameOver records that the mode was changed, so it can be restored later.
        if (canvas.renderMode == RenderMode.ScreenSpaceCamera) { isGameOver = true; canvas.renderMode = RenderMode.ScreenSpaceOverlay; }        // 캔버스 모드 변경

        // 네트워크 연결 확인
        bool connected = _CheckConnection();
        if (connected && isGameOver) { isGameOver = false; canvas.renderMode = RenderMode.ScreenSpaceCamera; }   // connected: no popup, so the canvas mode goes back now
        // Coroutine is non-null while a popup is open, so repeated calls do not start a second
        // one.
        if (!connected && Coroutine == null)
        {
            Coroutine = Coroutine_Popup();
            StartCoroutine(Coroutine);          // 연결 안되어있으면 팝업
        }
        return connected;
    }

    private IEnumerator Coroutine_Popup()
    {
        // The popup is instantiated once and reused later, brought to the front and reactivated.
        if (Background == null)
        {
            Background = Instantiate(Prefab_Popup_NotReachable_Internet);
            Background.transform.SetParent(GameObject.Find("Canvas").transform);
            Background.transform.localPosition = Vector3.zero;
            Background.transform.localScale    = Vector3.one;
            Background.transform.localRotation  = Quaternion.identity;
        }
        else
        {
            Background.transform.SetAsLastSibling();  // 팝업 보이도록
            Background.SetActive(true);               // 팝업 켜기
        }
        if (popup == null) { popup = Background.transform.Find("Popup").GetComponent<_Popup>(); }
        Text text = popup.transform.Find("Text").GetComponent<Text>();


        // For any language not listed, the prefab's own text stays.
        switch (_Singleton<_Data>._Instance.UserLanguage)                         // 언어에 따른 다국어 텍스트 수정
        {
            case SystemLanguage.Korean:                      // 한국어
                text.text = "네트워크 확인에 실패했습니다.\n원활한 이용을 위해 네트워크 연결 후 게임을 재 실행해주세요.";
                break;

            case SystemLanguage.English:                     // 영어
                text.text = "Unable to verify network.\nFor best results, please connect to a network and restart the game.";
                break;

            case SystemLanguage.ChineseSimplified:           // 중국어 (간체)
                text.text = "网路连线状态确认失败。\n为了能使游戏更顺畅地进行，请连结网路后再进行游戏。";
                break;

            case SystemLanguage.ChineseTraditional:          // 중국어 (번체)
                text.text = "網路連線狀態確認失敗。\n為了能使遊戲更順暢地進行，請連結網路後再進行遊戲。";
                break;

            case SystemLanguage.Japanese:                    // 일본어
                text.text = "ネットワークの確認に失敗しました。\n円滑なご利用のためネットワークに接続後ゲームを再起動してください。";
                break;
        }
        Result = _Enum_Popup_Result._0;
        // Polls the popup every frame until it reports something other than _0.
        while (Result == _Enum_Popup_Result._0)
        {
            Result = popup._0_GetResult();
            yield return null;
        }

        Background.SetActive(false);
        if (isGameOver) { isGameOver = false; canvas.renderMode = RenderMode.ScreenSpaceCamera; }   // 캔버스 모드 변경


        // Clearing the handle lets the next failed check open the popup again.
        Coroutine = null;
    }
}
