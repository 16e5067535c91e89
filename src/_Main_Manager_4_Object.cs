/*
 * Holds scene references to the main-menu panels, game menus, field, joystick and blocking images
 * so other scripts can reach them through the singleton instance; it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _Main_Manager_4_Object : _Singleton<_Main_Manager_4_Object>
{
    public GameObject _MainScene_Menu_Option;
    public GameObject _MainScene_Menu_Shop;
    public GameObject _MainScene_Menu_Skin;
    public GameObject _MainScene_Menu_Custom;
    public GameObject _Game_Menu_Pause;
    public GameObject _Game_Menu_GameOver;
    public GameObject _Game_Posi_Background;
    public GameObject _Game_Posi_Background_SelectedSkin;
    public GameObject _Game_Field;
    public GameObject _Game_Joystick;

    public Image _Main_BlockScene;
    public Image _Main_BlockTouch;
}
