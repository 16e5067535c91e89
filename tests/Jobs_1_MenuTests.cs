using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// J1-J3 and J11-J15 (launch, kept progress, main menu, options, free stars, remove ads, back key,
// offline), played from the start as a player would; then the rules they rest on.
public class Jobs_1_MenuTests
{
    static _Data D => _Singleton<_Data>._Instance;
    static _Main_Manager_3_Popup Pop => _Singleton<_Main_Manager_3_Popup>._Instance;
    static GameObject NoNet => _Singleton<_Manager_9_CheckInternet>._Instance.Background;
    static float Pad => _Singleton<_Main_Manager_4_Object>._Instance._Game_Joystick.GetComponent<_Game_Player_3_JoystickPad>().Child_Joystick.transform.localScale.x;
    static float Alpha(string n) => Env.Get<Image>(n).color.a;
    // An option toggle's check mark: shown while the setting is off.
    static bool Check(string n) => _Host.Find(n).transform.Find("Check").GetComponent<Image>().enabled;
    // A theme popup of the skin menu: its overlay parent is what opens.
    static bool On(string p) => _Host.Find("Menu_Skin").transform.Find("Base/" + p + "_BG").gameObject.activeSelf;
    static bool Since(int from, string text) => StandIn.Reports.Skip(from).Any(r => r.Contains(text));

    static void Do(string commands) => Env.Do(commands.Split(';'));
    const string Back = "key escape;wait 0.5", Theme = "tap Button_Skin;wait 0.5;tap Button_Stage_Next;wait 1;tap Slot_Stage;wait 0.5;tap Button_Theme_Buy;wait 0.5";

