using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    static _Data D => _Singleton<_Data>._Instance;

    static void Boot()
    {
        Env.Fresh();
        Env.Start();
    }

    // A round under way (tutorial already seen), the player at the centre.
    static _Game_Player_1_Data Play()
    {
        Env.Fresh();
        // Set between Fresh and Start, the same order the skin tests use for their star counts, so
        // the fresh state does not wipe it.
        PlayerPrefs.SetInt("Number_Tutorial", 2);
        Env.Start();
        Env.Do("tap Button_Play", "wait 1");
        // The round's player data is returned so tests can place the player or set its potion
        // timer directly.
        return _Singleton<_Game_Data>._Instance.Player;
    }

    [Fact]
    public void RecordTime_carries_seconds_into_minutes_hours_and_days()
    {
        Env.Fresh();
        // A bare _Data on a new object rather than the booted one, so the totals start from zero.
        _Data data = new GameObject("Data").AddComponent<_Data>();
        data._RecordTime(30f);
        data._RecordTime(95f);
        // 30 + 95 = 125 seconds carry into 2 minutes and 5 seconds.
        Assert.Equal(2, data.TotalTime_Min);
        Assert.Equal(5f, data.TotalTime_Sec, 3);
        // Adding 23 h 58 min to 0 h 2 min 5 s gives 24 h 0 min 5 s, which carries into 1 day; in
        // seconds that is 86400 + 5.
        data._RecordTime(23 * 3600f + 58 * 60f);
        Assert.Equal((1, 0, 0), (data.TotalTime_Day, data.TotalTime_Hour, data.TotalTime_Min));
        Assert.Equal(86400 + 5, data._GetTotalTime_inSec());
        Assert.Equal(1, PlayerPrefs.GetInt("TotalTime_Day"));
    }

    [Fact]
    public void Skin_and_stage_prices_rise_with_what_is_owned()
    {
        Boot();
        var m = _Singleton<_Manager_1_Skin>._Instance;
        // Skins 0, 11 and 20 cost nothing because goals open them; skins 1 and 10 cost 100 before
        // any purchase.
        Assert.Equal(new[] { 0, 100, 100, 0, 0 }, new[] { 0, 1, 10, 11, 20 }.Select(m.GetSkinValue_Player));
        // Each skin owned raises the next price: doubling up to 800, then growing by half each
        // time (800, 1200, 1800, 2700, 4050).
        int[] prices = { 100, 200, 400, 800, 1200, 1800, 2700, 4050 };
        for (int k = 0; k < 8; k++)
        {
            Assert.Equal(prices[k], m.GetSkinValue_Player(10));
            // Skins 3 to 10 are opened without paying; reading skin 10's price each time shows
            // that the count owned sets the price, not which skin.
            D._OpenSkin_Player(3 + k);
        }
        // stages: 100 per stage owned, nothing left to buy once all six are owned
        D._AddStar(200);
        // _OpenSkin_Stage spends nothing, so the 200 stars stay and affordability turns false at k
        // = 3, when the price reaches 300.
        for (int k = 1; k < 6; k++)
        {
            Assert.Equal(100 * k, m.GetSkinValue_Stage());
            Assert.Equal(100 * k <= 200, m._Check_Enable_Open_Stage());
            D._OpenSkin_Stage(k);
        }
        Assert.False(m._Check_Enable_Open_Stage());
        Env.NoErrors();
    }

    [Fact]
    public void Challenge_skins_open_exactly_at_their_goals()
    {
        Boot();
        var m = _Singleton<_Manager_1_Skin>._Instance;
        (int skin, string key, float below, float goal)[] goals = {
            (0, "Number_PlayTime", 9, 10), (11, "Number_SharingTime", 0, 1), (12, "Number_PlayTime", 49, 50),
            (13, "Score_High", 90, 90.01f), (14, "Number_PlayTime", 99, 100), (15, "Score_High", 120, 120.01f),
            (16, "Number_PlayTime", 299, 300), (17, "Number_Star_Total", 4999, 5000), (18, "Score_High", 180, 180.01f),
            (19, "Number_Star_Total", 7499, 7500) };
        // Each goal is tried one step below it, then at it; on the score goals, the round score
        // itself stays closed and 0.01 more opens the skin.
        foreach (var g in goals)
            foreach (float v in new[] { g.below, g.goal })
            {
                // Score_High is saved as a float and the other counters as ints; every int goal is
                // whole, so the cast keeps it exact.
                if (g.key == "Score_High") PlayerPrefs.SetFloat(g.key, v);
                else PlayerPrefs.SetInt(g.key, (int)v);
                Assert.Equal(v == g.goal, m._Check_Enable_Open_Skin(g.skin));
            }
        // Skin 20 stays closed after 71 min 3 s of play; one more second opens it.
        D._RecordTime(71 * 60 + 3);
        Assert.False(m._Check_Enable_Open_Skin(20));
        D._RecordTime(1);
        Assert.True(m._Check_Enable_Open_Skin(20));
        // a normal skin opens when its price is held; an owned skin never "opens" again
        D._AddStar(99);
        Assert.False(m._Check_Enable_Open_Skin(5));
        D._AddStar(1);
        Assert.True(m._Check_Enable_Open_Skin(5));
        D._OpenSkin_Player(5);
        Assert.False(m._Check_Enable_Open_Skin(5));
        Env.NoErrors();
    }

    [Fact]
    public void Data_keeps_only_better_scores_affordable_costs_and_owned_choices()
    {
        Boot();
        // Only a strictly higher score returns true; the equal 10 and the lower 5 return false,
        // yet 5 still becomes the last score.
        Assert.True(D._SetScore(10f));
        Assert.False(D._SetScore(10f));
        Assert.False(D._SetScore(5f));
        Assert.Equal((10f, 5f, 10f), (D.Score_High, D.Score_Last, PlayerPrefs.GetFloat("Score_High")));

        // A cost above the stars held is refused and changes nothing. Number_Star_Total counts
        // every star added (50 + 30 = 80) and is not reduced by spending.
        D._AddStar(50);
        Assert.False(D._CostStar(60));
        Assert.True(D._CostStar(50));
        D._AddStar(30);
        Assert.Equal((30, 30, 80), (D.Number_Star, PlayerPrefs.GetInt("Number_Star"), PlayerPrefs.GetInt("Number_Star_Total")));

        // An unowned skin (3) and one past the end (21) are refused, while skin 1 is accepted on a
        // fresh save; stage 1 needs opening first, and 6 lies past the six stages.
        Assert.False(D._SetSkinIndex_Player(3));
        Assert.False(D._SetSkinIndex_Player(21));
        Assert.True(D._SetSkinIndex_Player(1));
        Assert.False(D._SetSkinIndex_Stage(1));
        Assert.False(D._SetSkinIndex_Stage(6));
        D._OpenSkin_Stage(1);
        Assert.True(D._SetSkinIndex_Stage(1));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("SkinIndex_Player"), PlayerPrefs.GetInt("SkinIndex_Stage")));

        // Each toggle returns its new state and saves it as 0 or 1, so the first call turns both
        // off and the second turns them back on.
        Assert.Equal((false, false), (D._Turn_Effect(), D._Turn_BGM()));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Enable_Effect"), PlayerPrefs.GetInt("Enable_BGM")));
        Assert.Equal((true, true), (D._Turn_Effect(), D._Turn_BGM()));
        Assert.Equal(1, PlayerPrefs.GetInt("Enable_BGM"));
        Env.NoErrors();
    }

    [Fact]
    public void A_popup_result_is_read_once_and_only_exit_closes_it_by_itself()
    {
        Boot();
        var p = _Singleton<_Main_Manager_3_Popup>._Instance;
        // After Agree the popup stays until _3_ClosePopup, and the result is handed out once, then
        // reads as _0.
        p._OpenPopup_1_BuySkin(3);
        Env.Do("wait 0.5", "tap Button_Agree", "wait 0.5");
        Assert.Equal(_Enum_Popup_Result._2_Agree, p._2_GetResult_YesNo());
        Assert.Equal(_Enum_Popup_Result._0, p._2_GetResult_YesNo());
        Assert.True(p.Popup != null);
        p._3_ClosePopup();
        Env.Do("wait 0.5");
        // The wait lets the close finish before the popup is checked as gone.
        Assert.True(p.Popup == null);

        // Exit closes the popup on its own, but its result is still kept for one read.
        p._OpenPopup_6_2_Fail_Restore();
        Env.Do("wait 0.5", "tap Button_Exit", "wait 0.5");
        Assert.True(p.Popup == null);
        Assert.Equal(_Enum_Popup_Result._1_Exit, p._2_GetResult_YesNo());
        Assert.Equal(_Enum_Popup_Result._0, p._2_GetResult_YesNo());

        // a popup opened while the last one still shrinks stays open, and touch stays blocked
        p._OpenPopup_5_Agree_1_OpenStage();
        Env.Do("wait 0.5");
        // The close starts, and 0.1 s later, while the old popup is still shrinking, a new one
        // opens; after a second it must be open at full scale.
        p._3_ClosePopup();
        Env.Do("wait 0.1");
        p._OpenPopup_9_ExitGame();
        Env.Do("wait 1");
        Assert.True(p.Popup != null);
        Assert.Equal(1f, p.Popup.transform.localScale.x);
        Assert.True(_Main_Manager_1_Event._Instance.BlockTouch.enabled);
        Env.NoErrors();
    }

    [Fact]
    public void A_second_singleton_is_destroyed_and_the_first_stays()
    {
        Boot();
        var sound = _Singleton<_Manager_2_Sound>._Instance;
        var log = _Debug_3_Log._Instance;
        // Copies of both singleton objects are made; a frame later the originals are still the
        // instances and only one of each remains.
        UnityEngine.Object.Instantiate(sound.gameObject);
        UnityEngine.Object.Instantiate(log.gameObject);
        Env.Do("wait 0.1");
        Assert.Same(sound, _Singleton<_Manager_2_Sound>._Instance);
        Assert.Same(log, _Debug_3_Log._Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<_Manager_2_Sound>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<_Debug_3_Log>());
    }

    [Fact]
    public void Timer_and_Value_show_the_digits_of_their_value()
    {
        Env.Fresh();
        Sprite[] d = _Build.Arts("D", 11);
        _Timer t = _Build.UI("Timer", null).gameObject.AddComponent<_Timer>();
        t.Prefabs_Sprite_Number = d;
        string[] f = { "Image_Hour_10", "Image_Hour_1", "Image_min_10", "Image_min_1", "Image_sec_10", "Image_sec_1", "Image_mSec_10", "Image_mSec_1" };
        Image[] im = f.Select(n => _Build.Img(n, t.transform, 0, 0, 40, 60, false, d[0])).ToArray();
        for (int i = 0; i < 8; i++) _Build.SetField(t, f[i], im[i]);
        // Reads each image's sprite name from its third character to spell the digits shown.
        string Shown() => string.Concat(im.Select(i => i.sprite.name.Substring(2)));
        // 3725.37 s is 1 h 2 min 5 s and 37 hundredths: 01 02 05 37.
        t._SetTimer(3725.37f);
        Assert.Equal("01020537", Shown());
        // hidden hours are not drawn: the minutes keep counting within the hour
        im[0].enabled = false;
        // 7384.5 s is 2 h 3 min 4.5 s, but with the hour tens image hidden neither hour digit is
        // redrawn, so "01" stays from the last call.
        t._SetTimer(7384.5f);
        Assert.Equal("01030450", Shown());
        // A negative time shows zeros in every digit that is redrawn.
        t._SetTimer(-3f);
        Assert.Equal("01000000", Shown());

        RectTransform v = _Build.UI("Value", null, 0, 0, 400, 60);
        // Fields are set while the object is inactive, so the number is built from 407 only once
        // it is activated.
        v.gameObject.SetActive(false);
        _Value val = _Build.Add<_Value>(v.gameObject, "Prefab_NumberBoard", _Build.Img("Board", null).gameObject, "Prefabs_Sprite_Number", d, "Value", 407);
        v.gameObject.SetActive(true);
        // The digit images are sorted by x so the string reads left to right.
        string Digits() => string.Concat(Enumerable.Range(0, v.childCount).Select(v.GetChild)
            .OrderBy(c => c.localPosition.x).Select(c => c.GetComponent<Image>().sprite.name.Substring(2)));
        Assert.Equal("407", Digits());
        val._SetValue(0);
        Assert.Equal("0", Digits());
        val._SetValue(12345);
        Assert.Equal("12345", Digits());
    }

    [Fact]
    public void Arrows_that_left_are_reused_and_a_formation_waits_for_its_arrows_to_thin()
    {
        // untouchable all along, and no passer-by whose potion would end that
        Play()._Item_Potion_Timer = 1000;
        _Singleton<_Game_Manager_3_Item>._Instance.enabled = false;
        var m = _Singleton<_Game_Manager_2_Arrow>._Instance;
        // Starts formation 15 through the debug pattern list.
        Env.Do("tap Debug_PatternList", "tap Pattern_15");
        bool[] free = m.Pool_Arrow.Select(a => a.isOut).ToArray();
        int pool = free.Length, taken = free.Count(x => !x);
        // Each frame, a slot that turns from free to out is a newly taken arrow; the loop ends
        // once more arrows are taken than the pool holds, which proves slots are reused.
        for (int f = 0; f < 3000 && taken <= pool; f++)
        {
            Env.Do("wait 0.016");
            int now = 0;
            for (int i = 0; i < pool; i++)
            {
                if (free[i] && !m.Pool_Arrow[i].isOut) now++;
                free[i] = m.Pool_Arrow[i].isOut;
            }
            // formation 15 makes 135 arrows; the next wave may start once a quarter (33) remain
            if (taken <= 135 && taken + now > 135)
                Assert.InRange(m._Number_Arrow_Remain - (taken + now - 135), 0, 33);
            taken += now;
        }
        Assert.True(taken > pool);
        // Reuse, not growth: the pool's size is unchanged.
        Assert.Equal(pool, m.Pool_Arrow.Count);
        Env.NoErrors();
    }

    [Fact]
    public void Drops_cycle_item_item_star_star_and_follow_their_weights()
    {
        var player = Play();
        Env.Do("tap Debug_PatternList");
        var im = _Singleton<_Game_Manager_3_Item>._Instance;
        // With the other weights at zero, every item drop is Ice and every star drop is Silver, so
        // the sequence shows only the cycle.
        _Build.Set(im, "_Persent_int_1_Gold", 0, "_Persent_int_2_Silvor", 1, "_Persent_int_3_Bronze", 0,
            "_Persent_Item_1_Shield", 0, "_Persent_Item_2_Potion", 0, "_Persent_Item_4_Laser", 0);
        string[] kinds = { "Item_Shield", "Item_Potion", "Item_Ice", "Item_Laser", "Star_Gold", "Star_Silver", "Star_Bronze" };
        var seen = new List<string>();
        string last = null;
        // frame by frame: a star rolling over the player is taken within a few frames
        for (int f = 0; f < 6000 && seen.Count < 5; f++)
        {
            StandIn.Frame();
            string now = kinds.FirstOrDefault(Env.Active);
            // A kind is recorded only when it differs from the last frame's; two Ice drops count
            // twice only because a frame with nothing active lies between them.
            if (now != null && now != last) seen.Add(now);
            last = now;
            // the star is taken: the player walks onto it once it lies in the field
            Vector2 at = now == "Star_Silver" ? (Vector2)Env.Get<Transform>(now).position : Vector2.one * 9;
            // Posi_Scaled is the position divided by Field_Radi, so the player is put on the
            // silver star once it lies inside the field.
            if (at.magnitude < player.Field_Radi) player.Posi_Scaled = at / player.Field_Radi;
        }
        Assert.Equal(new[] { "Item_Ice", "Item_Ice", "Star_Silver", "Star_Silver", "Item_Ice" }, seen);
        Env.NoErrors();
    }

    [Fact]
    public void Joystick_stops_at_a_circle_on_stage_4_and_at_the_polygon_elsewhere()
    {
        var player = Play();
        // A long potion timer keeps the player untouchable throughout the drags.
        player._Item_Potion_Timer = 1000;
        // dragged far at 100 degrees: the circle's rim, or the polygon's side at its angle to
        // the nearest face (octagon 10, pentagon 26, hexagon 20 degrees)
        float C(float d) => Mathf.Cos(d * Mathf.PI / 180);
        // With the outer radius as 1, a side at angle a from its face's normal lies at cos(180/n)
        // / cos(a); index 0 is never read, since the loop starts at stage 1.
        float[] expected = { 1, C(22.5f) / C(10), C(36) / C(26), C(30) / C(20), 1, C(30) / C(20) };
        for (int s = 1; s < 6; s++)
        {
            D.SkinIndex_Stage = s;
            player.Posi_Scaled = Vector2.zero;
            // The offset (800 cos 100, 800 cos 10) is 800 px at 100 degrees; Invariant keeps the
            // decimal point whatever the culture.
            Env.Do(FormattableString.Invariant($"drag Joystick {800 * C(100)} {800 * C(10)} 0.3"));
            Assert.Equal(expected[s], player.Posi_Scaled.magnitude, 3);
        }
        Env.NoErrors();
    }
}
