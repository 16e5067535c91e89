using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The jobs of a round. The debug pattern list quiets the field or sends one formation; formations
// 1 and 2 aim at the centre along lines 11.25 degrees apart: Safe, on the rim between two, is missed.
public class Jobs_2_PlayTests
{
    static _Game_Data G => _Game_Data._Instance;
    static _Data D => _Data._Instance;
    static bool Dead => G.GameState == _Enum_GameState.PlayerDead;
    static _Game_Arrow_1_Data[] Flying => Object.FindObjectsOfType<_Game_Arrow_1_Data>();
    static _Character_Skin_SpriteRenderer Back => _Main_Manager_2_Background._Instance._Skin_Player;
    static readonly Vector2 Safe = new Vector2(-0.446f, 4.532f);

    // Plays frame by frame until the condition holds (at most the given seconds).
    static bool Until(Func<bool> done, float seconds = 15f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) StandIn.Frame();
        return done();
    }

    static void Begin(bool play = true)
    {
        Env.Fresh();
        Env.Start();
        if (play) Play();
    }

    static void Play() => Env.Do("tap Button_Play", "wait 1", "tap Button_checkStart", "tap Button_checkStart");

    // Drags the joystick so that the player goes to the world point.
    static void Steer(Vector2 to)
    {
        float r = (float)_Build.Get(Env.Get<_Game_Player_3_JoystickPad>("Joystick"), "jsRadi");
        Vector2 d = (to / G.Player.Field_Radi - G.Player.Posi_Scaled) * r;
        Env.Do(FormattableString.Invariant($"drag Joystick {d.x} {d.y} 0.1"));
    }

    // Until the game-over menu is up, and a moment more (for its sounds to start).
    static bool Over(float seconds = 15f)
    {
        bool up = Until(() => Env.Active("Menu_GameOver"), seconds);
        Env.Do("wait 0.1");
        return up;
    }

    // The next drop, with the item weights (shield, potion, ice, laser): the player waits across
    // the field from the passer-by, out of the item's way, until it lies still.
    static GameObject Drop(params int[] weights)
    {
        _Game_Manager_3_Item m = _Game_Manager_3_Item._Instance;
        string[] items = { "1_Shield", "2_Potion", "3_Ice", "4_Laser" };
        for (int i = 0; i < 4; i++) _Build.SetField(m, "_Persent_Item_" + items[i], weights[i]);
        GameObject other = (GameObject)_Build.Get(m, "Other");
        Assert.True(Until(() => !other.activeSelf, 3) && Until(() => other.activeSelf, 12));
        Steer(-(Vector2)other.transform.position.normalized * 4.5f);
        Assert.True(Until(() => m._Item_Remain && _Build.Get(m, "Coroutine_MoveItem") == null, 5));
        return items.Select(n => (GameObject)_Build.Get(m, "_Item_" + n)).Concat(new[] { m._1_Star_Gold, m._2_Star_Slivor, m._3_Star_Bronze }).Single(g => g.activeSelf);
    }

    static void Take(GameObject item) => Steer(item.transform.position);

    // Until an arrow that flew is taken out.
    static bool Cleared(float seconds)
    {
        var seen = new HashSet<_Game_Arrow_1_Data>();
        return Until(() => { seen.UnionWith(Flying); return seen.Any(a => a.isOut); }, seconds);
    }

    static SpriteRenderer Look(_Character_Skin_SpriteRenderer skin) => (SpriteRenderer)_Build.Get(skin, "MainImage");
    static (string, string) Faces => (Look(G.Player._Skin).sprite.name, Look(Back).sprite.name);
    static int Sounds(string clip) => Object.FindObjectsOfType<_Sound>().Count(s => s.audioSource.clip?.name == clip && s.audioSource.isPlaying);

    [Fact]
    public void J4_Play_a_round()
    {
        Begin(false);
        int stars = D.Number_Star;
        Env.Do("tap Button_Play", "wait 1");
        Assert.True(!Env.Active("MainScene") && Env.Active("Tutorial") && Time.timeScale == 0);
        Env.Do("tap Button_checkStart", "tap Button_checkStart", "wait 0.5");
        Assert.True(!Env.Active("Tutorial") && Flying.Length > 0);
        Assert.InRange(G.timer_Game, 0.45f, 0.6f);

        // A drag far past the pad holds the player on the circle.
        Env.Do("tap Debug_PatternList", "drag Joystick -98 995 0.3");
        Assert.Equal(1f, G.Player.Posi_Scaled.magnitude, 3);
        Assert.True(Vector2.Distance(new Vector2(-0.451f, 4.578f), G.Player.transform.position) < 0.01f);

        // Formation 2 comes in through the centre and leaves through the border.
        Env.Do("tap Pattern_02");
        _Game_Arrow_1_Data[] ring = Flying;
        Assert.Equal(4, ring.Length);
        var near = ring.ToDictionary(a => a, a => 9f);
        var last = ring.ToDictionary(a => a, a => 0f);
        Assert.True(Until(() =>
        {
            foreach (var a in ring.Where(a => !a.isOut)) near[a] = Mathf.Min(near[a], last[a] = a.transform.position.magnitude);
            return ring.All(a => a.isOut);
        }, 4));
        Assert.All(ring, a => Assert.True(near[a] < 0.5f && last[a] > 5.6f));

        // 100 bonus stars every 5 s.
        Env.Do("tap Debug_PatternList");
        Assert.True(G.Number_BonusStar == 0 && Until(() => G.Number_BonusStar == 100));
        Assert.InRange(G.timer_Game, 5f, 5.05f);
        Assert.Equal(stars + 100, D.Number_Star);

        // Hit by a formation aimed at the player, on a new best: high-score face, shake, hop, sounds.
        Env.Do("tap Pattern_06");
        Assert.True(Until(() => Dead, 5));
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(("Basic_HighScore", "Basic_HighScore"), Faces);
        Vector3 anchor = Back.transform.localPosition;
        Assert.True(Over(1) && Camera.main.transform.position == new Vector3(0, 0, -10));
        Assert.Equal((1, 1), (Sounds("GameOver_HighScoreFail"), Sounds("GameOver_HighScoreSuccess")));
        Assert.NotEqual(anchor, Back.transform.localPosition);

        // A shorter round: the dead face and no success sound.
        Env.Do("tap Button_Restart", "wait 2", "tap Button_checkStart", "tap Button_checkStart");
        Assert.True(Until(() => Dead, 5));
        Assert.Equal(("Basic_Dead", "Basic_Dead"), Faces);
        Assert.True(Over(1));
        Assert.Equal((1, 0), (Sounds("GameOver_HighScoreFail"), Sounds("GameOver_HighScoreSuccess")));
        Env.NoErrors();
    }

    [Fact]
    public void J5_Items()
    {
        Begin();
        _Game_Manager_3_Item m = _Game_Manager_3_Item._Instance;
        GameObject other = (GameObject)_Build.Get(m, "Other");
        Env.Do("tap Debug_PatternList", "wait 4.5");
        Assert.False(other.activeSelf);

        // After 5 s of clear field a passer-by walks in, drops an item (a shield) and walks out.
        GameObject shield = Drop(1, 0, 0, 0);
        Assert.True(Until(() => !other.activeSelf, 3));
        Take(shield);
        Assert.True(!shield.activeSelf && Env.Active("Effect_Shield"));
        Assert.InRange(G.Player._Item_Shield_Timer, 3.8f, 4f);
        // It takes one arrow (formation 2's top one) and ends.
        Steer(new Vector2(0, 4.55f));
        Env.Do("tap Pattern_02", "wait 0.3");
        Assert.True(!Dead && !Env.Active("Effect_Shield"));
        Assert.Equal(3, Flying.Length);
        Env.Do("tap Debug_PatternList");

        // The potion: large, blinking red, and the arrows aimed at the centre vanish on it.
        Take(Drop(0, 1, 0, 0));
        Steer(Vector2.zero);
        Color red = new Color(1f, 133f / 255f, 133f / 255f);
        Assert.Equal((red, "Basic_Potion"), (Look(G.Player._Skin).color, Look(Back).sprite.name));
        Env.Do("tap Pattern_01");
        Assert.True(Cleared(1.5f) && !Dead);
        Assert.Equal(2f, G.Player.transform.localScale.x);
        Env.Do("tap Debug_PatternList");
        var colours = new HashSet<Color>();
        Assert.True(Until(() => { colours.Add(Look(G.Player._Skin).color); return G.Player._Item_Potion_Timer == 0; }, 2));
        Assert.Subset(colours, new HashSet<Color> { red, Color.white });
        Assert.Equal((Color.white, 1f, "Basic_Idle"), (Look(G.Player._Skin).color, G.Player.transform.localScale.x, Look(Back).sprite.name));

        // Two stars: taken, they are added (besides the bonus stars).
        for (int i = 0; i < 2; i++)
        {
            int stars = D.Number_Star - G.Number_BonusStar, got = m._Number_getStar;
            GameObject star = Drop(0, 0, 0, 0);
            int n = star.GetComponent<_Game_Star_0_Data>().Number_of_Star;
            Take(star);
            Assert.Equal((stars + n, got + n), (D.Number_Star - G.Number_BonusStar, m._Number_getStar));
        }

        // Ice: the wave freezes a formation aimed at the player.
        Take(Drop(0, 0, 1, 0));
        Env.Do("tap Pattern_06", "wait 1.45");
        Assert.Equal(17, Flying.Count(a => a.timer_Ice > 0));
        Assert.False(Dead);
        Env.Do("tap Debug_PatternList");

        // Laser: the beam clears arrows crossing the centre.
        Take(Drop(0, 0, 0, 1));
        Steer(Safe);
        Env.Do("tap Pattern_01");
        Assert.True(Cleared(2.2f) && !Dead && Env.Active("Effect_Laser"));
        Env.Do("tap Debug_PatternList");

        // A star left lying leaves after its lifetime, and the next passer-by comes.
        GameObject left = Drop(0, 0, 0, 0);
        Assert.True(Until(() => !left.activeSelf, 4.5f) && !m._Item_Remain && left.transform.localPosition == Vector3.zero);
        Assert.True(Until(() => other.activeSelf, 5.5f));
        Env.NoErrors();
    }

    [Fact]
    public void J6_Pause()
    {
        Begin();
        AudioSource bgm = _Manager_2_Sound._Instance.Child_BGM;
        Env.Do("wait 0.2", "tap Button_Pause");
        Assert.True(Env.Active("Menu_Pause") && Time.timeScale == 0 && !bgm.isPlaying);
        float t = G.timer_Game;
        Env.Do("wait 1");
        Assert.Equal(t, G.timer_Game);

        // Continue counts 3-2-1; a tap or the back key during the count does not start it again.
        Env.Do("tap Button_Continue", "wait 1.5");
        var count = Env.Get<Image>("Countdown");
        Assert.True(!Env.Active("InSide") && count.sprite.name == "Countdown_2");
        Env.Do("tap OutSide", "key escape", "wait 1.4");
        Assert.Equal("Countdown_1", count.sprite.name);
        Env.Do("wait 0.2");
        Assert.True(!Env.Active("Menu_Pause") && Time.timeScale == 1 && bgm.isPlaying);
        Env.Do("wait 0.2");
        Assert.True(G.timer_Game > t + 0.15f);

        // Leaving the app pauses as well; home returns to the menu.
        Env.Do("leave", "return");
        Assert.True(Env.Active("Menu_Pause"));
        Env.Do("tap Button_GoToMain", "wait 2");
        Assert.True(Env.Active("Button_Play") && !Env.Active("GameScene") && bgm.isPlaying);
        Env.NoErrors();
    }

    [Fact]
    public void J7_Game_over()
    {
        Begin();
        _Game_Manager_3_Item m = _Game_Manager_3_Item._Instance;
        // A first loss, a new best: times, stars, fireworks, the time reported; the leaderboard.
        Assert.True(Over());
        float t = G.timer_Game;
        Assert.Equal((t, t), (D.Score_Last, D.Score_High));
        foreach (string n in new[] { "Timer_Last", "Timer_High" })
            Assert.Equal((int)(t * 100) % 100, (int)_Build.Get(Env.Get<_Timer>(n), "mSec"));
        Assert.Equal((m._Number_getStar, G.Number_BonusStar), (Env.Get<_Value>("Value_GetStar").Value, Env.Get<_Value>("Value_BonusStar").Value));
        Assert.All(Env.Get<Transform>("Effect_Particle").GetComponentsInChildren<ParticleSystem>(), p => Assert.True(p.isPlaying));
        Assert.True(Env.Reported("[GooglePlay] score " + (long)(t * 1000) + " reported"));
        Env.Do("tap Button_Ranking", "wait 0.1");
        Assert.True(Env.Reported("[GooglePlay] leaderboard YOUR_LEADERBOARD_ID shown"));
        Assert.Equal(RenderMode.ScreenSpaceCamera, Env.Get<Canvas>("Canvas").renderMode);

        // A video closed early gives no continue.
        RewardBasedVideoAd.CloseNextEarly = true;
        Env.Do("tap Ads_Continue", "wait 1");
        Assert.True(Env.Active("Cover_Continue") && !Env.Active("Ads_Continue") && Dead);

        // Restart; a longer round: a quiet field, then a formation aimed at the player.
        Env.Do("tap Button_Restart", "wait 2");
        Assert.True(!Env.Active("Menu_GameOver") && G.timer_Game == 0);
        Env.Do("tap Button_checkStart", "tap Button_checkStart", "tap Debug_PatternList");
        Steer(new Vector2(2, 0));
        Env.Do("wait 3", "tap Pattern_06");
        Assert.True(Over());
        Vector3 died = G.Player.transform.position;
        Assert.False(Env.Active("Review"));

        // Continue after a video: play resumes where the player died, the arrows cleared.
        Env.Do("tap Ads_Continue", "wait 1.2");
        Assert.True(Env.Active("Menu_Pause") && !Env.Active("Menu_GameOver") && !Dead);
        Assert.Empty(Flying);
        Assert.True(Vector3.Distance(died, G.Player.transform.position) < 0.01f);

        // Lost again: the x2-x5 bonus instead; the third new best asks for a review.
        Assert.True(Over(20));
        Assert.True(!Env.Active("Ads_Continue") && Env.Active("Review"));
        Env.Do("tap Button_Rate");
        Assert.True(Env.Reported("[Application] open https://play.google.com/store/apps/details?id="));
        Assert.False(Env.Active("Review"));
        int x = Env.Get<Transform>("Ads_Bonus").GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Number_")).Select(i => i.name[7] - '0').Single();
        int stars = D.Number_Star;
        Env.Do("tap Ads_Bonus", "wait 1.2");
        Assert.Equal(stars + (x - 1) * (G.Number_BonusStar + m._Number_getStar), D.Number_Star);
        Assert.True(Env.Active("Cover_Bonus") && !Env.Active("Ads_Bonus"));

        // Home; the third counted loss brings an interstitial.
        Env.Do("tap Button_Home", "wait 2");
        Assert.False(Env.Reported("[Ads] interstitial shown"));
        Env.Do("tap Button_Play", "wait 1");
        Assert.True(Over());
        Assert.True(Env.Reported("[Ads] interstitial shown"));

        // A shared screenshot.
        Env.Do("tap Button_Share", "wait 1.2");
        string shot = Path.Combine(Application.persistentDataPath, "GoodCircle_DodgeArrow_ScreenShot.png");
        Assert.True(File.Exists(shot));
        Assert.True(Env.Reported("[Android] share chooser 'Share your result' started: type image/png, file " + shot));
        Env.NoErrors();
    }

    [Fact]
    public void J16_Sound()
    {
        Begin(false);
        AudioSource bgm = _Manager_2_Sound._Instance.Child_BGM;
        Assert.True(bgm.isPlaying);
        Assert.Equal(("BGM_castle", 1f), (bgm.clip.name, bgm.volume));
        Env.Do("tap Button_Option", "wait 1", "tap Button_BGM", "wait 0.1");
        Assert.Equal(0f, bgm.volume);
        Env.Do("tap Button_BGM", "wait 0.1");
        Assert.Equal(1f, bgm.volume);

        // A pause pauses every sound; the end of the count resumes them.
        Env.Do("tap Button_GoBack", "wait 1");
        Play();
        Env.Do("wait 0.3");
        AudioSource[] sounds = Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).ToArray();
        Assert.True(sounds.Length > 1 && sounds.Contains(bgm));
        Env.Do("tap Button_Pause");
        Assert.DoesNotContain(sounds, s => s.isPlaying);
        Env.Do("tap Button_Continue", "wait 3.1");
        Assert.All(sounds, s => Assert.True(s.isPlaying));
        Assert.Equal(("BGM_castle", 1f), (bgm.clip.name, bgm.volume));

        // The game-over sounds play once, while the rest is paused.
        Assert.True(Over());
        Assert.Equal((1, 1), (Sounds("GameOver_HighScoreFail"), Sounds("GameOver_HighScoreSuccess")));
        Assert.False(bgm.isPlaying);
        Env.NoErrors();
    }

    [Fact]
    public void J17_Google_Play()
    {
        Begin(false);
        Assert.True(Env.Reported("[GooglePlay] player signed in"));
        string board = "[GooglePlay] leaderboard YOUR_LEADERBOARD_ID shown";
        Env.Do("tap Button_Ranking", "wait 0.2");
        Assert.Equal(1, StandIn.Reports.Count(r => r == board));
        Play();
        Assert.True(Over());
        Assert.True(Env.Reported("[GooglePlay] score " + (long)(G.timer_Game * 1000) + " reported to board YOUR_LEADERBOARD_ID"));
        Env.Do("tap Button_Ranking", "wait 0.2");
        Assert.Equal(2, StandIn.Reports.Count(r => r == board));
        // Offline, the no-network notice opens instead.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Env.Do("tap Button_Ranking", "wait 0.2");
        Assert.Equal(2, StandIn.Reports.Count(r => r == board));
        Assert.True(Env.Active("Popup"));
        Env.NoErrors();
    }

    [Fact]
    public void J18_Analytics()
    {
        Begin(false);
        Assert.True(Env.Reported("[Analytics] session started"));
        bool Event(string c, string a, string l) => Env.Reported($"[Analytics] event category '{c}', action '{a}', label '{l}'");
        Play();
        Assert.True(Event("Character", "Play", "play basic") && Event("Background", "Play", "theme castle"));
        // A round's record after Restart, and the next one after Home.
        for (int round = 1; round <= 2; round++)
        {
            if (round == 2) Env.Do("wait 2", "tap Button_checkStart", "tap Button_checkStart");
            Assert.True(Over());
            int t = (int)G.timer_Game;
            Env.Do(round == 1 ? "tap Button_Restart" : "tap Button_Home");
            Assert.True(round == 1 ? Event("Play", "Gameover", "restart") : Event("Play", "Homebutton", "home gameover"));
            Assert.True(Event("Play", "One time", $"one play {t}s") && Event("Play", "One get item", "S-0_P-0_I-0_L-0"));
            Assert.True(Event("Play", "Record total", "total play " + round));
            Assert.Equal(round, PlayerPrefs.GetInt("Number_PlayTime"));
        }
        Env.NoErrors();
    }

    [Fact]
    public void J19_Debug_tools()
    {
        // On a bought theme (sea), the music list: a clip's button switches the music.
        Env.Fresh();
        PlayerPrefs.SetInt("HaveSkin_Stage1", 1);
        PlayerPrefs.SetInt("SkinIndex_Stage", 1);
        Env.Start();
        AudioSource bgm = _Manager_2_Sound._Instance.Child_BGM;
        Assert.Equal("BGM_sea", bgm.clip.name);
        Env.Do("tap Button_ShowList", "wait 1");
        var clips = Env.Get<Transform>("Button_ShowList").GetComponentsInChildren<_Debug_0_Button>();
        Assert.True(clips.Length == 6 && Time.timeScale == 0);
        _Host.Tap(clips[2].transform.position);
        Assert.True(bgm.clip.name == "BGM_temple" && bgm.isPlaying);
        Env.Do("tap Button_ShowList", "wait 1");
        Assert.Equal(1f, Time.timeScale);

        // The pattern list stops the waves and plays the formation picked (16: rings of 24).
        Play();
        Env.Do("wait 0.3", "tap Debug_PatternList", "wait 1");
        Assert.Empty(Flying);
        Assert.True(Env.Active("Pattern_01") && Env.Active("Pattern_16"));
        Env.Do("tap Pattern_16");
        Assert.False(Env.Active("Pattern_01"));
        Assert.Equal(24, Flying.Count(a => a.transform.position.magnitude > 5f));

        // The game-over popup hides and comes back.
        Assert.True(Over());
        Transform over = Env.Get<Transform>("Menu_GameOver");
        Vector3 at = over.position;
        Env.Do("tap Button_DebugHide");
        Assert.Equal(at.z - 100f, over.position.z, 3);
        Env.Do("tap Button_DebugHide");
        Assert.Equal(at, over.position);

        // Reset clears the saved data and quits.
        Env.Do("tap Button_Home", "wait 2", "tap Button_Reset", "wait 2.5");
        Assert.True(Env.Reported("[Application] quit") && !PlayerPrefs.HasKey("Event_IntroScene"));
        Assert.Empty(File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
        Env.NoErrors();
    }
}
