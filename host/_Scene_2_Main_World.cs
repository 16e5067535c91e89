/*
 * Builds the main scene's managers, popup and background-object prefabs, camera and background
 * world in code. BuildManagers makes the managers and keeps three of them in statics.
 * BuildCameraAndWorld fills the background-object manager's spawn points, adds the character and
 * makes the camera, so it must follow BuildManagers. Wire runs last: it passes _Main_Refs entries
 * filled by other builders (menus, field, joystick, canvas) to the managers and the camera. Each
 * popup builder makes a panel carrying a popup script, its buttons and its value fields.
 */
using UnityEngine;
using UnityEngine.UI;
using static _Build;

// The main scene's managers with their popup and background-object prefabs, the camera, the
// background world and the big background character.
public static class _Scene_2_Main_World
{
    /// <summary>
    /// Set in the two build methods and read by later steps and Wire. They stay null until those
    /// steps run.
    /// </summary>
    static _Main_Manager_2_Background background;
    static _Main_Manager_4_Object objects;
    static _Main_Manager_6_BackgroundObject backgroundObjects;
    static _Main_Camera mainCamera;

    public static void BuildManagers(_Main_Refs r, Transform managers)
    {
        background = Add<_Main_Manager_2_Background>(Obj("_Main_Manager_2_Background", managers), "Enable_Destroy", true);
        // The two challenge prefabs come from one builder, and only the open one gets an agree
        // button.
        Add<_Main_Manager_3_Popup>(Obj("_Main_Manager_3_Popup", managers), "Enable_Destroy", true,
            "Prefab_Popup_1_BuySkin", BuySkin(), "Prefab_Popup_2_BonusStar", BonusStar(),
            "Prefab_Popup_4_ChallengeSkin", Challenge("P_Popup_4_ChallengeSkin", false), "Prefab_Popup_5_Agree", Agree(),
            "Prefab_Popup_6_Exit", Exit(), "Prefab_Popup_7_ChallengeSkin_Open", Challenge("P_Popup_7_ChallengeSkin_Open", true),
            "Prefab_Popup_9_ExitGame", ExitGame());
        objects = Add<_Main_Manager_4_Object>(Obj("_Main_Manager_4_Object", managers), "Enable_Destroy", true);
        Obj("_Main_Manager_5_Mobile_BackButton", managers).AddComponent<_Main_Manager_5_Mobile_BackButton>();

        // Background object prefabs, one kind per stage.
        GameObject dock = Spr("P_Dock", null, 0, 0, 240, 120).gameObject;
        dock.AddComponent<_Main_bgObj_2_Dock>();
        GameObject[] fish = new GameObject[2];
        // Two fish prefabs, each with four frames stacked 0.1 apart on y (0, 0.1, 0.2, 0.3).
        for (int i = 0; i < 2; i++)
        {
            fish[i] = Obj("P_Fish_" + i);
            for (int k = 0; k < 4; k++) Spr("Frame_" + k, fish[i].transform, 0, 0.1f * k, 100, 80);
            // Display and interval values of 2 and 3 go into the fish script's timing fields.
            Add<_Main_bgObj_1_Fish>(fish[i], "Time_Display", 2f, "Time_Interval", 3f);
        }
        GameObject bird = Spr("P_Bird", null, 0, 0, 60, 40).gameObject;
        bird.AddComponent<_Main_bgObj_0_Bird>();
        GameObject penguin = Obj("P_Penguin");
        Spr("Body", penguin.transform, 0, 0, 80, 100);
        Add<_Main_bgObj_3_Penguin>(penguin, "Speed", 5f, "Angle", 30f);
        GameObject light = Spr("P_Light", null, 0, 0, 40, 40).gameObject;
        light.AddComponent<_Main_bgObj_4_Light>();
        GameObject meteor = Obj("P_Meteor");
        SpriteRenderer trail = Spr("Meteor", meteor.transform, 0, 0, 40, 160);
        Add<_Main_bgObj_5_Meteor>(meteor, "Trf", trail.transform, "SpRend", trail);
        foreach (GameObject p in new[] { dock, fish[0], fish[1], bird, penguin, light, meteor }) StandIn.Prefab(p);

        // Gets the seven prefabs plus the bird spawn values 6 and 5. Its spawn points are added
        // later in BuildCameraAndWorld.
        backgroundObjects = Add<_Main_Manager_6_BackgroundObject>(Obj("_Main_Manager_6_BackgroundObject", managers), "Enable_Destroy", true,
            "Prefab_0_Dock", dock, "Prefab_1_Fish", fish, "Prefab_2_Bird", bird, "Prefab_3_Penguin", penguin,
            "Prefab_4_Light", light, "Prefab_5_Meteor", meteor, "SpawnBird_TimeInterval", 6f, "SpawnBird_Number", 5);
    }

