/*
 * Every frame, resizes this button's image to its sprite's native size and sets the button's
 * pressed sprite to the entry of Prefabs_Sprite_PressedImage at the current stage skin index.
 * Components are fetched lazily, and an empty array makes it do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Game_Menu_GameOver_1_Button : MonoBehaviour
{
    // 재시작 버튼은 등장 시 재시작 스킨 기반으로 이미지 Pressed 적용
    _Data data;
    Button button;

    /// <summary>
    /// Indexed directly by the stage skin index, so it needs one sprite per stage.
    /// </summary>
    public Sprite[] Prefabs_Sprite_PressedImage;

    Image image;
    void Update()
    {
        if (Prefabs_Sprite_PressedImage.Length == 0)
        {
            return;
        }


        if (button == null)
        {
            button = GetComponent<Button>();
        }
        if (data == null)
        {
            data = _Singleton<_Data>._Instance;
        }
        if (image == null)
        {
            image = GetComponent<Image>();
        }

        image.SetNativeSize();

        int indexStage = data.SkinIndex_Stage;

        // The sprite state is rebuilt only when the pressed sprite differs from the current
        // stage's.
        if (button.spriteState.pressedSprite
            == Prefabs_Sprite_PressedImage[indexStage])
        {
            return;
        }

        // A fresh SpriteState leaves the other state sprites unset; only the pressed one is
        // filled.
        SpriteState spriteState = new SpriteState();

        spriteState.pressedSprite = Prefabs_Sprite_PressedImage[indexStage];
        button.spriteState = spriteState;

    }
}
