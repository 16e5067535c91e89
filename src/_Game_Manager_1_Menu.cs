/*
 * Controls the in-game pause and game-over menus. Start hides both menus. Update checks the pause
 * button only while neither menu is showing. _GameOver shows its menu and reports the game timer
 * to Google Play. When the app loses focus to the background, the pause menu opens unless time is
 * already stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _Game_Manager_1_Menu : _Singleton<_Game_Manager_1_Menu>
{
    _Game_Data data;

    public _Button Button_Pause;
    public GameObject Menu_Pause;
    public GameObject Menu_GameOver;

    private void Start()
    {
        data = _Singleton<_Game_Data>._Instance;

        Menu_Pause.SetActive(false);
        Menu_GameOver.SetActive(false);
    }

    private void Update()
    {
        if (Menu_Pause.activeSelf || Menu_GameOver.activeSelf)
        {
            return;
        }

        Check_Pause();
    }

    void Check_Pause()
    {
        if (!Button_Pause._CheckTouch())
        {
            return;
        }

        Menu_Pause.SetActive(true);
    }

    public void _GameOver()
    {
        Menu_GameOver.SetActive(true);

        _Singleton<_Manager_3_GooglePlay>._Instance._3_Report_Time(data.timer_Game);
    }

    /// <summary>
    /// Only the pausing call acts, and a zero time scale is taken as already paused, so the menu is
    /// not opened over an existing pause.
    /// </summary>
    void OnApplicationPause(bool pause) // HOME 버튼 -> 자동 일시 정지
    {
        if (!pause)
        {
            return;
        }

        if (Time.timeScale == 0f) // 일시 정지 상태
        {
            return;
        }

        Menu_Pause.SetActive(true);
    }
}
