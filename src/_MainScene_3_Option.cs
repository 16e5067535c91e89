/*
 * Runs the options panel: sound toggles, a store review link, purchase restore, a language
 * carousel and a back button. Start syncs the check marks and the carousel with the saved
 * settings, and Update handles touches each frame. Opening and closing play scale animations of
 * about 0.2 s in coroutines that disable touches through the event manager. checkCor blocks a
 * close request while either animation runs.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using IAP_Name = _Enum_IAP;
using IAP_Status = _Enum_IAP_Status;

public class _MainScene_3_Option : MonoBehaviour
{
    public _Button Button_Effect;
    public _Button Button_BGM;

    public _Button Button_Review;
    /// <summary>
    /// Holds one image per language, with one shown at a time; the array length sets the carousel's
    /// wrap range, and the language switch covers indices 0 to 4.
    /// </summary>
    public Image[] Language_Images;
    public _Button Language_Prev;
    public _Button Language_Next;
    public _Button Button_GoBack;
    public _Button Button_Restore;

    public GameObject Tutorial;

    /// <summary>
    /// Language_index is the shown slot and Language_index_Changed is the requested one; the
    /// mismatch at start makes the first Language call always refresh.
    /// </summary>
    int Language_index = -1, Language_index_Changed = 1; // 처음 -1로 시작

    /// <summary>
    /// True while an open or close animation runs; MenuExit returns early while it is set.
    /// </summary>
    bool checkCor = false;

    [SerializeField] Transform Base;

    /// <summary>
    /// The panel's scale when hidden and when fully open.
    /// </summary>
    float Scale_0 = 0.01f, Scale_1 = 0.9f;

    void Start()
    {
        // The Check image marks a setting as off: it is hidden when the setting is enabled and
        // shown when it is disabled.
        if (_Singleton<_Data>._Instance.Enable_Effect)
        {
            Button_Effect.transform.Find("Check").GetComponent<Image>().enabled = false;
        }
        else
        {
            Button_Effect.transform.Find("Check").GetComponent<Image>().enabled = true;
        }

        if (_Singleton<_Data>._Instance.Enable_BGM)
        {
            Button_BGM.transform.Find("Check").GetComponent<Image>().enabled = false;
        }
        else
        {
            Button_BGM.transform.Find("Check").GetComponent<Image>().enabled = true;
        }
        
        // Maps the saved language to a carousel slot; any other language keeps the default slot 1.
        switch (_Singleton<_Data>._Instance.UserLanguage)
        {
            case SystemLanguage.Korean:
                Language_index_Changed = 0;
                break;

            case SystemLanguage.English:
                Language_index_Changed = 1;
                break;

            case SystemLanguage.ChineseSimplified:
                Language_index_Changed = 2;
                break;

            case SystemLanguage.ChineseTraditional:
                Language_index_Changed = 3;
                break;

            case SystemLanguage.Japanese:
                Language_index_Changed = 4;
                break;
        }

        Language();

        // Setting the saved language again after Language keeps it when it has no slot. For
        // example, a saved French stays French even though the carousel shows slot 1 and Language
        // just set English.
        _Singleton<_Data>._Instance._SetLanguage(_Singleton<_Data>._Instance.UserLanguage);
    }

    void Update()
    {
        Sound();

        if (Button_Review._CheckTouch())
        {
            // Without a connection this returns from Update, so language and back-button handling
            // are skipped for this frame.
            if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection_withPopup())
            {
                return;
            }

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zentelio.dodgearrows");
            _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Setting Rate", "rate tap");
        }

        if (Button_Restore._CheckTouch())
        {
            if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection_withPopup())
            {
                return;
            }

            // A stored Restored key skips the store call and shows the restore-failure popup
            // directly.
            if (!PlayerPrefs.HasKey("Restored"))
            {
                if (_Singleton<_Manager_4_IAP>._Instance._RestorePurchase())
                {
                    _Singleton<_Main_Manager_3_Popup>._Instance._OpenPopup_6_3_Success_Restore();
                    _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Store Restore", "restore noads");
                }
                else
                {
                    _Singleton<_Main_Manager_3_Popup>._Instance._OpenPopup_6_2_Fail_Restore();
                }
            }
            else
            {
                _Singleton<_Main_Manager_3_Popup>._Instance._OpenPopup_6_2_Fail_Restore();
            }
        }

        Language();

        if (Button_GoBack._CheckTouch())
        {
            MenuExit();
        }
    }

    void Sound()
    {
        _Data data = _Singleton<_Data>._Instance;

        if (Button_Effect._CheckTouch())
        {
            Image Icon = Button_Effect.transform.Find("Check").GetComponent<Image>();

            // A true result hides the check mark; a false one shows it and logs an off event.
            if (data._Turn_Effect())
            {
                Icon.enabled = false;
            }
            else
            {
                Icon.enabled = true;
                _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Setting EFX", "efx off");
            }
        }


        if (Button_BGM._CheckTouch())
        {
            Image Icon = Button_BGM.transform.Find("Check").GetComponent<Image>();

            if (data._Turn_BGM())
            {
                Icon.enabled = false;
            }
            else
            {
                Icon.enabled = true;
                _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Menu", "Setting BGM", "bgm off");
            }
        }
    }

    /// <summary>
    /// Prev and Next step the requested slot with wraparound; with five images, Prev from 0 gives 4
    /// and Next from 4 gives 0. Nothing more happens unless the requested slot differs from the
    /// shown one. In that case all images are hidden, the new one is shown, and its language is
    /// set.
    /// </summary>
    void Language()
    {
        if (Language_Prev._CheckTouch())
        {
            Language_index_Changed -= 1;
            if (Language_index_Changed < 0)
            {
                Language_index_Changed += Language_Images.Length;
            }
        }

        if (Language_Next._CheckTouch())
        {
            Language_index_Changed += 1;
            if (Language_index_Changed >= Language_Images.Length)
            {
                Language_index_Changed -= Language_Images.Length;
            }
        }

        if (Language_index == Language_index_Changed)
        {
            return;
        }

        Language_index = Language_index_Changed;

        for (int i = 0; i < Language_Images.Length; i++)
        {
            Language_Images[i].enabled = false;
        }

        Language_Images[Language_index].enabled = true;
        switch (Language_index)
        {
            case 0:
                _Singleton<_Data>._Instance._SetLanguage(SystemLanguage.Korean);
                break;

            case 1:
                _Singleton<_Data>._Instance._SetLanguage(SystemLanguage.English);
                break;

            case 2:
                _Singleton<_Data>._Instance._SetLanguage(SystemLanguage.ChineseSimplified);
                break;

            case 3:
                _Singleton<_Data>._Instance._SetLanguage(SystemLanguage.ChineseTraditional);
                break;

            case 4:
                _Singleton<_Data>._Instance._SetLanguage(SystemLanguage.Japanese);
                break;
        }
    }

    /// <summary>
    /// Each activation stops any running animation, including an unfinished close, and replays the
    /// opening from the hidden scale.
    /// </summary>
    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuOpen");
    }

    /// <summary>
    /// Grows Base linearly from Scale_0 toward Scale_1 at (0.9 − 0.01) / 0.2 = 4.45 per second
    /// times each frame's deltaTime. Because the last step can overshoot or fall short, the scale
    /// is snapped to Scale_1 at the end.
    /// </summary>
    IEnumerator Coroutine_MenuOpen()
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
    /// Ignored while an animation runs, so the back button cannot cut into opening or a close
    /// already under way.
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
    /// Shrinks at the same rate from Scale_1 to Scale_0 and snaps there. Only then does it enable
    /// touches and deactivate the panel, and checkCor is cleared last.
    /// </summary>
    IEnumerator Coroutine_MenuExit()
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
        gameObject.SetActive(false);

        checkCor = false;
    }
}
