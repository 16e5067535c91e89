using UnityEngine;
using UnityEngine.UI;
using static _Build;

// What the game part keeps for its own wiring.
public partial class _Main_Refs
{
    /// <summary>
    /// Kept so Wire can reach these game objects after everything is built.
    /// </summary>
    public _Game_Manager_2_Arrow Game_Arrows;
    public _Game_Player_1_Data Game_Player;
    public _Game_Player_3_JoystickPad Game_Pad;
    public _Slider_Sensitivity Game_Sensitivity;
}

// The game: the world field with the player, arrows and items (100 px a unit, field radius 4.6),
// and its canvas part: HUD, joystick, tutorial, pause and game-over menus, and the debug tools.
public static class _Scene_2_Main_Game
{
    /// <summary>
    /// 60% black, shared by the pause, game-over, review and debug dims.
    /// </summary>
    static readonly Color Dim = new Color(0f, 0f, 0f, 0.6f);

    public static void BuildField(_Main_Refs r)
    {
        r.FieldAndPlayer = Obj("FieldAndPlayer");
        Transform root = r.FieldAndPlayer.transform;

        // The floor, the six stage outlines (the background manager shows one) and the mask the
        // passer-by walks out of.
        r.Field = Obj("Field", root);
        // 940 px is 9.4 units across at 100 px a unit.
        r.Field_Floor = Spr("Floor", r.Field.transform, 0, 0, 940, 940);
        // Six floor sprites, one per stage, picked by the stage skin.
        Add<_Image_SpriteRender>(r.Field_Floor.gameObject, "Type", _Image.Type_Skin.Stage, "Prefabs_Sprite", Arts("Floor", 6, 940, 940));
        r.Field_Shapes = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            r.Field_Shapes[i] = Spr("Shape_" + i, r.Field.transform, 0, 0, 960, 960).gameObject;
            // Only the first outline shows at build.
            r.Field_Shapes[i].SetActive(i == 0);
        }
        // The 950 px mask sits between the 940 px floor and the 960 px outlines.
        Obj("FieldMask", r.Field.transform).AddComponent<SpriteMask>().sprite = Art("FieldMask", 950, 950);

        // The border: a ring (radius 6.3 to 7.5, outside the 5.52 spawn ring) as one polygon.
        GameObject border = Obj("Border", root);
        border.AddComponent<_Game_arrow_5_CheckOut>();
        PolygonCollider2D ring = border.AddComponent<PolygonCollider2D>();
        ring.isTrigger = true;
        // 33 points go round the outer circle, then 33 come back round the inner one, so one
        // polygon outlines the ring.
        Vector2[] points = new Vector2[66];
        for (int i = 0; i <= 32; i++)
        {
            // Steps are PI/16 (11.25°). i = 0 and i = 32 meet at angle 0, which closes the seam
            // between the two circles.
            Vector2 d = new Vector2(Mathf.Cos(i * Mathf.PI / 16f), Mathf.Sin(i * Mathf.PI / 16f));
            points[i] = d * 7.5f;
            // Inner points fill from the end, so the inner circle runs the opposite way.
            points[65 - i] = d * 6.3f;
        }
        ring.points = points;

        // The player: the items check the tag on the collider's parent.
        GameObject player = Obj("Player", root);
        player.tag = "Player";
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        // Kinematic, because scripts move the player, and the body lets its trigger collider
        // report hits.
        body.isKinematic = true;
        PolygonCollider2D col = Obj("Collider", player.transform).AddComponent<PolygonCollider2D>();
        col.isTrigger = true;
        Vector2[] octagon = new Vector2[8];
        // Eight corners 45° apart, each 0.35 units (35 px) from the centre.
        for (int i = 0; i < 8; i++) octagon[i] = new Vector2(Mathf.Cos(i * Mathf.PI / 4f), Mathf.Sin(i * Mathf.PI / 4f)) * 0.35f;
        col.points = octagon;
        _Character_Skin_SpriteRenderer skin = Character("Skin", player.transform, 0.35f);
        // The skin's first child gets the main-sprite script.
        skin.transform.GetChild(0).gameObject.AddComponent<_Game_Player_2_MainSprite>();
        GameObject shield = Spr("Effect_Shield", player.transform, 0, 0, 120, 120).gameObject;
        shield.AddComponent<_Game_Player_Update_2_Shield>();
        // The shield starts hidden.
        shield.SetActive(false);
        r.Game_Player = Add<_Game_Player_1_Data>(player, "Child_Effect_Shield", shield, "Col", col, "rigid2D", body, "_Skin", skin,
            "Sound_Item_Potion", Sound("Sound_Potion", player.transform, 1f), "Scale_Ori", Vector3.one);
        Add<_Game_Player_Update_1_ETC>(player, "TRF", player.transform);

