using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J8-J10: the skin menu (player skins, stage themes) and the custom photo, played from the menu.
public class Jobs_3_SkinTests
{
    static _Data D => _Singleton<_Data>._Instance;
    static GameObject Popup => _Singleton<_Main_Manager_3_Popup>._Instance.Popup;

    // The player card now showing that skin.
    static string Card(int skin) =>
        Env.Get<_MainScene_Skin_1_SelectSkin>("Slot_Player").listButton.First(b => b._Get_Index() == skin).name;

    static void Prev(int n)
    {
        for (int i = 0; i < n; i++) Env.Do("tap Button_Player_Prev", "wait 1.2");
    }

    [Fact]
    public void J8_Player_skins()
    {
        Env.Fresh();
        PlayerPrefs.SetInt("Number_Star", 150);
        PlayerPrefs.SetInt("Number_Star_Total", 4990);
        Env.Start();
        Env.Do("tap Button_Skin", "wait 1");
        var slot = Env.Get<_MainScene_Skin_1_SelectSkin>("Slot_Player");
        // skins 3..10 cost 100: all openable, all on the Next side of skin 2
        Assert.True(Env.Get<Image>("ExcMark_Player_Next").enabled);
        Assert.False(Env.Get<Image>("ExcMark_Player_Prev").enabled);

        // a swipe of most of a card: the carousel settles on skin 3, numbered 2
        Env.Do("drag Card_2 -250 0", "wait 1.5");
        Assert.Equal(3, slot.index_Selected);
        Assert.Equal(0f, Env.Get<Transform>(Card(3)).localPosition.x);
        Assert.Equal(2, slot.Value_Display_Select.Value);

        // two fingers swiping back together move it as one would: skin 2; then on to skin 3 again
        Vector2 at = _Host.Centre(Card(3));
        for (int i = 0; i <= 30; i++)
        {
            StandIn.Touch(0, at + new Vector2(-30 + 250f * i / 30, 0)); StandIn.Touch(1, at + new Vector2(30 + 250f * i / 30, 0)); StandIn.Frame();
        }
        StandIn.Touch(0, null); StandIn.Touch(1, null);
        Env.Do("wait 1.5");
        Assert.Equal(2, slot.index_Selected);
        Env.Do("drag " + Card(2) + " -250 0", "wait 1.5");
        Assert.Equal(3, slot.index_Selected);

        // skin 3 bought for 100; the next skin's price shows 200
        Env.Do("tap " + Card(3), "wait 1");
        Assert.Equal(100, Env.Get<_Value>("Value_Pay").Value);
        Env.Do("tap Button_Agree", "wait 1");
        Assert.Equal(50, D.Number_Star);
        Assert.True(PlayerPrefs.HasKey("Player_Cat"));
        Assert.Equal(200, ((_Value)_Build.Get(Env.Get<_MainScene_Skin_2_DragButton_1_Player>(Card(4)), "Value")).Value);

        // 50 < 200: the tap offers a free-star video instead; watched, 10-20 stars come
        Env.Do("tap " + Card(4), "wait 1");
        Assert.True(Env.Active("Text_2_Skin"));
        Env.Do("tap Button_Agree", "wait 2");
        Assert.True(Env.Reported("[Ads] reward video watched"));
        Assert.InRange(D.Number_Star, 60, 70);
        Assert.False(PlayerPrefs.HasKey("Player_Dog"));

        // photo skin 0 after 0 of 10 plays: a progress popup
        Prev(3);
        Env.Do("tap " + Card(0), "wait 1");
        Assert.Equal("0 / 10", Popup.GetComponentInChildren<Text>().text);
        Env.Do("tap Button_Exit", "wait 1");
        Assert.False(PlayerPrefs.HasKey("Player_Photo0"));

        // the video's stars took the total to 5000: challenge skin 17 opens
        Prev(3);
        Env.Do("tap " + Card(17), "wait 1", "tap Button_Agree", "wait 1");
        Assert.True(PlayerPrefs.HasKey("Player_Alien"));

        // closing keeps the owned choice and shows it on the player
        Env.Do("tap Button_GoBack", "wait 1");
        Assert.Equal(17, D.SkinIndex_Player);
        Assert.Equal(17, PlayerPrefs.GetInt("SkinIndex_Player"));
        Assert.Equal("Alien_Idle", Env.Get<SpriteRenderer>("PlayerAnchor/Character/MainImage").sprite.name);
        Env.NoErrors();
    }

