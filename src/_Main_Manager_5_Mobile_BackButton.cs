/*
 * Handles the mobile back button (Escape) each frame by closing the topmost open layer. It checks
 * in a fixed order: the no-internet popup, then any popup from _Main_Manager_3_Popup, then the
 * game scene's pause and game-over menus, then the main scene's option, skin and custom menus. If
 * none of these is open, it opens the exit-game popup. Each branch returns, so one press acts on
 * one layer only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _Main_Manager_5_Mobile_BackButton : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == false)
            return;

        // If DisableInternet
        {
            var internetPopup = _Singleton<_Manager_9_CheckInternet>._Instance.Background;
            if (internetPopup != null && internetPopup.activeSelf)
            {
                // Setting Exit lets the internet checker close its own popup; nothing below runs.
                _Singleton<_Manager_9_CheckInternet>._Instance.Result = _Enum_Popup_Result._1_Exit;
                return;
            }
        }

        if (_Singleton<_Main_Manager_3_Popup>._Instance.Popup != null)
        {
            // Escape is ignored while the popup is still growing; setting Exit lets the open
            // coroutine close it.
            if (_Singleton<_Main_Manager_3_Popup>._Instance._isOpening == false)
                _Singleton<_Main_Manager_3_Popup>._Instance.Result = _Enum_Popup_Result._1_Exit;
            return;
        }

        GameObject Field = _Singleton<_MainScene_1_Data>._Instance.gameObject;
        // If This Scene is Field (Game Scene)
        if (Field.activeSelf == false)
        {
            _Game_Manager_1_Menu GameData = _Singleton<_Game_Manager_1_Menu>._Instance;
            if (GameData == null)
                return;
            if(GameData.Menu_Pause.activeSelf)
            {
                GameData.Menu_Pause.GetComponent<_Game_Menu_Pause>()._Continue();
            }
            else if(GameData.Menu_GameOver.activeSelf)
            {
                _Game_Menu_GameOver_0 GameScript = GameData.Menu_GameOver.GetComponent<_Game_Menu_GameOver_0>();
                // A visible Review panel is closed first; only a second press leaves to the main
                // scene.
                if (GameScript.Review.activeSelf)
                    GameScript.Review.SetActive(false);
                else
                    GameScript.Button_GoToMain();
            }
            else
            {
                // With time stopped, Escape opens no pause menu.
                if (Time.timeScale == 0f)
                    return;
                GameData.Menu_Pause.SetActive(true);
            }
            return;
        }

        // If This Scene is Menu (Menu Scene)
        _Main_Manager_4_Object MenuData = _Singleton<_Main_Manager_4_Object>._Instance;
        if (MenuData == null)
            return;
        if(MenuData._MainScene_Menu_Option.activeSelf)
        {
            _MainScene_3_Option Script = MenuData._MainScene_Menu_Option.GetComponent<_MainScene_3_Option>();
            if (Script.Tutorial.activeSelf)
                Script.Tutorial.SetActive(false);
            else
                Script.MenuExit();
        }
        else if(MenuData._MainScene_Menu_Skin.activeSelf)
        {
            _MainScene_Skin_0 Script = MenuData._MainScene_Menu_Skin.GetComponent<_MainScene_Skin_0>();
            // Nested theme popups are checked innermost first, by whether each popup's parent
            // object is active.
            if(Script.Popup_Theme_BonusStar.transform.parent.gameObject.activeSelf)
                Script._Button_Theme_Video_BonusStar_Exit();
            else if (Script.Popup_Theme_YesNo.transform.parent.gameObject.activeSelf)
                Script._Button_Theme_Buy_No();
            else if (Script.Popup_Theme.transform.parent.gameObject.activeSelf)
                Script._Button_Exit();
            else Script.MenuExit();
        }
        else if(MenuData._MainScene_Menu_Custom.activeSelf)
        {
            _MainScene_Custom_0 Script = MenuData._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
            Script.MenuExit();
        }
        else
        {
            // Same time-scale guard as in game: with time stopped, no exit popup opens.
            if (Time.timeScale == 0f)
                return;
            _Singleton<_Main_Manager_3_Popup>._Instance._OpenPopup_9_ExitGame();
        }
    }
}