    public static void BuildCameraAndWorld(_Main_Refs r)
    {
        Camera cam = Obj("Main Camera").AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.orthographicSize = 9.6f;

        // The background and the spawn points of its animated objects.
        r.World_Background = Obj("World_Background");
        r.BG = Spr("BG", r.World_Background.transform, 0, 0, 1080, 1920, -100);
        Transform points = Obj("Points", r.World_Background.transform).transform;
        SpriteRenderer mask = Spr("Penguin_Mask", points, 0, -9.5f, 800, 200, -85);
        SpriteRenderer water = Spr("Penguin_Water", points, 2, -8.5f, 200, 120, -85);
        // The penguin's mask and water sprites start off.
        mask.gameObject.SetActive(false);
        water.gameObject.SetActive(false);
        // Flat (x, y) pairs read at 2i and 2i + 1. Light_5 sits at (1, 9) and Meteor_2 at (1.5,
        // 10). Each array must hold twice its loop count.
        float[] lights = { -4, 8, 3, 7, -2, 5.5f, 4.5f, 4, -4.5f, 2, 1, 9 }, meteors = { 3, 9, 5, 7.5f, 1.5f, 10 };
        GameObject[] light = new GameObject[6], meteor = new GameObject[3];
        for (int i = 0; i < 6; i++) light[i] = Obj("Light_" + i, points, lights[2 * i], lights[2 * i + 1]);
        for (int i = 0; i < 3; i++) meteor[i] = Obj("Meteor_" + i, points, meteors[2 * i], meteors[2 * i + 1]);
        // Gives the background-object manager every spawn and path point built here, so
        // backgroundObjects must already exist.
        Set(backgroundObjects, "Hierarchy_SpawnPosition_Bird", Obj("Bird_Spawn", points, 12, 6.5f),
            "Hierarchy_SpawnPosition_Fish0", Obj("Fish0", points, -2.5f, -6.5f), "Hierarchy_SpawnPosition_Fish1", Obj("Fish1", points, 2.5f, -7.5f),
            "Hierarchy_Dock_Point0", Obj("Dock_Point0", points, -4, -8.2f), "Hierarchy_Dock_Point1", Obj("Dock_Point1", points, 4, -8.2f),
            "Hierarchy_Penguin_Point_Sliding", Obj("Penguin_Sliding", points, 7, -7), "Hierarchy_Penguin_Point_Diving", Obj("Penguin_Diving", points, 2, -7.5f),
            "Hierarchy_Penguin_Mask", mask.gameObject, "Hierarchy_Penguin_Water", water.gameObject,
            "Hierarchy_SpawnPositions_Light", light, "Hierarchy_Meteor_Start", meteor);

        // The big background character (not under the background: the camera scales both).
        r.PlayerAnchor = Obj("PlayerAnchor", null, 0, -7.3f);
        // The character is placed under PlayerAnchor at scale 1.
        r.PlayerAnchor_Character = Character("Character", r.PlayerAnchor.transform, 1f);
        // The background manager gets the character and the BG renderer now. Its field parts come
        // in Wire.
        Set(background, "_Skin_Player", r.PlayerAnchor_Character, "SpRend_BG", r.BG);
        // The camera gets the background and anchor transforms. The canvas is added in Wire.
        mainCamera = Add<_Main_Camera>(cam.gameObject, "Background", r.World_Background.transform, "PlayerAnchor", r.PlayerAnchor.transform);
    }