        // The arrows: the prefab and a pool of inactive clones, out.
        GameObject managers = Obj("GameManagers", root);
        GameObject arrow = ArrowPrefab();
        GameObject pool = Obj("ArrowPool", root);
        // 200 arrows are made up front, named Arrow_000 to Arrow_199. Each one starts marked out
        // and inactive.
        for (int i = 0; i < 200; i++)
        {
            GameObject a = Object.Instantiate(arrow, pool.transform);
            a.name = "Arrow_" + i.ToString("000");
            a.GetComponent<_Game_Arrow_1_Data>().isOut = true;
            a.SetActive(false);
        }
        r.Game_Arrows = Add<_Game_Manager_2_Arrow>(managers, "Enable_Destroy", true, "Prefab_Arrow", arrow, "Hierarchy_Pool_Arrow", pool);

        // Stars and items, hidden until the passer-by drops them.
        Transform items = Obj("Items", root).transform;
        GameObject gold = Star(items, "Star_Gold", 30), silver = Star(items, "Star_Silver", 20), bronze = Star(items, "Star_Bronze", 10);

        SpriteRenderer iceSprite = Spr("Effect_Ice", root, 0, 0, 560, 560);
        GameObject ice = iceSprite.gameObject;
        CircleCollider2D iceCol = ice.AddComponent<CircleCollider2D>();
        iceCol.isTrigger = true;
        // The trigger reaches 0.6 units, well inside the 560 px (5.6-unit) sprite.
        iceCol.radius = 0.6f;
        Transform[] masks = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject turn = Obj("Mask_" + i, ice.transform);
            // Six masks 60° apart cover the full turn, in Mask order 0 to 5.
            turn.transform.localEulerAngles = new Vector3(0, 0, 60 * i);
            GameObject piece = Obj("Piece", turn.transform);
            piece.AddComponent<SpriteMask>().sprite = Art("IceMask", 340, 340);
            masks[i] = piece.transform;
        }
        Add<_Game_Item_2_Ice_1_Effect>(ice, "Coll", iceCol, "SpRend", iceSprite, "Mask", masks);

        GameObject laser = Obj("Effect_Laser", root);
        laser.AddComponent<Rigidbody2D>().isKinematic = true;
        SpriteRenderer laserStart = Spr("Laser_Start", laser.transform, 0, 0, 100, 100);
        Transform anchorLaser = Obj("Anchor_Laser", laser.transform).transform;
        Spr("Beam", anchorLaser, 0, 5, 60, 1000);
        Transform anchorCol = Obj("Anchor_Collider", laser.transform).transform;
        // A y scale of 0 flattens the beam collider to nothing, so it hits nothing until that
        // scale is raised.
        anchorCol.localScale = new Vector3(1, 0, 1);
        BoxCollider2D beam = Obj("Beam_Collider", anchorCol).AddComponent<BoxCollider2D>();
        beam.isTrigger = true;
        // 0.6 × 10 units matches the 60 × 1000 px beam, and the offset of 5 puts the box's base at
        // the anchor.
        beam.size = new Vector2(0.6f, 10f);
        beam.offset = new Vector2(0f, 5f);
        GameObject anchorMask = Obj("Anchor_Mask", laser.transform);
        anchorMask.AddComponent<SpriteMask>().sprite = Art("LaserMask", 100, 1000);
        Animator[] sides = new Animator[4];
        for (int i = 0; i < 4; i++)
        {
            // Four side animators, all hidden at first.
            sides[i] = Spr("Side_" + i, laser.transform, 0, 1, 100, 100).gameObject.AddComponent<Animator>();
            sides[i].gameObject.SetActive(false);
        }
        Add<_Game_Item_5_Laser_1_Effect>(laser, "Laser_Start", laserStart, "Laser_Side", sides, "Anchor_Laser", anchorLaser,
            "Anchor_Collider", anchorCol, "Anchor_Mask", anchorMask.transform,
            "Sound_Show", Sound("Sound_Show", laser.transform, 1f), "Sound_Laser", Sound("Sound_Laser", laser.transform, 2f));

        // Shield and potion have no effect object. Ice and laser pass the component built above
        // into their Effect field.
        GameObject shieldItem = Item<_Game_Item_3_Shield>(items, "Item_Shield", null), potion = Item<_Game_Item_4_Imortal>(items, "Item_Potion", null);
        GameObject iceItem = Item<_Game_Item_2_Ice>(items, "Item_Ice", ice.GetComponent<_Game_Item_2_Ice_1_Effect>());
        GameObject laserItem = Item<_Game_Item_5_Laser>(items, "Item_Laser", laser.GetComponent<_Game_Item_5_Laser_1_Effect>());
        ice.SetActive(false);
        laser.SetActive(false);

        // The passer-by who drops them.
        GameObject other = Obj("Other", root);
        _Character_Skin_SpriteRenderer otherSkin = Character("Skin", other.transform, 0.35f);
        other.SetActive(false);
        Add<_Game_Manager_3_Item>(managers, "Enable_Destroy", true, "_1_Star_Gold", gold, "_2_Star_Slivor", silver, "_3_Star_Bronze", bronze,
            "_Item_1_Shield", shieldItem, "_Item_2_Potion", potion, "_Item_3_Ice", iceItem, "_Item_3_Ice_1_Effect", ice,
            "_Item_4_Laser", laserItem, "_Item_4_Laser_1_Effect", laser,
            "_Persent_int_1_Gold", 1, "_Persent_int_2_Silvor", 3, "_Persent_int_3_Bronze", 6, "Other_Skin", otherSkin, "Other", other);
        Add<_Game_Manager_4_Star>(managers, "Enable_Destroy", true);
    }

    public static void BuildCanvas(_Main_Refs r, Transform canvas)
    {
        RectTransform scene = UI("GameScene", canvas, 0, 0, 1080, 1920);
        r.GameScene = scene.gameObject;

        // 0, 1: the HUD (timer mm:ss:cc, held stars); 2: the full-screen joystick.
        _Timer timer = Timer("HUD_Timer", scene, 60, 830, true);
        RectTransform hold = UI("HUD_HoldStar", scene, -450, 830, 260, 60);
        Img("StarIcon", hold, 0, 0, 60, 60);
        _Value holdValue = Value("Value", hold, 40, 0, 200, 60);

        Image joystick = Img("Joystick", scene, 0, 0, 1080, 1920, true);
        // Clear but full-screen, so a touch anywhere lands on the joystick.
        joystick.color = Color.clear;
        RectTransform pad = UI("Pad", joystick.transform, 0, -500, 100, 100);
        // Built at 100 px and scaled 5×, so the pad shows at 500 px and the stick at 200 px.
        pad.localScale = Vector3.one * 5f;
        Img("imgBackG", pad, 0, 0, 100, 100);
        Image stick = Img("imgStick", pad, 0, 0, 40, 40);
        r.Joystick = joystick.gameObject;
        r.Game_Sensitivity = Add<_Slider_Sensitivity>(r.Joystick, "Trf_Joystick_Pad", pad, "Trf_Joystick_Stick", stick.transform);
        r.Game_Pad = Add<_Game_Player_3_JoystickPad>(r.Joystick, "Child_Joystick", pad.gameObject);

        // 3, 4: the pause button and the debug pattern list (its 16 children pick formations 1..16).
        _Button pause = Btn<_Button_CirCle>("Button_Pause", scene, 440, 830, 140, 140);
        _Button list = Btn<_Button_Rect>("Debug_PatternList", scene, -470, 700, 80, 80);
        for (int i = 0; i < 16; i++)
            Btn<_Button_Rect>("Pattern_" + (i + 1).ToString("00"), list.transform, 170 + 200 * (i % 4), -400 - 200 * (i / 4), 160, 160);
        Set(r.Game_Arrows, "Debug_Button_ShowList", list);

        // 5: the tutorial: a full-screen tap, the drag hand over a dotted line, then the tip.
        RectTransform tutorial = UI("Tutorial", scene, 0, 0, 1080, 1920);
        _Button check = Btn<_Button_Rect>("Button_checkStart", tutorial, 0, 0, 1080, 1920);
        // Half-transparent black over the whole screen.
        check.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
        RectTransform hand = UI("Tutorial_DragHand", tutorial, 0, 0, 1080, 1920);
        RectTransform dots = UI("DottedLine", hand, 420, 410, 10, 10);
        // All 18 dots start at one spot.
        for (int i = 0; i < 18; i++) Img("Dot_" + i.ToString("00"), dots, 0, 0, 12, 12);
        dots.gameObject.AddComponent<_Tutorial_Dotted_Line>();
        Image dragHand = Img("DragHand", hand, -300, -100, 120, 160);
        RectTransform tip = UI("Tutorial_Tip", tutorial, 0, 0, 1080, 1920);
        // Tip_Language follows this order: 0 ko, 1 en, 2 zhHans, 3 zhHant, 4 ja.
        string[] languages = { "ko", "en", "zhHans", "zhHant", "ja" };
        GameObject[] tips = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tips[i] = Img("Tip_" + languages[i], tip, 0, 200, 800, 400).gameObject;
            tips[i].SetActive(false);
        }
        tip.gameObject.SetActive(false);
        Add<_Tutorial_PlayGame>(tutorial.gameObject, "Button_checkStart", check, "DragHand", dragHand, "DragHand_moveSpeed", 600f,
            "Tutorial_DragHand", hand.gameObject, "Tutorial_Tip", tip.gameObject, "Tip_Language", tips);
        tutorial.gameObject.SetActive(false);
        r.Tutorial = tutorial.gameObject;

        // 6: the pause menu, active at build (it registers, then hides itself).
        RectTransform pauseMenu = UI("Menu_Pause", scene, 0, 0, 1080, 1920);
        _Button outside = Btn<_Button_Rect>("OutSide", pauseMenu, 0, 0, 1080, 1920);
        outside.GetComponent<Image>().color = Dim;
        Image inside = Img("InSide", pauseMenu, 0, 0, 700, 600, true);
        Image paused = Img("Text_Pause", inside.transform, 0, 180, 400, 100);
        Add<_Blink>(paused.gameObject, "Image_Color", paused);
        Image countdown = Img("Countdown", pauseMenu, 0, 0, 200, 200);
        // Only the Image is disabled; the countdown object stays active.
        countdown.enabled = false;
        _Game_Menu_Pause pauseData = Add<_Game_Menu_Pause>(pauseMenu.gameObject, "Enable_Destroy", true,
            "Button_Continue", Btn<_Button_CirCle>("Button_Continue", inside.transform, -150, -100, 200, 200),
            "Button_GoToMain", Btn<_Button_CirCle>("Button_GoToMain", inside.transform, 150, -100, 200, 200),
            "OutSide", outside, "InSide", inside.gameObject, "Child_Countdown", countdown,
            "sprite_Countdonw_3", Art("Countdown_3", 200, 200), "sprite_Countdonw_2", Art("Countdown_2", 200, 200),
            "sprite_Countdonw_1", Art("Countdown_1", 200, 200));
        r.Menu_Pause = pauseMenu.gameObject;

        // 7: the game-over menu: times, stars, the buttons and their covers, fireworks, the review.
        RectTransform over = UI("Menu_GameOver", scene, 0, 0, 1080, 1920);
        // Added first so the buttons below can bind its handlers.
        _Game_Menu_GameOver_0 menu = over.gameObject.AddComponent<_Game_Menu_GameOver_0>();
        over.gameObject.AddComponent<_Game_Menu_GameOver_2_snsSharing>();
        Img("Dim", over, 0, 0, 1080, 1920, true).color = Dim;
        Transform panel = Img("Panel", over, 0, 0, 900, 1300, true).transform;
        RectTransform frame = UI("Frame_Stage", panel, 0, 580, 900, 140);
        GameObject[] frames = new GameObject[6];
        for (int i = 0; i < 6; i++) frames[i] = Img("Frame_Stage_" + i, frame, 0, 0, 900, 140).gameObject;
        Add<_Image_Field>(frame.gameObject, "Type", _Image.Type_Skin.Stage, "Child_Fields", frames);
        _Timer last = Timer("Timer_Last", panel, 0, 450, true), high = Timer("Timer_High", panel, 0, 300, true);
        _Value got = Value("Value_GetStar", panel, -150, 150, 300, 60), bonus = Value("Value_BonusStar", panel, -150, 50, 300, 60);
        Add<_Game_Menu_GameOver_1_Button>(UBtn("Button_Restart", panel, -220, -150, 300, 150, menu.Button_Restart).gameObject,
            "Prefabs_Sprite_PressedImage", new Sprite[0]);
        r.GameOver_Restart_Cover = Img("Cover_Restart", panel, -220, -150, 300, 150, true);
        // The restart cover starts with its Image off, but it stays reachable through r.
        r.GameOver_Restart_Cover.enabled = false;
        UBtn("Button_Home", panel, 220, -150, 300, 150, menu.Button_GoToMain);
        // The continue and bonus buttons and both covers share one spot (0, -350). At build only
        // the continue button shows.
        GameObject adsContinue = UBtn("Ads_Continue", panel, 0, -350, 600, 150, menu.Button_ContinueWithAds).gameObject;
        Img("Icon", adsContinue.transform, -200, 0, 100, 100);
        GameObject coverContinue = Img("Cover_Continue", panel, 0, -350, 600, 150, true).gameObject;
        // Numbers adds the icon and the four number images to the button and its cover alike.
        GameObject adsBonus = Numbers(UBtn("Ads_Bonus", panel, 0, -350, 600, 150, menu.Button_BonusWithAds).gameObject);
        GameObject coverBonus = Numbers(Img("Cover_Bonus", panel, 0, -350, 600, 150, true).gameObject);
        coverContinue.SetActive(false);
        adsBonus.SetActive(false);
        coverBonus.SetActive(false);
        UBtn("Button_Share", panel, -220, -530, 300, 120, menu.Button_snsSharing);
        UBtn("Button_Ranking", panel, 220, -530, 300, 120, menu.Button_GoogleRanking);
        GameObject mark = Img("Debug_HidePopup_Mark", panel, 400, 600, 40, 40).gameObject;
        Transform fireworks = UI("Effect_Particle", over, 0, 300, 10, 10);
        // Three fireworks at x -300, 0 and 300.
        for (int i = 0; i < 3; i++) Obj("Firework_" + i, fireworks, -300 + 300 * i, 0).AddComponent<ParticleSystem>();
        Image review = Img("Review", over, 0, 0, 1080, 1920, true);
        review.color = Dim;
        _Popup_Size_Control size = Img("Review_Panel", review.transform, 0, 0, 700, 500, true).gameObject.AddComponent<_Popup_Size_Control>();
        UBtn("Button_Rate", size.transform, -150, -150, 250, 120, size._Button_Review);
        UBtn("Button_Close", size.transform, 150, -150, 250, 120, size._Button_Exit);
        review.gameObject.SetActive(false);
        Set(menu, "Effect_Particle", fireworks.gameObject, "Timer_Last", last, "Timer_High", high, "Value_GetStar", got, "Value_BonusStar", bonus,
            "Ads_Continue", adsContinue, "Ads_Bonus", adsBonus, "Cover_Continue", coverContinue, "Cover_Bonus", coverBonus,
            "Debug_HidePopup", mark, "Review", review.gameObject, "Cover_Restart", r.GameOver_Restart_Cover);
        // Hidden only after Set has filled the menu's fields.
        over.gameObject.SetActive(false);
        Set(pauseData, "GameOverMenu", menu);
        r.Menu_GameOver = over.gameObject;

        // 8: the debug toggle that hides the game-over menu and brings it back.
        UBtn("Button_DebugHide", scene, -490, 590, 80, 80, menu._Debug_Button_HidePopup);

        Add<_Game_Data>(r.GameScene, "Enable_Destroy", true, "FieldAndPlayer", r.FieldAndPlayer, "Player", r.Game_Player,
            "Timer_inGame", timer, "Value_HoldStar", holdValue);
        Add<_Game_Manager_1_Menu>(r.GameScene, "Enable_Destroy", true, "Button_Pause", pause, "Menu_Pause", r.Menu_Pause, "Menu_GameOver", r.Menu_GameOver);
    }

    // The debug tools: the music list (bottom right), reset (bottom left) and the log line.
    public static void BuildDebug(_Main_Refs r, Transform canvas)
    {
        RectTransform debug = UI("Debug", canvas, 0, 0, 1080, 1920);
        RectTransform bgm = UI("BGM_List", debug, 0, 0, 1080, 1920);
        Image back = Img("bg_DebugMenu", bgm, 0, 0, 1080, 1920, true);
        back.color = Dim;
        // The dim backdrop starts hidden.
        back.gameObject.SetActive(false);
        // With no parent, this is a root object, made into the button prefab.
        Image button = Img("P_DebugBGMButton", null, 0, 0, 100, 100, true);
        button.gameObject.AddComponent<_Debug_0_Button>();
        Txt("Label", button.transform, 200, 0, "", 300, 60);
        Add<_Debug_1_BGM>(bgm.gameObject, "Button_ShowList", Btn<_Button_CirCle>("Button_ShowList", bgm, 470, -760, 80, 80),
            "bg_DebugMenu", back.gameObject, "Prefab_Button", StandIn.Prefab(button.gameObject),
            "Array_AudioClip_BGM", _Scene_0_Managers.BGMs.Clone());
        Btn<_Debug_2_Reset>("Button_Reset", debug, -470, -860, 80, 80);
        RectTransform log = UI("Log", debug, 0, -300, 900, 60);
        Add<_Debug_3_Log>(log.gameObject, "Text_Log", Txt("Text_Log", log, 0, 0, "", 900, 60));
    }

    // After every part: the Options slider and its +/- drive the joystick's sensitivity; the
    // background character hops for a new best.
    public static void Wire(_Main_Refs r)
    {
        _Slider_Sensitivity sens = r.Game_Sensitivity;
        // The sensitivity script and the joystick pad read the same Options slider.
        Set(sens, "Slider_Sensitivity", r.Slider_Sensitivity);
        Set(r.Game_Pad, "Slider_Sensitivity", r.Slider_Sensitivity);
        // The slider's new value is not passed on.
        r.Slider_Sensitivity.onValueChanged.AddListener(v => sens._Set_Sensitivity());
        r.Button_Sensitivity_Minus.onClick.AddListener(sens._Button_Minus);
        r.Button_Sensitivity_Plus.onClick.AddListener(sens._Button_Plus);
        r.Game_Player.GetComponent<_Game_Player_Update_1_ETC>().Anchor = r.PlayerAnchor_Character.transform;
    }

    static AudioSource Sound(string name, Transform parent, float length)
    {
        AudioSource a = Obj(name, parent).AddComponent<AudioSource>();
        a.clip = Clip(name, length);
        a.playOnAwake = false;
        return a;
    }

    static GameObject ArrowPrefab()
    {
        GameObject a = Obj("P_Arrow");
        a.tag = "Arrow";
        SpriteRenderer sprite = Spr("Sprite", a.transform, 0, 0, 24, 96);
        BoxCollider2D col = a.AddComponent<BoxCollider2D>();
        col.isTrigger = true;
        // 0.12 × 0.7 units, smaller than the 24 × 96 px (0.24 × 0.96 unit) sprite.
        col.size = new Vector2(0.12f, 0.7f);
        Rigidbody2D body = a.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        AudioSource shot = a.AddComponent<AudioSource>();
        shot.clip = Clip("Arrow_Shot", 0.4f);
        shot.playOnAwake = false;
        _Game_Arrow_1_Data data = Add<_Game_Arrow_1_Data>(a, "MainImage", sprite, "audioSource", shot, "Col", col, "TRF", a.transform, "rigid2D", body);
        Add<_Game_Arrow_4_Update_ETC>(a, "data", data, "MainImage", sprite);
        a.AddComponent<_Game_Arrow_3_Hit>();
        return StandIn.Prefab(a);
    }

    static GameObject Star(Transform parent, string name, int stars)
    {
        GameObject g = Spr(name, parent, 0, 0, 70, 70).gameObject;
        g.tag = "Star";
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.isTrigger = true;
        // Radius 0.35 units, the edge of the 70 px sprite.
        c.radius = 0.35f;
        Add<_Game_Star_0_Data>(g, "Number_of_Star", stars);
        g.SetActive(false);
        return g;
    }

    static GameObject Item<T>(Transform parent, string name, Component effect) where T : _Game_Item_0_Data
    {
        GameObject g = Spr(name, parent, 0, 0, 80, 80).gameObject;
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.isTrigger = true;
        // Radius 0.4 units, the edge of the 80 px sprite.
        c.radius = 0.4f;
        T item = g.AddComponent<T>();
        // Only ice and laser pass an effect; the others leave Effect unset.
        if (effect != null) SetField(item, "Effect", effect);
        g.SetActive(false);
        return g;
    }


    // The bonus button and its cover: child 0 the icon, then Number_2..Number_5.
    static GameObject Numbers(GameObject g)
    {
        Img("Icon", g.transform, -200, 0, 100, 100);
        for (int n = 2; n <= 5; n++) Img("Number_" + n, g.transform, 150, 0, 120, 100);
        return g;
    }

    // Digits laid out from the left edge (the pivot) of the board.
    static _Value Value(string name, Transform parent, float x, float y, float w, float h)
    {
        _Value v = Val(name, parent, x, y, w, h);
        ((RectTransform)v.transform).pivot = new Vector2(0f, 0.5f);
        return v;
    }
}
