/*
 * Shows one modal popup at a time over the UI canvas and reports the player's answer. Each public
 * _OpenPopup method destroys any current popup, instantiates its prefab, configures it and calls
 * OpenPopup, which reparents it to the canvas and starts the open coroutine. That coroutine blocks
 * touch and grows the popup. It then polls the popup's own _Popup script each frame until the
 * result is nonzero. An exit result closes the popup; any other stays in Result for callers to
 * collect with _2_GetResult_YesNo. Closing shrinks and destroys the popup, then re-enables touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _Main_Manager_3_Popup : _Singleton<_Main_Manager_3_Popup>
{
    Transform canvasTransform;

    [SerializeField] GameObject Prefab_Popup_1_BuySkin;
    [SerializeField] GameObject Prefab_Popup_2_BonusStar;
    [SerializeField] GameObject Prefab_Popup_3_BonusTime;
    [SerializeField] GameObject Prefab_Popup_4_ChallengeSkin;
    [SerializeField] GameObject Prefab_Popup_5_Agree;
    [SerializeField] GameObject Prefab_Popup_6_Exit;
    [SerializeField] GameObject Prefab_Popup_7_ChallengeSkin_Open;
    [SerializeField] GameObject Prefab_Popup_8_Stage_Open;
    [SerializeField] GameObject Prefab_Popup_9_ExitGame;

    /// <summary>
    /// Answer of the current popup; _0 means no answer yet.
    /// </summary>
    public _Enum_Popup_Result Result;
    public GameObject Popup;
    /// <summary>
    /// Star reward for the bonus popups; it is rolled only while it is 0, so later openings reuse
    /// the same count while it stays nonzero.
    /// </summary>
    public int _Number_RewardStar = 0;
    /// <summary>
    /// True while the popup is still growing; the back-button handler ignores Escape during this
    /// time.
    /// </summary>
    public bool _isOpening;
    /// <summary>
    /// Holds the running close coroutine, or null; it blocks a second close and lets OpenPopup
    /// cancel a close in progress.
    /// </summary>
    IEnumerator Coroutine;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        // Found by name, so the scene needs an object called Canvas before any popup opens.
        canvasTransform = GameObject.Find("Canvas").transform;
    }

    void OpenPopup()
    {
        if (Popup == null)
            return;
        Result = _Enum_Popup_Result._0;
        Popup.transform.SetParent(canvasTransform);
        Popup.transform.SetAsLastSibling();
        Popup.transform.localPosition = Vector3.zero;
        Popup.transform.localScale = Vector3.one * 0.1f;
        // Stopping by name first keeps a previous open animation from running against the new
        // popup; a close still running is stopped too, so it cannot shrink the new one.
        StopCoroutine("Coroutin_OpenPopup_Handler");
        if (Coroutine != null) { StopCoroutine(Coroutine); Coroutine = null; }
        StartCoroutine("Coroutin_OpenPopup_Handler");
	}

    public void _OpenPopup_1_BuySkin(int index_Skin)
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_1_BuySkin);
        Popup.GetComponent<_Popup_1_Agree_2_BuySkin>()
            ._2_Setting(
                _Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Player(index_Skin));
        OpenPopup();
    }

    public void _OpenPopup_2_BonusStar_1_MainScene()
    {
        if (Popup != null)
            Destroy(Popup);
        if (_Number_RewardStar == 0)
            _Number_RewardStar = Random.Range(10, 21);
        Popup = Instantiate(Prefab_Popup_2_BonusStar);
        Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>()._3_SetNumber_BonusStar(_Number_RewardStar);
        // Both bonus-star variants share one prefab and differ only in which child text object is
        // switched on.
        Popup.transform.Find("Text_1_MainScen").gameObject.SetActive(true);
        OpenPopup();
    }

    public void _OpenPopup_2_BonusStar_2_Skin()
    {
        if (Popup != null)
            Destroy(Popup);
        if (_Number_RewardStar == 0)
            _Number_RewardStar = Random.Range(10, 21);
        Popup = Instantiate(Prefab_Popup_2_BonusStar);
        Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>()._3_SetNumber_BonusStar(_Number_RewardStar);
        Popup.transform.Find("Text_2_Skin").gameObject.SetActive(true);
        OpenPopup();
    }

    public void _OpenPopup_4_ChallengeSkin(int index_Skin)
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_4_ChallengeSkin);
        Popup.GetComponent<_Popup_2_ChallengeSkin>()._2_Setting(index_Skin);
        OpenPopup();
    }

    public void _OpenPopup_5_Agree_1_OpenStage()
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_5_Agree);
        Popup.transform.Find("Text_1_OpenStage").gameObject.SetActive(true);
        OpenPopup();
    }

    public void _OpenPopup_6_1_Fail_RemoveAds()
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_6_Exit);
        Popup.transform.Find("Text_1_Fail_RemoveAds").gameObject.SetActive(true);
        OpenPopup();
    }
    public void _OpenPopup_6_2_Fail_Restore()
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_6_Exit);
        Popup.transform.Find("Text_2_Fail_Restore").gameObject.SetActive(true);
        OpenPopup();
    }
    public void _OpenPopup_6_3_Success_Restore()
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_6_Exit);
        Popup.transform.Find("Text_3_Success_Restore").gameObject.SetActive(true);
        OpenPopup();
    }

    public void _OpenPopup_7_ChallengeSkin_Open(int index_Skin, bool EnableExit)
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_7_ChallengeSkin_Open);
		var script = Popup.GetComponent<_Popup_2_ChallengeSkin_1_Open>();
		script._2_Setting(index_Skin);
		if (!EnableExit)
        {
			script._0_Button_Exit.gameObject.SetActive(false);
        }
        OpenPopup();
    }

    public void _OpenPopup_9_ExitGame()
    {
        if (Popup != null)
            Destroy(Popup);
        Popup = Instantiate(Prefab_Popup_9_ExitGame);
        OpenPopup();
    }

    IEnumerator Coroutin_OpenPopup_Handler()
    {
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Disable();
        _Singleton<_Main_Manager_1_Event>._Instance.BlockTouch.color = new Color(0f, 0f, 0f, 0.7f);
        _isOpening = true;
        // Growth is 3 units per second, so going from 0.1 to 1 takes about 0.3 seconds; the scale
        // is then snapped to exactly 1.
        while (Popup.transform.localScale.x < 1f)
        {
            yield return null;
            Popup.transform.localScale += Vector3.one * 3f * Time.deltaTime;
        }
        Popup.transform.localScale = Vector3.one;
        _isOpening = false;
        _Popup Script_Popup = Popup.GetComponent<_Popup>();
        Result = _Enum_Popup_Result._0;
        // Result is reset first so a stale answer from an earlier popup cannot end this polling
        // loop.
        while (Result == _Enum_Popup_Result._0)
        {
            Result = Script_Popup._0_GetResult();
            yield return null;
        }
        // Only the exit result closes the popup here; other results stay in Result for
        // _2_GetResult_YesNo, and the popup is left open.
        if (Result == _Enum_Popup_Result._1_Exit)
            _3_ClosePopup();
    }

    public _Enum_Popup_Result _2_GetResult_YesNo()
    {
        // Returns the answer once: Result is cleared, so a second read gives _0.
        _Enum_Popup_Result result = Result;
        Result = _Enum_Popup_Result._0;
        return result;
    }

    public void _3_ClosePopup()
    {
        // A close already running is not restarted, so repeated close calls cannot stack shrinking
        // animations.
        if (Coroutine != null)
            return;
        if (Popup == null)
            return;
        Coroutine = Coroutin_ClosePopup_Handler();
        StartCoroutine(Coroutine);
    }

    IEnumerator Coroutin_ClosePopup_Handler()
    {
        // Shrinks at the same rate as opening, from 1 down to 0.1, before destroying the popup and
        // restoring touch.
        while (Popup.transform.localScale.x > 0.1f)
        {
            yield return null;
            Popup.transform.localScale -= Vector3.one * 3f * Time.deltaTime;
        }
        Destroy(Popup);
        _Singleton<_Main_Manager_1_Event>._Instance._Event_Touch_Enable();
        _Singleton<_Main_Manager_1_Event>._Instance.BlockTouch.color = Color.clear;
        Coroutine = null;
    }
}
