/*
 * A debug menu for swapping the in-game background music. Start builds one hidden button per clip
 * under the toggle button. Pressing the toggle while the menu is hidden pauses game time, disables
 * touch and runs Show_Array_BGM, which slides the toggle left and then raises the buttons into a
 * column. Pressing it again runs Hide_Array_BGM, which reverses both moves and restores time.
 * While the menu is open, a pressed list button replaces the current stage's game clip and
 * restarts the music. Both animations advance on unscaled time, because timeScale is zero while
 * the menu is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Debug_1_BGM : MonoBehaviour
{
    public _Button Button_ShowList;
    public GameObject bg_DebugMenu;
    public GameObject Prefab_Button;
    public AudioClip[] Array_AudioClip_BGM;
    private _Debug_0_Button[] Array_Button_BGM;

    /// <summary>
    /// Interval is the vertical gap between buttons, and Speed is how fast they move in local units
    /// per second.
    /// </summary>
    private float Interval = 150;
    private float Speed = 600;
    private float Scale = 1;

    private Vector3 Posi_ButtonOri = Vector3.zero;

    private void Start()
    {
        bg_DebugMenu.SetActive(false);
        int Length = Array_AudioClip_BGM.Length;
        Array_Button_BGM = new _Debug_0_Button[Length];

        // Shrinks the column to fit in 900 units. For example, 8 clips at 150 need 1200, so Scale
        // is 0.75, Interval 112.5 and Speed 450, which keeps the rise time Interval/Speed at 0.25
        // s.
        if (Length * Interval > 900)
        {
            Scale = 900f / (Length * Interval);
            Interval *= Scale;
            Speed *= Scale;
        }
        for (int i = 0; i < Length; i++)
        {
            Array_Button_BGM[i] = Instantiate(Prefab_Button).GetComponent<_Debug_0_Button>();
            Array_Button_BGM[i].transform.GetChild(0).GetComponent<Text>().text = Array_AudioClip_BGM[i].name;

            Array_Button_BGM[i].transform.SetParent(Button_ShowList.transform);

            Array_Button_BGM[i].transform.localScale = Vector3.one * Scale;
            // Buttons start stacked at the toggle's local origin, which is also where
            // Hide_Array_BGM returns them.
            Array_Button_BGM[i].transform.localPosition = Vector3.zero;

            Array_Button_BGM[i].gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (Button_ShowList._CheckTouch())
        {
            if (!bg_DebugMenu.activeSelf)
            {
                bg_DebugMenu.SetActive(true);
                // Gameplay stops while the menu is open; the coroutines rely on unscaled time so
                // their animation keeps running.
                Time.timeScale = 0;

                // Touch stays disabled until the coroutine finishes and enables it again.
                _Main_Manager_1_Event._Instance._Event_Touch_Disable();

                // Stopping the coroutine of the same name first keeps only one copy of it running.
                StopCoroutine("Show_Array_BGM");
                StartCoroutine("Show_Array_BGM");
            }
            else
            {
                _Main_Manager_1_Event._Instance._Event_Touch_Disable();

                StopCoroutine("Hide_Array_BGM");
                StartCoroutine("Hide_Array_BGM");
            }
        }

        if (!bg_DebugMenu.activeSelf)
        {
            return;
        }

        for (int i = 0; i < Array_Button_BGM.Length; i++)
        {
            if (!Array_Button_BGM[i]._CheckTouch())
            {
                continue;
            }

            // 게임 도중 배경음악 바꾸기
            _Manager_2_Sound._Instance.BGMs_Game[_Singleton<_Data>._Instance.SkinIndex_Stage] = Array_AudioClip_BGM[i];
            _Manager_2_Sound._Instance.RunBGM_Game();

            // Only the first pressed button is handled this frame; the flags of any other pressed
            // buttons stay set for a later frame.
            break;
        }
    }

    private IEnumerator Show_Array_BGM()
    {
        Posi_ButtonOri = Button_ShowList.transform.localPosition;
        // The slide distance is the first button's label width times Scale, so at least one clip
        // must exist.
        RectTransform Rect_Text = Array_Button_BGM[0].transform.GetChild(0).GetComponent<RectTransform>();
        Vector2 Posi = (Vector2)Posi_ButtonOri - new Vector2(Rect_Text.rect.width, 0) * Scale;
        while (Button_ShowList.transform.localPosition.x > Posi.x)
        {
            yield return null;
            Button_ShowList.transform.localPosition -= Vector3.right * Speed * Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
        }
        // Snaps to the exact target x, because the last frame's step overshoots it.
        Button_ShowList.transform.localPosition = new Vector3(Posi.x, Button_ShowList.transform.localPosition.y, 0);

        int Length = Array_Button_BGM.Length;

        for (int i = 0; i < Length; i++)
        {
            Array_Button_BGM[i].gameObject.SetActive(true);
            // Labels stay hidden while the buttons move and appear only when each button is in
            // place.
            Array_Button_BGM[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        float timer = 0;
        
        // Button i moves at (i+1)·Speed, so every button reaches i+1 intervals at the same moment,
        // Interval/Speed. With 150 and 600 this takes 0.25 s and puts button 2 at 450.
        while (timer < Interval / Speed)
        {
            yield return null;
            float dTime = Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
            for (int i = 0; i < Length; i++)
            {
                Array_Button_BGM[i].transform.localPosition += Vector3.up * (i + 1) * Speed * dTime;
            }
            timer += dTime;
        }

        for (int i = 0; i < Length; i++)
        {
            // Snapping removes the overshoot left by the last frame of the loop.
            Array_Button_BGM[i].transform.localPosition = Vector3.up * Interval * (i + 1);
            Array_Button_BGM[i].transform.GetChild(0).gameObject.SetActive(true);
        }

        _Main_Manager_1_Event._Instance._Event_Touch_Enable();
    }

    private IEnumerator Hide_Array_BGM()
    {
        int Length = Array_Button_BGM.Length;

        for (int i = 0; i < Length; i++)
        {
            Array_Button_BGM[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        // Runs the rise in reverse over the same Interval/Speed time.
        float timer = Interval / Speed;

        while (timer > 0)
        {
            yield return null;
            float dTime = Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
            for (int i = 0; i < Length; i++)
            {
                Array_Button_BGM[i].transform.localPosition -= Vector3.up * (i + 1) * Speed * dTime;
            }
            timer -= dTime;
        }

        for (int i = 0; i < Length; i++)
        {
            Array_Button_BGM[i].transform.localPosition = Vector3.zero;
            Array_Button_BGM[i].gameObject.SetActive(false);
        }

        // The toggle slides back only after the column has collapsed.
        while (Button_ShowList.transform.localPosition.x < Posi_ButtonOri.x)
        {
            yield return null;
            Button_ShowList.transform.localPosition += Vector3.right * Speed * Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
        }

        Button_ShowList.transform.localPosition = Posi_ButtonOri;

        // Normal time returns and the menu closes only here, so until this point Update still
        // treats the menu as open.
        Time.timeScale = 1;
        bg_DebugMenu.SetActive(false);
        _Main_Manager_1_Event._Instance._Event_Touch_Enable();
    }
}