    [Fact]
    public void J9_Stage_themes()
    {
        Env.Fresh();
        PlayerPrefs.SetInt("Number_Star", 90);
        Env.Start();
        Env.Do("tap Button_Option", "wait 1");
        Image effect = Env.Get<Image>("Button_Effect");
        Assert.Equal(new Color(103f / 255f, 203f / 255f, 204f / 255f), effect.color);
        Env.Do("tap Button_GoBack", "wait 1", "tap Button_Skin", "wait 1", "tap StageCard_3", "wait 1");
        var menu = Env.Get<_MainScene_Skin_0>("Menu_Skin");
        Assert.Equal("Stage_sea", Env.Get<Image>("Image_StageSkin").sprite.name);

        // 90 < 100: buying offers a bonus-star video; watched, 10-20 stars come
        Env.Do("tap Button_Theme_Buy", "wait 1");
        Assert.True(Env.Active("Popup_Theme_BonusStar"));
        Env.Do("tap Button_BonusStar_Video", "wait 2");
        Assert.False(Env.Active("Popup_Theme_BonusStar"));
        int stars = D.Number_Star;
        Assert.InRange(stars, 100, 110);

        // buy: no keeps the stars, yes pays 100 and opens the theme
        Env.Do("tap Button_Theme_Buy", "wait 1");
        Assert.Equal(100, menu.Popup_Theme_YesNo.GetComponentInChildren<_Value>().Value);
        Env.Do("tap Button_Theme_No", "wait 1");
        Assert.False(Env.Active("Popup_Theme_YesNo"));
        Assert.False(D.HaveSkin_Stage[1]);
        Env.Do("tap Button_Theme_Buy", "wait 1", "tap Button_Theme_Yes", "wait 1");
        Assert.True(PlayerPrefs.HasKey("HaveSkin_Stage1"));
        Assert.Equal(stars - 100, D.Number_Star);
        Assert.False(Env.Active("Popup_Theme"));

        // closing on the owned theme applies it
        Env.Do("tap Button_GoBack", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("SkinIndex_Stage"));
        Assert.Equal("Stage_sea", Env.Get<SpriteRenderer>("BG").sprite.name);
        var shapes = (GameObject[])_Build.Get(_Singleton<_Main_Manager_2_Background>._Instance, "Hierarchy_Field_Component");
        Assert.Equal(new[] { false, true, false, false, false, false }, shapes.Select(s => s.activeSelf));
        Assert.Equal("BGM_sea", _Singleton<_Manager_2_Sound>._Instance.Child_BGM.clip.name);
        Assert.Equal("Title_Stage_1", Env.Get<Image>("Title_Stage").sprite.name);
        // the UI's stage colours (an option button) and a stage frame (on the game-over menu) switch too
        Assert.Equal(new Color(77f / 255f, 167f / 255f, 234f / 255f), effect.color);
        Transform frame = ((_Image_Field)Resources.FindObjectsOfTypeAll(typeof(_Image_Field)).Single()).transform;
        Assert.Equal(new[] { false, true, false, false, false, false }, Enumerable.Range(0, 6).Select(i => frame.GetChild(i).gameObject.activeSelf));
        Assert.True(Env.Active("P_Fish_0(Clone)"));
        Assert.False(Env.Active("P_Dock(Clone)"));

        // a locked theme played once after a video: the round starts on it, nothing is saved
        Env.Do("tap Button_Skin", "wait 1", "tap StageCard_3", "wait 1", "tap Button_Theme_Video", "wait 3");
        Assert.True(Env.Active("GameScene"));
        Assert.Equal(2, D.SkinIndex_Stage);
        Assert.Equal(1, PlayerPrefs.GetInt("SkinIndex_Stage"));
        Assert.Equal("Stage_temple", Env.Get<SpriteRenderer>("BG").sprite.name);
        Env.NoErrors();
    }

