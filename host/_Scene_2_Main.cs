using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static _Build;

// What one part of the main scene hands to the others (each part fills its own fields).
public partial class _Main_Refs
{
    // The skeleton
    public Transform Canvas;
    public Image BlockScreen, BlockTouch;

    // The menus (_Scene_2_Main_Menu)
    public GameObject Menu_Option, Menu_Skin, Menu_Custom;
    public Slider Slider_Sensitivity;
    public Button Button_Sensitivity_Minus, Button_Sensitivity_Plus;
    public Image Title_Main, Title_Sub_Stage, Title_Sub_Language;

    // The game (_Scene_2_Main_Game)
    public GameObject GameScene, FieldAndPlayer, Field, Joystick, Tutorial, Menu_Pause, Menu_GameOver;
    public GameObject[] Field_Shapes;
    public SpriteRenderer Field_Floor;
    public Image GameOver_Restart_Cover;

    // The world (_Scene_2_Main_World)
    public GameObject World_Background, PlayerAnchor;
    public _Character_Skin_SpriteRenderer PlayerAnchor_Character;
    public SpriteRenderer BG;
}

// The main scene: everything after the intro. Roots in this order, so that Awake and Start of the
// managers come before their users': Managers, Main Camera, EventSystem, World_Background,
// PlayerAnchor, FieldAndPlayer, Canvas, Managers_Event.
public static class _Scene_2_Main
{
    public static void Build()
    {
        _Main_Refs r = new _Main_Refs();
        GameObject managers = Obj("Managers");
        _Scene_2_Main_World.BuildManagers(r, managers.transform);
        _Scene_2_Main_World.BuildCameraAndWorld(r);
        Obj("EventSystem").AddComponent<EventSystem>();
        _Scene_2_Main_Game.BuildField(r);

        RectTransform canvas = UI("Canvas", null, 0, 0, 1080, 1920);
        canvas.gameObject.AddComponent<Canvas>();
        r.Canvas = canvas;
        _Scene_2_Main_Menu.Build(r, canvas);
        _Scene_2_Main_Game.BuildCanvas(r, canvas);
        _Scene_2_Main_Game.BuildDebug(r, canvas);
        r.BlockScreen = Img("BlockScreen", canvas, 0, 0, 1080, 1920, true);
        r.BlockScreen.color = Color.black;
        r.BlockScreen.enabled = false;
        r.BlockTouch = Img("BlockTouch", canvas, 0, 0, 1080, 1920, true);
        r.BlockTouch.color = new Color(0, 0, 0, 0);
        r.BlockTouch.enabled = false;

        Add<_Main_Manager_1_Event>(Obj("Managers_Event"),
            "Enable_Destroy", true, "BlockScreen", r.BlockScreen, "BlockTouch", r.BlockTouch,
            "Hierarchy_Tutorial", r.Tutorial, "Title_Main", r.Title_Main,
            "Title_Sub_Stage", r.Title_Sub_Stage, "Title_Sub_Language", r.Title_Sub_Language);

        _Scene_2_Main_World.Wire(r);
        _Scene_2_Main_Menu.Wire(r);
        _Scene_2_Main_Game.Wire(r);
    }
}
