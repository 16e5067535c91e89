/*
 * Applies a skin index to a UI Image. Start reads the index from saved data according to Type,
 * mapping the user language to 0–4 for Language, and passes it to _SetImage. If sprites are
 * assigned, the image takes the sprite at that index. If none are assigned, only Stage images
 * change: they get a tint from a per-stage palette, in a normal or heavier variant chosen by
 * type_Color.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Image_Canvas : _Image
{
    public enum Type_Color
    {
        _1_Normal = 0,
        _2_Heavy,
    }
    [SerializeField] Type_Color type_Color;

    protected Image image;
    public bool isSetNativeSize = true;


    // === === === === === === === === === === === === === === === === ===

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        // -1 means no index. It stays -1 for Type No and for any language outside the five mapped,
        // and Start then changes nothing.
        int index = -1;

        if (Type == Type_Skin.Player)
        {
            index = _Singleton<_Data>._Instance.SkinIndex_Player;
        }
        else if (Type == Type_Skin.Stage)
        {
            index = _Singleton<_Data>._Instance.SkinIndex_Stage;
        }
        else if (Type == Type_Skin.Language)
        {
            _Data data = _Singleton<_Data>._Instance;
            // Returns without any change when saved data is not available yet.
            if (data == null) return;     

            if (data.UserLanguage == SystemLanguage.Korean)
                index = 0;

            else if (data.UserLanguage == SystemLanguage.English)
                index = 1;

            else if (data.UserLanguage == SystemLanguage.ChineseSimplified)
                index = 2;

            else if (data.UserLanguage == SystemLanguage.ChineseTraditional)
                index = 3;

            else if (data.UserLanguage == SystemLanguage.Japanese)
                index = 4;
        }

        if (index == -1)
        {
            return;
        }

        _SetImage(index);
    }

    public override void _SetImage(int index)
    {
        if (Type == Type_Skin.No) return;


        // Fetched again in case _SetImage runs on this object before its Awake.
        if (image == null)
        {
            image = GetComponent<Image>();
        }


        if (Prefabs_Sprite.Length == 0)
        {
            // Without sprites, only Stage images react; other types keep their look.
            if (Type != Type_Skin.Stage) return;

            Color newColor = Color.white;

            // Stage indexes 0 to 5 each have a colour pair, and stages 1 and 3 share the same
            // pair. Any other index leaves the image white.
            switch (index)
            {
                case 0:
                    switch (type_Color)
                    {
                        case Type_Color._1_Normal:
                            newColor = new Color(103f / 255f, 203f / 255f, 204f / 255f);
                            break;
                        case Type_Color._2_Heavy:
                            newColor = new Color(75f / 255f, 177f / 255f, 178f / 255f);
                            break;
                    }

                    break;
                case 1:
                    switch (type_Color)
                    {
                        case Type_Color._1_Normal:
                            newColor = new Color(77f / 255f, 167f / 255f, 234f / 255f);
                            break;
                        case Type_Color._2_Heavy:
                            newColor = new Color(45f / 255f, 140f / 255f, 210f / 255f);
                            break;
                    }
                    break;
                case 2:
                    switch (type_Color)
                    {
                        case Type_Color._1_Normal:
                            newColor = new Color(234f / 255f, 113f / 255f, 104f / 255f);
                            break;
                        case Type_Color._2_Heavy:
                            newColor = new Color(214f / 255f, 93f / 255f, 84f / 255f);
                            break;
                    }
                    break;
                case 3:
                    switch (type_Color)
                    {
                        case Type_Color._1_Normal:
                            newColor = new Color(77f / 255f, 167f / 255f, 234f / 255f);
                            break;
                        case Type_Color._2_Heavy:
                            newColor = new Color(45f / 255f, 140f / 255f, 210f / 255f);
                            break;
                    }
                    break;
                case 4:
                    switch (type_Color)
                    {
                        case Type_Color._1_Normal:
                            newColor = new Color(246f / 255f, 185f / 255f, 68f / 255f);
                            break;
                        case Type_Color._2_Heavy:
                            newColor = new Color(231f / 255f, 163f / 255f, 65f / 255f);
                            break;
                    }
                    break;
                case 5:
                    switch (type_Color)
                    {
                        case Type_Color._1_Normal:
                            newColor = new Color(201f / 255f, 128f / 255f, 246f / 255f);
                            break;
                        case Type_Color._2_Heavy:
                            newColor = new Color(155f / 255f, 85f / 255f, 198f / 255f);
                            break;
                    }
                    break;
            }

            image.color = newColor;
        }
        else
        {
            // The index must lie within Prefabs_Sprite. SetNativeSize resizes the rect to the
            // sprite only when isSetNativeSize is on and a sprite is present.
            image.sprite = Prefabs_Sprite[index];
            if (isSetNativeSize)
            {
                if (image.sprite != null)
                    image.SetNativeSize();
            }
        }
    }
}