    static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.05f) Do("wait 0.05");
        Assert.True(done());
    }

    // A round: the debug pattern list holds the waves back (100 stars every 5 s), then formation 1
    // ends it with the game-over menu.
    static void Round(string start, float hold, bool tutorial)
    {
        Env.Do("tap " + start, "wait " + (start == "Button_Play" ? 1 : 2));
        Assert.Equal(tutorial, Env.Active("Button_checkStart"));
        if (tutorial) Do("tap Button_checkStart;tap Button_checkStart");
        Env.Do("tap Debug_PatternList", "wait " + hold);
        Dead();
    }

    static void Dead()
    {
        Do("tap Pattern_01");
        Until(() => Env.Active("Menu_GameOver"), 20);
        Do("wait 0.5");
    }

    // The menu's free-star video watched to its end.
    static void Video()
    {
        Do("tap Button_RewardVideo;wait 0.5;tap Button_Agree");
        Until(() => Env.Reported("[Ads] reward video closed"), 3);
        Do("wait 0.05");
    }

    // A fresh device in a language (the culture the host sets is put back after).
    static void Device(string language, Action play)
    {
        CultureInfo ui = CultureInfo.CurrentUICulture, cu = CultureInfo.CurrentCulture;
        try
        {
            Env.Fresh();
            Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
            play();
        }
        finally { CultureInfo.CurrentUICulture = ui; CultureInfo.CurrentCulture = cu; }
    }

    [Fact]
    public void J1_Launch()
    {
        Env.Fresh();
        _Host.Boot();
        string[] intro = { "Image_Intro_1_Top", "Image_Intro_2_Middle", "Image_Intro_3_Bottom", "Image_Intro_4_End" };
        float[] shown = new float[4], gone = new float[4];
        float t = 0, load = 0, bar = 0;
        bool growing = false;
        while ((t += 0.05f) < 20)
        {
            Do("wait 0.05");
            if (Env.Active("MainScene")) break;
            for (int i = 0; i < 4; i++)
            {
                if (shown[i] == 0 && Alpha(intro[i]) >= 1) shown[i] = t;
                if (shown[i] > 0 && gone[i] == 0 && Alpha(intro[i]) <= 0) gone[i] = t;
            }
            if (load == 0 && Env.Get<Image>("Text_Loading").enabled) load = t;
            if (Env.Active("ProgressBar"))
            {
                float x = Env.Get<Image>("ProgressBar").transform.localScale.x;
                growing |= x > bar && x < 1;
                bar = x;
            }
        }
        // 1, 2, 3 fade in one after another and out together; then 4 in and out; then the loading bar.
        Assert.True(shown[0] > 0.5f && shown[0] < shown[1] && shown[1] < shown[2] && gone[0] > shown[2]);
        Assert.True(gone[0] == gone[1] && gone[1] == gone[2] && shown[3] > gone[0] && gone[3] > shown[3] && load >= gone[3]);
        Assert.True(growing && Env.Active("MainScene") && !Env.Active("Image_Intro_1_Top"));

        // A later launch goes straight to loading.
        _Host.Boot();
        Do("wait 0.05");
        Assert.True(Env.Get<Image>("Text_Loading").enabled);
        for (t = 0; t < 3 && !Env.Active("MainScene"); t += 0.05f)
        {
            Assert.Equal(0f, intro.Max(Alpha));
            Do("wait 0.05");
        }
        Assert.True(Env.Active("MainScene"));
        Env.NoErrors();
    }

    [Fact]
    public void J2_Progress_and_settings_kept() => Device("ko", () =>
    {
        Env.Start();
        Assert.Equal(SystemLanguage.Korean, D.UserLanguage);
        Round("Button_Play", 16, true);
        Round("Button_Restart", 0, true);
        // Home; buys skin 3 and stage 1 (100 stars each), chosen on closing.
        Do("tap Button_Home;wait 2;tap Button_Skin;wait 0.5;tap Button_Player_Next;wait 1;tap Slot_Player;wait 0.5;tap Button_Agree;wait 1;tap Button_Stage_Next;wait 1;tap Slot_Stage;wait 0.5;tap Button_Theme_Buy;wait 0.5;tap Button_Theme_Yes;wait 0.5;tap Button_GoBack;wait 1");
        // Effects and music off, sensitivity a step up, English picked.
        Do("tap Button_Option;wait 0.5;tap Button_Effect;tap Button_BGM;tap Button_Plus;tap Language_Next;tap Button_GoBack;wait 1");
        var before = (D.Number_Star, D.Score_High, D.TotalTime_Sec, D.SkinIndex_Player, D.SkinIndex_Stage);
        Assert.True(D.Number_Star >= 100 && D.Score_High > 16 && D.TotalTime_Sec > D.Score_High + 1);
        Assert.Equal((3, 1, SystemLanguage.English), (D.SkinIndex_Player, D.SkinIndex_Stage, D.UserLanguage));

        _Host.Boot();
        Do("wait 14");
        Assert.Equal(before, (D.Number_Star, D.Score_High, D.TotalTime_Sec, D.SkinIndex_Player, D.SkinIndex_Stage));
        Assert.True(D.HaveSkin_Stage[1] && !D.HaveSkin_Stage[2] && PlayerPrefs.HasKey("Player_Cat") && !D.Enable_Effect && !D.Enable_BGM);
        Assert.Equal((0f, 4.5f), (_Singleton<_Manager_2_Sound>._Instance.Child_BGM.volume, Pad));
        // The language is the device's again.
        Assert.True(D.UserLanguage == SystemLanguage.Korean && Env.Active("Subtitle"));
        Do("tap Button_Option;wait 0.5");
        Assert.True(Check("Button_Effect") && Check("Button_BGM") && Env.Get<Slider>("Slider_Sensitivity").value == 7);
        // Two tutorials were seen: the third play has none.
        Do("tap Button_GoBack;wait 1");
        Round("Button_Play", 0, false);
        Env.NoErrors();
    });

    [Fact]
    public void J3_Main_menu()
    {
        Env.Fresh();
        Env.Start();
        Image mark = Env.Get<Image>("ExclamationMark");
        _Value held = Env.Get<_Value>("Value_HoldStar");
        Assert.False(mark.enabled);

        // The held stars count up to the real number a step at a time.
        Video();
        var seen = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 120 && held.Value < D.Number_Star; i++)
        {
            Do("wait 0.02");
            if (seen.Count == 0 || seen[^1] != held.Value) seen.Add(held.Value);
        }
        Assert.True(D.Number_Star >= 10 && held.Value == D.Number_Star && seen.Count >= 3 && seen.SequenceEqual(seen.OrderBy(v => v)));

        // 100 stars and a shared screenshot: home again, the mark shows and challenge skin 11 pops up;
        // agreeing opens the skin menu on it.
        Round("Button_Play", 6, true);
        Do("tap Button_Share;wait 0.5;tap Button_Home;wait 2");
        Assert.True(mark.enabled);
        Assert.StartsWith("P_Popup_7", Pop.Popup.name);
        Do("tap Button_Agree;wait 1");
        Assert.Equal(11, _Host.Find("Menu_Skin").GetComponent<_MainScene_Skin_0>().Slot_Player.index_Selected);
        Assert.True(PlayerPrefs.HasKey("Player_TigerW"));

        // Only once; remove-ads hides once the purchase is restored.
        _Host.Boot();
        Do("wait 14");
        Assert.True(Pop.Popup == null);
        StandardPurchasingModule.MarkPaid("da_iap_noad");
        Do("tap Button_Option;wait 0.5;tap Button_Restore;wait 0.5");
        Assert.False(Env.Active("Button_RemoveAds"));
        Env.NoErrors();
    }

    [Fact]
    public void J11_Options()
    {
        Env.Fresh();
        Env.Start();
        Do("tap Button_Option;wait 0.5");
        Assert.False(Check("Button_Effect") || Check("Button_BGM"));
        Do("tap Button_Effect;tap Button_BGM");
        Assert.True(Check("Button_Effect") && Check("Button_BGM") && !D.Enable_Effect && !D.Enable_BGM);
        Do("tap Button_Effect");
        Assert.True(!Check("Button_Effect") && D.Enable_Effect);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Enable_Effect"), PlayerPrefs.GetInt("Enable_BGM")));

        // Language: English first; next and prev step through the five, wrapping, and every language
        // image follows (the title's subtitle among them, hidden for English).
        string[] lang = { "Lang_ko", "Lang_en", "Lang_zhHans", "Lang_zhHant", "Lang_ja" };
        Image sub = (Image)_Build.Get(_Singleton<_Main_Manager_1_Event>._Instance, "Title_Sub_Language");
        void Shown(int i, SystemLanguage l)
        {
            Assert.Equal(lang[i], lang.Single(n => Env.Get<Image>(n).enabled));
            Assert.Equal((l, "Subtitle_" + i, i != 1), (D.UserLanguage, sub.sprite.name, sub.gameObject.activeSelf));
        }
        Shown(1, SystemLanguage.English);
        Do("tap Language_Next");
        Shown(2, SystemLanguage.ChineseSimplified);
        Do("tap Language_Prev;tap Language_Prev");
        Shown(0, SystemLanguage.Korean);
        Do("tap Language_Prev");
        Shown(4, SystemLanguage.Japanese);

        // Sensitivity: + and - step the slider, or it is dragged; the joystick pad resizes and it is saved.
        Slider slider = Env.Get<Slider>("Slider_Sensitivity");
        Assert.Equal(5f, Pad);
        Do("tap Button_Plus");
        Assert.Equal((7f, 4.5f), (slider.value, Pad));
        Do("tap Button_Minus;tap Button_Minus");
        Assert.Equal(5.5f, Pad);
        Do("drag Slider_Sensitivity 300 0");
        Assert.Equal((10f, 3f, 10), (slider.value, Pad, PlayerPrefs.GetInt("_Sensitivity_Step")));

        // Restore: fails with nothing bought, succeeds once the store holds it, fails when done again.
        foreach (string text in new[] { "Text_2_Fail_Restore", "Text_3_Success_Restore", "Text_2_Fail_Restore" })
        {
            if (text[5] == '3') StandardPurchasingModule.MarkPaid("da_iap_noad");
            Do("tap Button_Restore;wait 0.5");
            Assert.True(Env.Active(text));
            Do("tap Button_Exit;wait 0.5");
            Assert.True(Pop.Popup == null);
        }

        // Rate opens the store page; the tip closes by its exit or the dim around it.
        Do("tap Button_Review;tap Button_Tip;tap Tip_Exit");
        Assert.True(Env.Reported("[Application] open https://play.google.com/store/apps/details?id=com.zentelio.dodgearrows"));
        Assert.False(Env.Active("Tip"));
        Do("tap Button_Tip");
        _Host.Tap(_Host.Centre("Tip_Window") + new Vector2(0, 500));
        Assert.False(Env.Active("Tip"));
        Do("tap Button_GoBack;wait 0.5");
        Assert.False(Env.Active("Menu_Option"));
        Env.NoErrors();
    }

    [Fact]
    public void J12_Free_stars_by_video()
    {
        Env.Fresh();
        Env.Start();
        var button = Env.Get<_Button_Circle_RewardVideo_Star>("Button_RewardVideo");
        Do("tap Button_RewardVideo;wait 0.5");
        int offer = Env.Get<_Value>("Value_BonusStar").Value;
        Assert.True(Env.Active("Text_1_MainScen") && offer >= 10 && offer <= 20);
        Video();
        Assert.True(Env.Reported("[Ads] reward video watched"));
        Assert.Equal((offer, offer), (D.Number_Star, PlayerPrefs.GetInt("Number_Star")));

        // 90 s cooldown: the button is grey and off, both timers show 01:29; a tap is refused.
        _Timer stage = _Singleton<_MainScene_1_Data>._Instance.Timer_RewardVideo_Stage;
        Assert.True(!button.enabled && button.Icon.color != Color.white && stage.gameObject.activeSelf);
        foreach (_Timer t in new[] { Env.Get<_Timer>("Timer_RewardVideo"), stage })
            Assert.Equal(("Digit_1", "Digit_2", "Digit_9"), (t.Image_min_1.sprite.name, t.Image_sec_10.sprite.name, t.Image_sec_1.sprite.name));
        Do("tap Button_RewardVideo;wait 0.5");
        Assert.True(Pop.Popup == null);
        Do("wait 90");
        Assert.True(button.enabled && button.Icon.color == Color.white && !Env.Active("Timer_RewardVideo") && !stage.gameObject.activeSelf);
        Env.NoErrors();
    }

    [Fact]
    public void J13_Remove_ads()
    {
        Env.Fresh();
        Env.Start();
        // Unpaid: the store is asked and nothing is granted; the button stays, play shows the banner.
        Do("tap Button_RemoveAds;wait 0.5");
        Assert.True(Env.Reported("[IAP] purchase of da_iap_noad not paid") && !Env.Active("Text_1_Fail_RemoveAds"));
        Assert.True(!PlayerPrefs.HasKey("Restored") && Env.Active("Button_RemoveAds"));
        int n = StandIn.Reports.Count;
        Do("tap Button_Play;wait 1");
        Assert.True(Since(n, "[Ads] banner shown"));
        Do("tap Button_checkStart;tap Button_checkStart;tap Button_Pause;wait 0.5;tap Button_GoToMain;wait 2");

        // Paid in the store's dialog: ads are removed, the banner hides, the button goes, play shows no banner.
        Do("tap Button_RemoveAds");
        StandardPurchasingModule.MarkPaid("da_iap_noad");
        n = StandIn.Reports.Count;
        Do("wait 0.5");
        Assert.True(Since(n, "[IAP] purchase of da_iap_noad paid") && Since(n, "[Ads] banner hidden") && !Env.Active("Button_RemoveAds"));
        Assert.True(PlayerPrefs.HasKey("Restored") && !PlayerPrefs.HasKey("RestoreButton"));
        Do("tap Button_Play;wait 1");
        Assert.True(Env.Active("Button_checkStart") && !Since(n, "[Ads] banner shown"));
        Env.NoErrors();
    }

    [Fact]
    public void J14_Back_key()
    {
        Env.Fresh();
        Env.Start();
        // Bare menu: asks to exit (a second press while it opens is swallowed); back closes it.
        Do("key escape;key escape;wait 0.5");
        Assert.StartsWith("P_Popup_9", Pop.Popup.name);
        Do(Back);
        Assert.True(Pop.Popup == null);

        // Skin menu with too few stars: the bonus-star popup, the theme popup, then the menu.
        Do(Theme);
        Assert.True(On("Popup_Theme") && On("Popup_Theme_BonusStar"));
        Do(Back);
        Assert.True(On("Popup_Theme") && !On("Popup_Theme_BonusStar"));
        Do(Back);
        Assert.False(On("Popup_Theme"));
        Do(Back);
        Assert.False(Env.Active("Menu_Skin"));

        // Options: the tip first, then the menu; custom.
        Do("tap Button_Option;wait 0.5;tap Button_Tip;key escape");
        Assert.True(!Env.Active("Tip") && Env.Active("Menu_Option"));
        Do("key escape;wait 0.5;tap Button_Custom;wait 0.5");
        Assert.False(Env.Active("Menu_Option"));
        Do(Back);
        Assert.False(Env.Active("Menu_Custom"));

        // In play: back pauses; back again continues after the 3-2-1.
        Do("tap Button_Play;wait 1;tap Button_checkStart;tap Button_checkStart;tap Debug_PatternList;key escape");
        Assert.True(Env.Active("Menu_Pause") && Time.timeScale == 0);
        Do("key escape;wait 1");
        Assert.True(Time.timeScale == 0);
        Do("wait 2.5");
        Assert.True(!Env.Active("Menu_Pause") && Time.timeScale == 1);
        Dead();
        // The third new best brings the review (after the third loss's interstitial): back closes
        // it, then back goes home.
        Round("Button_Restart", 3, true);
        Round("Button_Restart", 6, false);
        Do("wait 1.5");
        Assert.True(Env.Active("Review"));
        Do("key escape");
        Assert.True(!Env.Active("Review") && Env.Active("Menu_GameOver"));
        Do("key escape;wait 2");
        Assert.True(!Env.Active("Menu_GameOver") && Env.Active("MainScene"));

        // With stars enough, the yes/no popup closes first.
        Do(Theme);
        Assert.True(On("Popup_Theme_YesNo"));
        Do(Back);
        Assert.True(On("Popup_Theme") && !On("Popup_Theme_YesNo"));
        Do(Back + ";" + Back);

        // The no-network notice closes first; then exit is agreed and the game quits.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Do("tap Button_Ranking;wait 0.5");
        Assert.True(NoNet.activeSelf);
        Do(Back);
        Assert.True(!NoNet.activeSelf && Pop.Popup == null);
        Do("key escape;wait 0.5;tap Button_Yes");
        Assert.True(Application.quitRequested);
        Env.NoErrors();
    }

    [Fact]
    public void J15_Offline() => Device("ja", () =>
    {
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Env.Start();
        // The ranking needs the network: the notice opens in the device's language; exit closes it.
        Do("tap Button_Ranking;wait 0.5");
        Assert.StartsWith("ネットワークの確認に失敗しました。", NoNet.GetComponentInChildren<Text>().text);
        Do("tap Button_Exit;wait 0.5");
        Assert.False(NoNet.activeSelf);
        // Korean picked: remove-ads is refused before the store is asked, in Korean.
        Do("tap Button_Option;wait 0.5;tap Language_Next;tap Button_GoBack;wait 0.5;tap Button_RemoveAds;wait 0.5");
        Assert.True(NoNet.activeSelf && Pop.Popup == null && !Env.Reported("[IAP]"));
        Assert.StartsWith("네트워크 확인에 실패했습니다.", NoNet.GetComponentInChildren<Text>().text);
        // Agreeing to a free-star video: the notice again, no video.
        Do("tap Button_Exit;wait 0.5;tap Button_RewardVideo;wait 0.5;tap Button_Agree;wait 0.5");
        Assert.True(NoNet.activeSelf && !Env.Reported("[Ads] reward video"));
        Do("tap Button_Exit;wait 0.5");
        Assert.True(!NoNet.activeSelf && Env.Active("Text_1_MainScen"));
        Env.NoErrors();
    });

    // A video closed early pays nothing but starts the cooldown, which covers and refuses the
    // agree of the skin menu's free-star offer too.
    [Fact]
    public void Skipped_video_pays_nothing_and_the_cooldown_covers_every_offer()
    {
        Env.Fresh();
        Env.Start();
        RewardBasedVideoAd.CloseNextEarly = true;
        Video();
        Assert.True(D.Number_Star == 0 && _Singleton<_Main_Manager_1_Event>._Instance.timer_Open_RewardVideo > 80);
        Do("tap Button_Skin;wait 0.5;tap Button_Player_Next;wait 1;tap Slot_Player;wait 0.5");
        var offer = Pop.Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>();
        Assert.True(Env.Active("Text_2_Skin") && offer._2_Image_Cover.enabled && !offer._1_Button_Agree.enabled && Env.Active("Timer_CoolDown"));
        int n = StandIn.Reports.Count;
        Do("tap Button_Agree;wait 1.5");
        Assert.True(Pop.Popup != null && !Since(n, "[Ads] reward video"));
        Env.NoErrors();
    }
}