    [Fact]
    public void J10_Custom_photo()
    {
        string dir = Env.Fresh();
        string png = Path.Combine(dir, "pick.png");
        File.WriteAllBytes(png, new Texture2D(800, 400).EncodeToPNG());
        System.Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", png);
        Env.Start();
        Env.Do("tap Button_Custom", "wait 1");
        var custom = Env.Get<_MainScene_Custom_0>("Menu_Custom");
        var tut = Env.Get<_MainScene_Custom_2_Tutorial>("Menu_Custom");

        // the tutorial shows the first time, is dismissed, and replays on demand
        Assert.True(tut.Tutorial.activeSelf);
        Env.Do("tap Tutorial_CheckTouch", "wait 0.5");
        Assert.False(tut.Tutorial.activeSelf);
        Assert.True(PlayerPrefs.HasKey("Check_CustomTutorial"));
        Env.Do("tap Button_Re", "wait 0.5");
        Assert.True(tut.Tutorial.activeSelf);
        Env.Do("tap Tutorial_CheckTouch", "wait 0.5");

        // loaded: 800x400 fitted, then grown until the 560 mask is covered (scale 1.4)
        Env.Do("tap Button_Load", "wait 1");
        Assert.True(Env.Reported("[Gallery] image picked"));
        RectTransform pic = custom.Image_Picture.rectTransform;
        Assert.Equal(800, custom.Image_Picture.sprite.texture.width);
        Assert.Equal(1.4f, pic.localScale.x, 2);

        // a drag moves it, but never past the mask's edge: (1120 - 560) / 2
        Env.Do("drag Picture 90 0", "wait 0.2");
        Assert.Equal(100f, pic.localPosition.x, 0);
        Env.Do("drag Picture 400 0", "wait 0.2");
        Assert.Equal(280f, pic.localPosition.x, 0);

        // pinch: spread 150 px adds 1 to the scale; closing shrinks back only to covering
        Env.Do("pinch Picture 150", "wait 0.2");
        Assert.Equal(2.4f, pic.localScale.x, 1);
        Env.Do("pinch Picture -180", "wait 0.2");
        Assert.Equal(1.4f, pic.localScale.x, 2);

        // one finger of a pinch lifts and the other drags on: the picture follows it 20 px, no jump
        Vector2 c = _Host.Centre("MaskedPicture");
        float x = pic.position.x;
        StandIn.Touch(0, c); StandIn.Touch(1, c + new Vector2(100, 0)); StandIn.Frame();
        StandIn.Touch(1, null); StandIn.Frame();
        StandIn.Touch(0, c - new Vector2(20, 0)); StandIn.Frame();
        StandIn.Touch(0, null); StandIn.Frame();
        Assert.Equal(x - 20, pic.position.x, 1);

        // turn 90 degrees clockwise
        Env.Do("tap Button_Rotate_CW", "wait 0.2");
        Assert.Equal(270f, pic.localEulerAngles.z, 1);

        // slot 0 is locked until photo skin 0 opens: its progress popup, slot 1 stays chosen
        Env.Do("tap Slot_0", "wait 1");
        Assert.Equal("0 / 10", Popup.GetComponentInChildren<Text>().text);
        Env.Do("tap Button_Exit", "wait 1");
        Assert.True(custom._SlotsCheck[1].enabled);
        Assert.False(custom._SlotsCheck[0].enabled);

        // saved into slot 1 and shown as photo skin 1
        Env.Do("tap Button_Save", "wait 0.5");
        Assert.True(File.Exists(Path.Combine(dir, "Texture_CustomPicture1")));
        Assert.Equal(270f, PlayerPrefs.GetFloat("Key_zRota1"), 1);
        Assert.Equal(800, custom._Photo_1.sprite.texture.width);
        Env.Do("tap Button_GoBack", "wait 1", "tap Button_Skin", "wait 1", "tap Button_Player_Prev", "wait 1.2", "tap Button_GoBack", "wait 1");
        Assert.Equal(1, D.SkinIndex_Player);
        Assert.Same(custom._Photo_1.sprite, Env.Get<SpriteRenderer>("PlayerAnchor/Character/MainImage").sprite);
        Env.NoErrors();
    }
}
