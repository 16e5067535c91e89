using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static _Build;

// The intro scene: the four intro images, the loading bar and _Init_4_Event_IntroScene, which
// loads "_2_Main".
public static class _Scene_1_Intro
{
    public static void Build()
    {
        // The lasting managers are built first, as part of this scene.
        _Scene_0_Managers.Build();
        Camera cam = Obj("Main Camera", null, 0, 0).AddComponent<Camera>();
        cam.tag = "MainCamera";
        // At z -10 the camera sees the sprites at z 0.
        cam.transform.position = new Vector3(0, 0, -10);
        Obj("EventSystem").AddComponent<EventSystem>();

        Transform canvas = UI("Canvas", null, 0, 0, 1080, 1920);
        canvas.gameObject.AddComponent<Canvas>();
        Add<_Init_0_Data>(canvas.gameObject);

        Image top = Img("Image_Intro_1_Top", canvas, 0, 500, 800, 300);
        Image middle = Img("Image_Intro_2_Middle", canvas, 0, 0, 800, 300);
        Image bottom = Img("Image_Intro_3_Bottom", canvas, 0, -500, 800, 300);
        Image end = Img("Image_Intro_4_End", canvas, 0, 0, 1080, 1920);

        RectTransform loading = UI("Loading", canvas, 0, -700, 800, 40);
        Add<_Init_1_Loading>(loading.gameObject);
        Image bar = Img("ProgressBar", loading, -400, 0, 800, 40);
        // The pivot sits at the loading board's left edge (-400 of its 800 px), so an x scale
        // going from 0 to 1 fills the bar rightward.
        bar.rectTransform.pivot = new Vector2(0f, 0.5f);
        bar.transform.localScale = new Vector3(0f, 1f, 1f);
        // The loading parts all start hidden or disabled.
        loading.gameObject.SetActive(false);
        Image outer = Img("Outer", canvas, 0, -700, 820, 60);
        outer.gameObject.SetActive(false);
        Image arrow = Img("Arrow", canvas, 400, -650, 60, 60);
        arrow.gameObject.SetActive(false);
        // Base_End shares the arrow's spot, 50 px above the bar's right end.
        GameObject baseEnd = UI("Base_End", canvas, 400, -650, 10, 10).gameObject;
        Image text = Img("Text_Loading", canvas, 0, -600, 300, 60);
        text.enabled = false;
        Add<_Init_2_Fade>(canvas.gameObject);
        Add<_Init_3_Load_MainScene>(canvas.gameObject);

        Sprite arrow1 = Art("Arrow_1", 60, 60), arrow2 = Art("Arrow_2", 60, 60);
        arrow.sprite = arrow1;
        Add<_Init_4_Event_IntroScene>(canvas.gameObject,
            "Image_Intro_1_Top", top, "Image_Intro_2_Middle", middle, "Image_Intro_3_Bottom", bottom, "Image_Intro_4_End", end,
            "progressBar", bar, "Outer", outer, "arrow", arrow, "Text_Loading", text, "Base_End", baseEnd,
            "Sprite_1", arrow1, "Sprite_2", arrow2);
    }
}
