using UnityEngine;
using UnityEngine.UI;
using static _Build;

// The managers that live through every scene, built with the intro scene: each on its own root,
// _Manager_9_CheckInternet first (the analytics Awake asks it).
public static class _Scene_0_Managers
{
    /// <summary>
    /// Filled by Build and reused by the main scene's debug music list, so Build must run before
    /// that list is made.
    /// </summary>
    public static AudioClip[] BGMs;

    static readonly string[] SkinNames = {
        "Player_Photo0", "Player_Photo1", "Player_Basic",
        "Player_Cat", "Player_Dog", "Player_Bear", "Player_Rabbit", "Player_Panda", "Player_Fox", "Player_Owl", "Player_Frog",
        "Player_TigerW", "Player_Ninja", "Player_Robot", "Player_Knight", "Player_Wizard",
        "Player_Pirate", "Player_Alien", "Player_King", "Player_Ghost", "Player_Dragon" };
    static readonly string[] StageNames = { "castle", "sea", "temple", "polar", "goldMt", "space" };

    public static void Build()
    {
        Add<_Manager_9_CheckInternet>(Obj("_Manager_9_CheckInternet"), "Prefab_Popup_NotReachable_Internet", NoNetworkPopup());
        Add<_Data>(Obj("_Data"));

        // Skins: 0 and 1 are photo slots (no sprites), 2..10 normal, 11..20 challenges; 6 stages.
        var players = new _Manager_1_Skin.SkinData_Player[SkinNames.Length];
        for (int i = 0; i < players.Length; i++)
        {
            // Drops the 7-letter "Player_", so "Player_Cat" gives art named "Cat_Idle" and so on.
            string n = SkinNames[i].Substring(7);
            players[i] = new _Manager_1_Skin.SkinData_Player { Name = SkinNames[i] };
            // The photo slots keep only their name, and their four sprites stay null.
            if (i < 2) continue;
            players[i].Prefab_Sprite_Idle = Art(n + "_Idle", 256, 256);
            players[i].Prefab_Sprite_HighScore = Art(n + "_HighScore", 256, 256);
            players[i].Prefab_Sprite_Potion = Art(n + "_Potion", 256, 256);
            players[i].Prefab_Sprite_Dead = Art(n + "_Dead", 256, 256);
        }
        var stages = new _Manager_1_Skin.SkinData_Stage[StageNames.Length];
        BGMs = new AudioClip[StageNames.Length];
        Sprite[] idle = new Sprite[StageNames.Length], ice = new Sprite[StageNames.Length];
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i] = new _Manager_1_Skin.SkinData_Stage { Prefab_Sprite_Stage = Art("Stage_" + StageNames[i], 1080, 1920) };
            // Track lengths climb by stage, from 90 s for castle up to 140 s for space.
            BGMs[i] = Clip("BGM_" + StageNames[i], 90f + 10f * i);
            idle[i] = Art("Arrow_Idle_" + StageNames[i], 24, 96);
            ice[i] = Art("Arrow_Ice_" + StageNames[i], 24, 96);
        }
        Add<_Manager_1_Skin>(Obj("_Manager_1_Skin"), "Skin_Player", players, "Skin_Stage", stages,
            "Prefabs_Sprite_Arrow_Idle", idle, "Prefabs_Sprite_Arrow_Ice", ice);

        // Sound: the looping music child and the one-shot sound prefab.
        GameObject sound = Obj("_Manager_2_Sound");
        AudioSource bgm = Obj("BGM", sound.transform).AddComponent<AudioSource>();
        // The music child loops but waits to be played.
        bgm.loop = true;
        bgm.playOnAwake = false;
        GameObject item = Obj("P_Sound");
        AudioSource itemSource = item.AddComponent<AudioSource>();
        itemSource.playOnAwake = false;
        Add<_Sound>(item, "audioSource", itemSource, "_Enable_Pause", true);
        StandIn.Prefab(item);
        Add<_Manager_2_Sound>(sound, "Child_BGM", bgm, "BGMs_Game", BGMs, "Prefab_Sound_Item", item,
            "Sound_GameOver_1_HighScoreFail", Clip("GameOver_HighScoreFail", 1.5f),
            "Sound_GameOver_2_HighScoreSuccess", Clip("GameOver_HighScoreSuccess", 2.5f));

        Add<_Manager_3_GooglePlay>(Obj("_Manager_3_GooglePlay"), "IOS_BoardID", "");
        Add<_Manager_4_IAP>(Obj("_Manager_4_IAP"));
        Add<_Manager_5_Ads>(Obj("_Manager_5_Ads"), "ID_Banner_Android", "test-banner-android", "ID_Banner_IOS", "test-banner-ios",
            "ID_InterAd_Android", "test-interstitial-android", "ID_InterAd_IOS", "test-interstitial-ios", "isTest", true);
        Add<_Manager_6_RewardVideo>(Obj("_Manager_6_RewardVideo"), "ID_Android", "test-rewarded-android", "ID_IOS", "test-rewarded-ios");
        Add<_Manager_7_FirebaseAnalytics>(Obj("_Manager_7_FirebaseAnalytics"));
        GameObject analytics = Obj("_Manager_8_GoogleAnalytics");
        // The analytics component sits on the same object and is handed in as its "Analytics"
        // field.
        Add<_Manager_8_GoogleAnalytics>(analytics, "Analytics", analytics.AddComponent<GoogleAnalyticsV4>());
    }

    // The no-network notice: a full-screen dim > "Popup" (_Popup) > "Text" and the exit button.
    static GameObject NoNetworkPopup()
    {
        // With no parent, the notice is its own root and is turned into a prefab below. It lays
        // 70% black over the 1080×1920 screen.
        Image dim = Img("P_NoNetwork", null, 0, 0, 1080, 1920, true);
        dim.color = new Color(0f, 0f, 0f, 0.7f);
        Image panel = Img("Popup", dim.transform, 0, 0, 900, 700, true);
        Text text = Txt("Text", panel.transform, 0, 80, "", 800, 360);
        text.fontSize = 40;
        text.alignment = TextAnchor.MiddleCenter;
        Image exit = Img("Button_Exit", panel.transform, 0, -240, 360, 140, true);
        // The sprite list is empty, so the exit button has no pressed-state sprites.
        Add<_Popup>(panel.gameObject, "_0_Button_Exit", Add<_Button_Rect>(exit.gameObject, "Sprite_Button", new _Button.class_Sprite_Button[0]));
        return StandIn.Prefab(dim.gameObject);
    }
}
