/*
 * Builds the main menu's UI tree under the canvas in code, then hands the built parts to the menu
 * scripts as name/value field pairs. Build makes the title, held-star value and button row, then
 * calls BuildOption, BuildSkin and BuildCustom. Each of these gets an inactive full-screen menu
 * with a dim and a Base from Menu. Finished parts go into _Main_Refs fields, are returned, or (for
 * the skin script) are kept in the static SkinMenu. Wire reads SkinMenu, so it has to run after
 * Build. Carousel, PlayerCard, StageCard, Slot and PhotoMask build the repeated cards and photo
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;
using static _Build;

// The main menu under the Canvas: title, held stars, the seven buttons and the Option, Skin and
// Custom menus (inactive until opened; each window scales 0.01 to 0.9 over a touch-taking dim).
public static class _Scene_2_Main_Menu
{
    /// <summary>
    /// Art counts passed to Arts, which also size loops. Languages must equal the five names in
    /// BuildOption's lang array. Skins bounds the name loop in PlayerCard, which makes Name_02 to
    /// Name_20 (19 images).
    /// </summary>
    const int Skins = 21, Stages = 6, Languages = 5;
    /// <summary>
    /// Spacing between carousel cards, about 321.43. Card i sits at (i - 2) * Step, so the five
    /// cards land near -642.9, -321.4, 0, 321.4 and 642.9, with card 2 centred in the 900-wide slot
    /// and the outer two past its edges.
    /// </summary>
    const float Step = 900f / 2.8f;
    /// <summary>
    /// Set in BuildSkin and read by Wire. It stays null until Build has run.
    /// </summary>
    static _MainScene_Skin_0 SkinMenu;

    public static void Build(_Main_Refs r, Transform canvas)
    {
        // Root of the menu at the full 1080 by 1920 layout size. Every menu below is parented to
        // it.
        Transform main = UI("MainScene", canvas, 0, 0, 1080, 1920);

        // Title: swings, and shifts left with the subtitle shown for languages other than English
        Transform anchor = UI("TitleAnchor", main, 0, 700, 10, 10);
        r.Title_Main = Img("Title", anchor, 0, -110, 800, 300);
        r.Title_Sub_Stage = Img("Title_Stage", r.Title_Main.transform, 0, -190, 420, 70);
        // The stage subtitle under the title picks one of Stages sprites by stage skin.
        Add<_Image_Canvas>(r.Title_Sub_Stage.gameObject, "Type", _Image.Type_Skin.Stage, "Prefabs_Sprite", Arts("Title_Stage", Stages, 420, 70));
        r.Title_Sub_Language = Img("Subtitle", r.Title_Main.transform, 380, -60, 240, 90);
        Add<_Image_Canvas>(r.Title_Sub_Language.gameObject, "Type", _Image.Type_Skin.Language, "Prefabs_Sprite", Arts("Subtitle", Languages, 240, 90));
        // _Title gets an empty sprite array and a reference to the Subtitle object, which it is
        // given to move along with.
        Add<_Title>(r.Title_Main.gameObject, "Type", _Image.Type_Skin.Language, "Prefabs_Sprite", new Sprite[0], "Subtitle", r.Title_Sub_Language.gameObject);
        // The values 5 and 10 fill the rotate script's swing angle and per-second rate, as its
        // field names say.
        Add<_Rotate>(r.Title_Main.gameObject, "PluseMinusAngle", 5f, "AnglePerSecond", 10f);

        Transform hold = UI("HoldStar", main, -380, 860, 300, 80);
        Img("StarIcon", hold, -110, 0, 70, 70);
        _Value holdStar = Val("Value_HoldStar", hold, 60, 0, 260, 70);

        // The row: HideButton reads children 0..6 and the Start text as child 0 of child 3
        Transform row = UI("Buttons", main, 0, -250, 1080, 800);
        // Creation order sets the child indices the existing comment relies on: option 0, skin 1,
        // custom 2, play 3, ranking 4, remove-ads 5, reward 6. Inserting or moving a button here
        // shifts those indices. Icon adds a centred icon at 60% of the button size, so a 180
        // button gets a 108 by 108 icon.
        _Button option = Icon(Btn<_Button_CirCle>("Button_Option", row, -380, 250, 180));
        // The skin button does not go through Icon. It gets its own Icon image with
        // per-player-skin sprites, so it can show the chosen skin.
        _Button skin = Btn<_Button_CirCle>("Button_Skin", row, 380, 250, 180);
        skin.Icon = Img("Icon_Player", skin.transform, 0, 0, 120, 120);
        Add<_Image_Canvas>(skin.Icon.gameObject, "Type", _Image.Type_Skin.Player, "Prefabs_Sprite", Arts("Icon_Player", Skins, 120, 120));
        // Sits at the skin button's top-right corner (65, 65) and blinks through _ExcMark_Blink.
        // It is handed to the data script as ExclamationMark.
        Image exc = Img("ExclamationMark", skin.transform, 65, 65, 50, 50);
        exc.gameObject.AddComponent<_ExcMark_Blink>();
        _Button custom = Icon(Btn<_Button_CirCle>("Button_Custom", row, 380, 0, 180));
        // Play must stay the fourth child, and Text_Start must stay its first child, for the
        // child-index lookups noted above.
        _Button_CirCle play = Btn<_Button_CirCle>("Button_Play", row, 0, 0, 360);
        play.isPlayButton = true;
        Img("Text_Start", play.transform, 0, 0, 260, 90);
        // The ranking button is only built. It is not passed on to _MainScene_1_Data.
        Icon(Btn<_Button_GoogleRanking>("Button_Ranking", row, -380, 0, 180));
        _Button removeAds = Icon(Btn<_Button_CirCle>("Button_RemoveAds", row, -380, -250, 180));
        _Button_Circle_RewardVideo_Star reward = Icon(Btn<_Button_Circle_RewardVideo_Star>("Button_RewardVideo", row, 380, -250, 180));
        reward.Image_Main_RewardButton_Star = Img("Star", reward.transform, 50, 50, 60, 60);
        // Reward-video timer for the main screen. The similar timer for the stage bonus popup
        // comes back from BuildSkin.
        _Timer timer = Timer("Timer_RewardVideo", reward.transform, 0, -130);

        r.Menu_Option = BuildOption(r, main);
        // BuildSkin writes r.Menu_Skin itself and returns its bonus-star timer, unlike the other
        // two menu builders.
        _Timer timerStage = BuildSkin(r, main);
        r.Menu_Custom = BuildCustom(main);

        // Every string names a field of the data script and is followed by its value, so renaming
        // a field there breaks this match.
        Add<_MainScene_1_Data>(main.gameObject, "Enable_Destroy", true, "Timer_RewardVideo", timer, "Timer_RewardVideo_Stage", timerStage,
            "Button_Option", option, "Button_Skin", skin, "Button_Custom", custom, "Button_Play", play, "Button_RemoveAds", removeAds,
            "Button_RewardVideo", reward, "Value_HoldStar", holdStar, "ExclamationMark", exc);
    }

    /// <summary>
    /// Passes the game-over restart cover, built outside this class, to the skin script. Both Build
    /// (for SkinMenu) and whatever fills r.GameOver_Restart_Cover must have run first.
    /// </summary>
    public static void Wire(_Main_Refs r)
    {
        SetField(SkinMenu, "GameOver_Restart_Cover", r.GameOver_Restart_Cover);
    }

    // Options: sound toggles, language, sensitivity (wired to the joystick by the game part), review, restore, tip
    static GameObject BuildOption(_Main_Refs r, Transform main)
    {
        GameObject menu = Menu("Menu_Option", main, out Transform b);
        Img("Panel", b, 0, 0, 1000, 1400);
        // Title bar tinted with the stage's heavy colour and no sprite of its own.
        Tint(Img("TitleBar", b, 0, 600, 1000, 160), _Image_Canvas.Type_Color._2_Heavy);
        _Button tip = Btn<_Button_CirCle>("Button_Tip", b, -400, 600, 110);
        _Button back = Btn<_Button_CirCle>("Button_GoBack", b, 400, 600, 110);
        _Button effect = Btn<_Button_Rect>("Button_Effect", b, -220, 400, 340, 160);
        Img("Check", effect.transform, 120, 0, 70, 70);
        _Button bgm = Btn<_Button_Rect>("Button_BGM", b, 220, 400, 340, 160);
        Img("Check", bgm.transform, 120, 0, 70, 70);
        _Button prev = Btn<_Button_CirCle>("Language_Prev", b, -380, 180, 120);
        // Order of the language images given to the option script. Its length must match
        // Languages, or the loop below reads past the end.
        string[] lang = { "Lang_ko", "Lang_en", "Lang_zhHans", "Lang_zhHant", "Lang_ja" };
        Image[] langs = new Image[Languages];
        // All five language images are stacked at the same spot (0, 180).
        for (int i = 0; i < Languages; i++) langs[i] = Img(lang[i], b, 0, 180, 460, 110);
        _Button next = Btn<_Button_CirCle>("Language_Next", b, 380, 180, 120);
        r.Button_Sensitivity_Minus = UBtn("Button_Minus", b, -380, -40, 120, 120);
        // Sensitivity slider limited to whole numbers from 1 to 10, starting at 6.
        r.Slider_Sensitivity = Img("Slider_Sensitivity", b, 0, -40, 500, 80, true).gameObject.AddComponent<Slider>();
        r.Slider_Sensitivity.minValue = 1;
        r.Slider_Sensitivity.maxValue = 10;
        r.Slider_Sensitivity.wholeNumbers = true;
        r.Slider_Sensitivity.value = 6;
        r.Button_Sensitivity_Plus = UBtn("Button_Plus", b, 380, -40, 120, 120);
        _Button review = Btn<_Button_Rect>("Button_Review", b, -220, -280, 340, 140);
        _Button restore = Btn<_Button_Rect>("Button_Restore", b, 220, -280, 340, 140);
        // The two sound toggles, review and restore all take the stage's normal colour.
        foreach (_Button stage in new[] { effect, bgm, review, restore }) Tint(stage, _Image_Canvas.Type_Color._1_Normal);

        // Sized 1200 by 2134 because Base is shown at 0.9: 1200 * 0.9 = 1080 and 2134 * 0.9 ≈
        // 1920.6, so it covers the whole screen.
        Transform t = UI("Tip", b, 0, 0, 1200, 2134);
        _Button tipBack = Btn<_Button_Rect>("Tip_Background", t, 0, 0, 1200, 2134);
        // Half-transparent black button that takes taps on the whole screen behind the tip window.
        tipBack.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        Img("Tip_Window", t, 0, 0, 800, 600, true);
        _Button tipExit = Btn<_Button_CirCle>("Tip_Exit", t, 360, 260, 100);
        // Off until opened. The same object goes to both scripts below, as Tutorial and as Tip.
        t.gameObject.SetActive(false);

        Add<_MainScene_3_Option>(menu, "Button_Effect", effect, "Button_BGM", bgm, "Button_Review", review, "Language_Images", langs,
            "Language_Prev", prev, "Language_Next", next, "Button_GoBack", back, "Button_Restore", restore, "Tutorial", t.gameObject, "Base", b);
        // Wires the tip button, the tip object, its background and its exit button to the tutorial
        // script.
        Add<_Option_Tutorial>(menu, "Button_Open", tip, "Tip", t.gameObject, "Background", tipBack, "Tip_Exit", tipExit);
        return menu;
    }

    // Skins: player and stage carousels of 5 cards each, and the three theme popups over them
    static _Timer BuildSkin(_Main_Refs r, Transform main)
    {
        GameObject menu = Menu("Menu_Skin", main, out Transform b);
        // The component is kept both locally and in SkinMenu for Wire.
        _MainScene_Skin_0 s = SkinMenu = menu.AddComponent<_MainScene_Skin_0>();
        r.Menu_Skin = menu;
        Img("Panel", b, 0, 0, 1000, 1800);
        Tint(Img("TitleBar", b, 0, 780, 1000, 160), _Image_Canvas.Type_Color._2_Heavy);
        Transform hold = UI("StarHold", b, -330, 780, 300, 70);
        Img("StarIcon", hold, -110, 0, 60, 60);
        s.Star_Hold = Val("Value", hold, 40, 0, 240, 60);
        s.Button_GoBack = Btn<_Button_CirCle>("Button_GoBack", b, 400, 780, 120);

        // Player carousel: type 0, centred at y 320, 520 tall. Its counter row sits at 320 + 520/2
        // + 40 = 620. The stage carousel's counter sits at -360 + 180 + 40 = -140.
        s.Slot_Player = Carousel("Player", b, 320, 520, 0, PlayerCard);
        s.Button_Slot_Player_Prev = Btn<_Button_CirCle>("Button_Player_Prev", b, -440, 320, 100);
        // Each arrow gets a blinking mark at Mark's default offset (-40, 50).
        s.Image_ExcMark_Player_Prev = Mark("ExcMark_Player_Prev", s.Button_Slot_Player_Prev.transform);
        s.Button_Slot_Player_Next = Btn<_Button_CirCle>("Button_Player_Next", b, 440, 320, 100);
        s.Image_ExcMark_Player_Next = Mark("ExcMark_Player_Next", s.Button_Slot_Player_Next.transform);
        s.Slot_Stage = Carousel("Stage", b, -360, 360, 1, StageCard);
        s.Button_Slot_Stage_Prev = Btn<_Button_CirCle>("Button_Stage_Prev", b, -440, -360, 100);
        s.Image_ExcMark_Stage_Prev = Mark("ExcMark_Stage_Prev", s.Button_Slot_Stage_Prev.transform);
        s.Button_Slot_Stage_Next = Btn<_Button_CirCle>("Button_Stage_Next", b, 440, -360, 100);
        s.Image_ExcMark_Stage_Next = Mark("ExcMark_Stage_Next", s.Button_Slot_Stage_Next.transform);

        // Popup returns the panel. Its dim parent is the object created inactive.
        Transform theme = Popup("Popup_Theme", b, 800, 900);
        Image stageSkin = Img("Image_StageSkin", theme, 0, 130, 600, 400);
        // The last argument is a skin-script method passed as a method group, one per theme
        // button.
        Button buy = UBtn("Button_Theme_Buy", theme, -190, -280, 320, 130, s._Button_Theme_Buy);
        _Value buyValue = Val("Value", buy.transform, -40, 0, 200, 60);
        UBtn("Button_Theme_Video", theme, 190, -280, 320, 130, s._Button_Theme_Video);
        UBtn("Button_Theme_Exit", theme, 350, 400, 100, 100, s._Button_Exit);
        Transform yesNo = Popup("Popup_Theme_YesNo", b, 700, 500);
        _Value yesNoValue = Val("Value", yesNo, -60, 80, 240, 70);
        UBtn("Button_Theme_Yes", yesNo, -160, -120, 260, 120, s._Button_Theme_Buy_Yes);
        UBtn("Button_Theme_No", yesNo, 160, -120, 260, 120, s._Button_Theme_Buy_No);
        Transform bonus = Popup("Popup_Theme_BonusStar", b, 700, 650);
        s.Popup_Theme_BonusStar = bonus.gameObject;
        _Value bonusValue = Val("Value_BonusStar", bonus, -60, 150, 240, 70);
        UBtn("Button_BonusStar_Video", bonus, 0, -100, 320, 130, s._Button_Theme_Video_BonusStar);
        UBtn("Button_BonusStar_Exit", bonus, 300, 275, 100, 100, s._Button_Theme_Video_BonusStar_Exit);
        // This timer is returned up to Build, which passes it as Timer_RewardVideo_Stage.
        _Timer timer = Timer("Timer_RewardVideo_Stage", bonus, 0, -240);

        s.Popup_Theme = theme.gameObject;
        s.Popup_Theme_YesNo = yesNo.gameObject;
        // Set fills fields on the component that already exists, by name, in the same way Add
        // does.
        Set(s, "Value_Popup_Theme_inButton", buyValue, "Value_Popup_ThemeYesNo_inButton", yesNoValue, "Value_BonusStar", bonusValue,
            "Base", b, "Image_Popup_StageSkin", stageSkin);
        return timer;
    }

    // Custom: the picture under its mask, load/save/rotate, the two photo slots, tutorial and loading
    static GameObject BuildCustom(Transform main)
    {
        GameObject menu = Menu("Menu_Custom", main, out Transform b);
        Img("Frame", b, 0, 0, 1000, 1700);
        // 560 by 560 window with a Mask. The picture inside is clipped to it.
        RectTransform masked = Img("MaskedPicture", b, 0, 380, 560, 560).rectTransform;
        masked.gameObject.AddComponent<Mask>();
        Image pic = Img("Picture", masked, 0, 0, 560, 560, true);
        // The picture uses one sprite per stage until another image is loaded.
        Add<_MainScene_Custom_3_Image_Canvas>(pic.gameObject, "Type", _Image.Type_Skin.Stage, "Prefabs_Sprite", Arts("Picture", Stages, 560, 560));
        pic.gameObject.AddComponent<_MainScene_Custom_1_PictureButton>();
        _Button load = Btn<_Button_Rect>("Button_Load", b, -220, 20, 320, 110);
        _Button save = Btn<_Button_Rect>("Button_Save", b, 220, 20, 320, 110);
        _Button ccw = Btn<_Button_CirCle>("Button_Rotate_CCW", b, -400, 380, 120);
        _Button cw = Btn<_Button_CirCle>("Button_Rotate_CW", b, 400, 380, 120);
        _Button back = Btn<_Button_CirCle>("Button_GoBack", b, 400, 760, 120);
        _Button re = Btn<_Button_CirCle>("Button_Re", b, -400, 760, 120);
        Transform slots = UI("Slots", b, 0, -360, 900, 360);
        // Two photo slots, at x -200 and 200 inside the Slots row.
        _Button slot0 = Slot(0, slots, -200, out Image photo0), slot1 = Slot(1, slots, 200, out Image photo1);
        // Same position and size as slot 0, so it lies over that slot.
        Image cover = Img("Cover_Slot0", slots, -200, 0, 300, 300);

        // Full-screen tutorial overlay at 70% black. It is sized in Base units like the option
        // tip: 1200 by 2134 at 0.9 scale.
        Image tut = Img("Tutorial", b, 0, 0, 1200, 2134);
        tut.color = new Color(0, 0, 0, 0.7f);
        // An invisible button over the overlay catches every touch while the tutorial shows.
        _Button check = Btn<_Button_Rect>("Tutorial_CheckTouch", tut.transform, 0, 0, 1200, 2134);
        check.GetComponent<Image>().color = Color.clear;
        Img("Tutorial_Hint", tut.transform, 0, -150, 700, 300);
        tut.gameObject.SetActive(false);
        Image exit = Img("Image_Button_Exit", b, 0, -720, 400, 100);

        // Parented to the menu root, not to Base, so it uses the plain 1080 by 1920 screen size.
        GameObject blocker = Img("Background_Loading", menu.transform, 0, 0, 1080, 1920, true).gameObject;
        blocker.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        blocker.SetActive(false);
        Transform loading = UI("Loading", menu.transform, 0, 0, 400, 300);
        Img("Spinner", loading, 0, 60, 120, 120);
        Img("Text_Loading", loading, 0, -60, 300, 60);
        // Loading and saving texts share a position.
        Img("Text_Saving", loading, 0, -60, 300, 60);
        loading.gameObject.SetActive(false);

        // The image picker from the Kakera library is added to the menu and handed over.
        // _SlotsCheck gets an empty array.
        Add<_MainScene_Custom_0>(menu, "Base", b, "Asset_ImagePicker", menu.AddComponent<Kakera.Unimgpicker>(), "Button_GoBack", back,
            "Button_Image_Save", save, "Button_Image_Rotate_Clockwise", cw, "Button_Image_Rotate_Clockwise_Anti", ccw, "Button_Image_Load", load,
            "Cover_Slot0", cover, "_Slots", new[] { slot0, slot1 }, "_SlotsCheck", new Image[0], "Image_Picture", pic, "Mask_Picture", masked,
            "Prefab_Loading", loading.gameObject, "Background_Loading", blocker, "_Photo_0", photo0, "_Photo_1", photo1);
        Add<_MainScene_Custom_2_Tutorial>(menu, "Tutorial", tut.gameObject, "Tutorial_CheckTouch", check, "image_Button_Exit", exit,
            "MaskedPicture", masked, "Button_Re", re);
        return menu;
    }

    /// <summary>
    /// Slot i gets a button, a check mark in its top-right corner, and a photo frame at 0.45 scale.
    /// Since 560 * 0.45 = 252, the frame fits inside the 300 by 300 slot.
    /// </summary>
    static _Button Slot(int i, Transform slots, float x, out Image photo)
    {
        _Button slot = Btn<_Button_Rect>("Slot_" + i, slots, x, 0, 300, 300);
        Img("Check", slot.transform, 115, 115, 60, 60);
        photo = PhotoMask(slot.transform, "Photo_" + i, 0.45f);
        // Starts with no sprite, so an empty slot shows no picture.
        photo.sprite = null;
        return slot;
    }

    // A mask the size of the custom picture's, scaled down, so a copied picture transform shows the same crop
    static Image PhotoMask(Transform parent, string photo, float scale)
    {
        // The mask keeps the custom picture's 560 size and only scales. For example, at 0.36 in a
        // player card it shows as 201.6 units inside the 220 skin area.
        Image m = Img("Mask", parent, 0, 0, 560, 560);
        m.transform.localScale = new Vector3(scale, scale, 1);
        m.gameObject.AddComponent<Mask>();
        return Img(photo, m.transform, 0, 0, 560, 560);
    }

    /// <summary>
    /// Builds a 900-wide slot with a selected/total counter above it and five cards made by card.
    /// The int type is turned into the enum type of the script's type field, taken from that
    /// field's current value: 0 for player, 1 for stage in the calls shown.
    /// </summary>
    static _MainScene_Skin_1_SelectSkin Carousel(string kind, Transform b, float y, float h, int type, System.Func<int, Transform, _MainScene_Skin_2_DragButton> card)
    {
        RectTransform rt = UI("Slot_" + kind, b, 0, y, 900, h);
        Transform numbers = UI("Number_" + kind, b, 0, y + h / 2 + 40, 300, 60);
        _MainScene_Skin_1_SelectSkin c = Add<_MainScene_Skin_1_SelectSkin>(rt.gameObject, "Rect", rt,
            "Value_Display_Select", Val("Select", numbers, -100, 0, 120, 60), "Value_Display_Total", Val("Total", numbers, 40, 0, 120, 60));
        SetField(c, "type", System.Enum.ToObject(Get(c, "type").GetType(), type));
        // Cards are added in index order, and that index also sets each card's x through Step.
        for (int i = 0; i < 5; i++)
        {
            c.listButton.Add(card(i, rt));
        }
        return c;
    }

    static _MainScene_Skin_2_DragButton PlayerCard(int i, Transform slot)
    {
        Image card = Img("Card_" + i, slot, (i - 2) * Step, 0, 280, 420, true);
        Transform t = card.transform, s = UI("Skin", t, 0, 40, 220, 220);
        Image body = Img("Photo_Body", s, 0, 0, 220, 220);
        Image photo = PhotoMask(s, "Photo", 0.36f);
        // The photo's parent is the mask PhotoMask created. It starts off, which hides the photo
        // until the skin script turns it on.
        GameObject mask = photo.transform.parent.gameObject;
        mask.SetActive(false);
        Image mainImage = Img("MainImage", s, 0, 0, 200, 200);
        Image cover = Img("Photo_Cover", s, 0, 0, 220, 220);
        cover.enabled = false;
        Transform names = UI("Names", t, 0, -130, 240, 50);
        // One name image per skin from index 2, named with two digits, all off.
        for (int n = 2; n < Skins; n++) Img("Name_" + n.ToString("00"), names, 0, 0, 240, 50).gameObject.SetActive(false);
        Transform price = UI("Price", t, 0, -180, 240, 50);
        GameObject star = Img("Star", price, -80, 0, 44, 44).gameObject;
        // Shares y -180 with Price and starts off.
        Transform progress = UI("Progress", t, 0, -180, 220, 24);
        Img("Back", progress, 0, 0, 220, 24);
        Image bar = Img("Bar", progress, -110, 0, 220, 24);
        // Left pivot placed at x -110, the left edge of the 220-wide Back, so changing the bar's
        // width grows it from the left.
        bar.rectTransform.pivot = new Vector2(0, 0.5f);
        progress.gameObject.SetActive(false);
        return Add<_MainScene_Skin_2_DragButton_1_Player>(card.gameObject, "Rect", card.rectTransform, "Mark_Info", Img("Mark_Info", t, 110, 180, 50, 50),
            "Mark_Exc", Mark("Mark_Exc", t, -110, 180), "_Skin", Add<_Character_Skin_Canvas>(s.gameObject, "Mask", mask, "Photo_Body", body,
            "MainImage", mainImage, "Photo", photo, "Photo_Cover", cover), "Child_Name", names, "Value", Val("Value", price, -40, 0, 150, 50),
            "Star", star, "ProgressBar", bar);
    }

    static _MainScene_Skin_2_DragButton StageCard(int i, Transform slot)
    {
        Image card = Img("StageCard_" + i, slot, (i - 2) * Step, 0, 280, 300, true);
        Transform t = card.transform;
        Image bg = Img("Image_BG", t, 0, 0, 260, 280);
        Image free = Img("Text_FREE", t, 0, 100, 160, 50);
        // Timer text on the stage card, off until shown.
        _Timer need = Timer("NeedTime", t, 0, 0);
        need.gameObject.SetActive(false);
        Transform price = UI("Price", t, 0, -100, 240, 50);
        Img("Star", price, -80, 0, 44, 44);
        return Add<_MainScene_Skin_2_DragButton_2_Stage>(card.gameObject, "Rect", card.rectTransform, "Mark_Info", Img("Mark_Info", t, 110, 120, 50, 50),
            "Mark_Exc", Mark("Mark_Exc", t, -110, 120), "_NeedTime", need, "_StageValue", Val("Value", price, -40, 0, 150, 50), "Image_BG", bg, "Image_Text_FREE", free);
    }

    // A menu object (inactive) with its full-screen dim taking touches, and the window Base
    static GameObject Menu(string name, Transform main, out Transform b)
    {
        GameObject menu = UI(name, main, 0, 0, 1080, 1920).gameObject;
        // 60% black dim under the window.
        Img("Dim", menu.transform, 0, 0, 1080, 1920, true).color = new Color(0, 0, 0, 0.6f);
        // The window root the menus fill. The header comment gives it a 0.9 final scale.
        b = UI("Base", menu.transform, 0, 0, 1080, 1920);
        menu.SetActive(false);
        return menu;
    }

    // A theme popup: its inactive full-screen dim parent (in Base units, Base is at 0.9) and the panel
    static Transform Popup(string name, Transform b, float w, float h)
    {
        // 1200 by 2134 in Base units, which covers the 1080 by 1920 screen at 0.9 scale.
        Image dim = Img(name + "_BG", b, 0, 0, 1200, 2134, true);
        dim.color = new Color(0, 0, 0, 0.6f);
        dim.gameObject.SetActive(false);
        // Returns the panel, a child of the dim, so callers place content on the panel.
        return Img(name, dim.transform, 0, 0, w, h, true).transform;
    }

    // A colour-only stage image: it takes the stage's colour, normal or heavy.
    static void Tint(Component c, _Image_Canvas.Type_Color colour) =>
        Add<_Image_Canvas>(c.gameObject, "Type", _Image.Type_Skin.Stage, "Prefabs_Sprite", new Sprite[0], "type_Color", colour);

    /// <summary>
    /// Generic so it returns the caller's own button type and can wrap Btn inline, as the reward
    /// button does.
    /// </summary>
    static T Icon<T>(T b) where T : _Button
    {
        RectTransform r = (RectTransform)b.transform;
        b.Icon = Img("Icon", r, 0, 0, r.sizeDelta.x * 0.6f, r.sizeDelta.y * 0.6f);
        return b;
    }

    /// <summary>
    /// Blinking 50 by 50 mark. It defaults to the top-left offset used on the carousel arrows.
    /// </summary>
    static Image Mark(string name, Transform parent, float x = -40, float y = 50)
    {
        Image m = Img(name, parent, x, y, 50, 50);
        m.gameObject.AddComponent<_ExcMark_Blink>();
        return m;
    }
}