    /// <summary>
    /// Runs after the menu, game and field parts have filled their _Main_Refs entries, since these
    /// calls only pass those entries on.
    /// </summary>
    public static void Wire(_Main_Refs r)
    {
        Set(background, "Hierarchy_Field_Component", r.Field_Shapes, "SpRend_Field", r.Field_Floor);
        Set(objects, "_MainScene_Menu_Option", r.Menu_Option, "_MainScene_Menu_Skin", r.Menu_Skin, "_MainScene_Menu_Custom", r.Menu_Custom,
            "_Game_Joystick", r.Joystick, "_Game_Menu_Pause", r.Menu_Pause, "_Game_Menu_GameOver", r.Menu_GameOver,
            "_Game_Posi_Background", r.World_Background, "_Game_Posi_Background_SelectedSkin", r.PlayerAnchor,
            "_Game_Field", r.Field, "_Main_BlockScene", r.BlockScreen, "_Main_BlockTouch", r.BlockTouch);
        // The explicit cast throws if r.Canvas is not a RectTransform.
        Set(mainCamera, "Hierarchy_Canvas", (RectTransform)r.Canvas);
    }

    // ---- small builders ----

    static Transform Panel(string name, float h = 760) => Img(name, null, 0, 0, 900, h, true).transform;

    /// <summary>
    /// Hides the image and returns it, so it can wrap Img inline.
    /// </summary>
    static Image Off(Image i)
    {
        i.gameObject.SetActive(false);
        return i;
    }

    // ---- popup prefabs (root = panel with the popup script; Text_* are direct children, off) ----

    static GameObject BuySkin()
    {
        Transform p = Panel("P_Popup_1_BuySkin");
        Img("Text", p, 0, 220, 700, 120);
        Img("Star", p, -160, 40, 100, 100);
        _Value pay = Val("Value_Pay", p, 0, 40, 300, 84);
        // Agree, exit and payment value, with IsExitGamePopup false like every popup but ExitGame.
        Add<_Popup_1_Agree_2_BuySkin>(p.gameObject, "_1_Button_Agree", Btn<_Button_Rect>("Button_Agree", p, 0, -220, 420, 140),
            "_0_Button_Exit", Btn<_Button_CirCle>("Button_Exit", p, 400, 330, 120, 120), "IsExitGamePopup", false, "_2_Value_Pay", pay);
        return StandIn.Prefab(p.gameObject);
    }

    static GameObject BonusStar()
    {
        Transform p = Panel("P_Popup_2_BonusStar");
        Off(Img("Text_1_MainScen", p, 0, 220, 700, 120));
        Off(Img("Text_2_Skin", p, 0, 220, 700, 120));
        Img("Star", p, -160, 40, 100, 100);
        _Value stars = Val("Value_BonusStar", p, 0, 40, 300, 84);
        _Button_Rect agree = Btn<_Button_Rect>("Button_Agree", p, 0, -220, 420, 140);
        // A 50% black cover over the agree button, disabled at first. The cool-down timer sits on
        // the same button.
        Image cover = Img("Cover", agree.transform, 0, 0, 420, 140);
        cover.color = new Color(0f, 0f, 0f, 0.5f);
        cover.enabled = false;
        _Timer cool = Timer("Timer_CoolDown", agree.transform, 0, 0);
        Add<_Popup_1_Agree_1_RewardVideo_2_Star>(p.gameObject, "_1_Button_Agree", agree,
            "_0_Button_Exit", Btn<_Button_CirCle>("Button_Exit", p, 400, 330, 120, 120), "IsExitGamePopup", false,
            "_2_Timer_CoolDown", cool, "_2_Image_AgreeButton", agree.GetComponent<Image>(), "_2_Image_Cover", cover, "_3_Value_BonusStar", stars);
        return StandIn.Prefab(p.gameObject);
    }

    // The challenge skin popup: the skin, "progress / goal" on a bar, one caption per challenge.
    static GameObject Challenge(string name, bool open)
    {
        // Taller than the default 760 panel, to fit skin, bar and captions.
        Transform p = Panel(name, 1000);
        RectTransform skin = UI("Skin", p, 0, 200, 300, 300);
        Image body = Img("Photo_Body", skin, 0, 0, 300, 300);
        Image mask = Img("Mask", skin, 0, 20, 220, 220);
        // The mask clips the photo without drawing its own image.
        mask.gameObject.AddComponent<Mask>().showMaskGraphic = false;
        Image photo = Img("Photo", mask.transform, 0, 0, 220, 220);
        Image main = Img("MainImage", skin, 0, 0, 256, 256);
        Image cover = Img("Photo_Cover", skin, 0, 20, 220, 220);
        cover.enabled = false;
        _Character_Skin_Canvas skinScript = Add<_Character_Skin_Canvas>(skin.gameObject,
            "Mask", mask.gameObject, "Photo_Body", body, "MainImage", main, "Photo", photo, "Photo_Cover", cover);
        Transform progress = UI("Progress", p, 0, -60, 640, 60);
        Img("Back", progress, 0, 0, 640, 60);
        Image bar = Img("Bar", progress, -320, 0, 640, 60);
        // Left pivot at x -320, the left edge of the 640-wide Back, so the bar fills from the
        // left.
        bar.rectTransform.pivot = new Vector2(0f, 0.5f);
        Text text = Txt("Text", progress, 0, 0, "", 600, 60);
        text.alignment = TextAnchor.MiddleCenter;
        Transform captions = UI("Captions", p, 0, -180, 760, 100);
        // Eleven captions named Caption_00 to Caption_10, all disabled.
        Image[] caption = new Image[11];
        for (int i = 0; i < 11; i++)
        {
            caption[i] = Img("Caption_" + i.ToString("00"), captions, 0, 0, 760, 100);
            caption[i].enabled = false;
        }
        // Fields shared by both variants. The open variant also gets its agree button through Set
        // after Add.
        object[] fields = { "_Skin", skinScript, "_2_Text_inProgressBar", text, "_2_Image_ProgressBar", bar, "_2_Text_Language", caption };
        if (open) Set(Add<_Popup_2_ChallengeSkin_1_Open>(p.gameObject, fields), "_1_Button_Agree", Btn<_Button_Rect>("Button_Agree", p, 0, -360, 420, 140));
        else Add<_Popup_2_ChallengeSkin>(p.gameObject, fields);
        // Finds the script just added as a _Popup. This relies on both variants being _Popup
        // types.
        Set(p.GetComponent<_Popup>(), "_0_Button_Exit", Btn<_Button_CirCle>("Button_Exit", p, 400, 450, 120, 120));
        return StandIn.Prefab(p.gameObject);
    }

    static GameObject Agree()
    {
        Transform p = Panel("P_Popup_5_Agree");
        Off(Img("Text_1_OpenStage", p, 0, 150, 700, 160));
        Add<_Popup_1_Agree>(p.gameObject, "_1_Button_Agree", Btn<_Button_Rect>("Button_Agree", p, 0, -220, 420, 140),
            "_0_Button_Exit", Btn<_Button_CirCle>("Button_Exit", p, 400, 330, 120, 120), "IsExitGamePopup", false);
        return StandIn.Prefab(p.gameObject);
    }

    static GameObject Exit()
    {
        Transform p = Panel("P_Popup_6_Exit");
        foreach (string t in new[] { "Text_1_Fail_RemoveAds", "Text_2_Fail_Restore", "Text_3_Success_Restore" }) Off(Img(t, p, 0, 120, 700, 240));
        // Only the base popup script, with a rectangular button as its exit and no agree button.
        Add<_Popup>(p.gameObject, "_0_Button_Exit", Btn<_Button_Rect>("Button_Exit", p, 0, -220, 420, 140));
        return StandIn.Prefab(p.gameObject);
    }

    static GameObject ExitGame()
    {
        Transform p = Panel("P_Popup_9_ExitGame");
        Img("Text", p, 0, 150, 700, 200);
        // Yes is wired as agree and No as exit. Only this popup sets IsExitGamePopup to true.
        Add<_Popup_1_Agree>(p.gameObject, "_1_Button_Agree", Btn<_Button_Rect>("Button_Yes", p, -200, -220, 320, 140),
            "_0_Button_Exit", Btn<_Button_Rect>("Button_No", p, 200, -220, 320, 140), "IsExitGamePopup", true);
        return StandIn.Prefab(p.gameObject);
    }
}
