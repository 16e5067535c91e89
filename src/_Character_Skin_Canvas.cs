/*
 * Shows the player character on a UI canvas in one of two modes, chosen by skin index. Indexes 2
 * and above use sprites from the skin manager, switched by expression and tinted directly. Indexes
 * 0 and 1 copy a photo image (its sprite, colour and transform) from the custom menu screen, and
 * tint it through a cover image instead. The menu component is looked up once and cached in a
 * static field shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Character_Skin_Canvas : MonoBehaviour
{
    static _MainScene_Custom_0 Menu_Photo = null;

    [SerializeField] GameObject Mask;
    [SerializeField] Image Photo_Body, MainImage, Photo, Photo_Cover;

    public int _Index = -1;


    // === === === === === === === === === === === === === === === === ===

    public void _Set(int index)
    {
        _Index = index;
        MainImage.enabled = false;
        Photo.enabled = false;
        Photo_Body.enabled = false;

        // Sprite skins skip the mask and the photo path entirely and start with the idle
        // expression.
        if (_Index >= 2)
        {
            Mask.SetActive(false);
            MainImage.enabled = true;
            _Set_Expression(CharacterSkinExpression._Idle);
            return;
        }

        if (Menu_Photo == null)
        {
            Menu_Photo = _Singleton<_Main_Manager_4_Object>._Instance._MainScene_Menu_Custom.GetComponent< _MainScene_Custom_0>();
        }
        Menu_Photo._Setting();

        Mask.SetActive(true);
        Photo.enabled = true;
        Photo_Body.enabled = true;

        Image _PhotoImage = null;

        if (_Index == 0) _PhotoImage = Menu_Photo._Photo_0;
        else _PhotoImage = Menu_Photo._Photo_1;

        Photo.sprite = _PhotoImage.sprite;
        Photo.color = _PhotoImage.color;

        // A photo slot with no sprite hides the Photo image instead of showing an empty rect.
        if (Photo.sprite != null)
        {
            Photo.SetNativeSize();

            Photo.transform.localPosition = _PhotoImage.transform.localPosition;
            Photo.transform.localRotation = _PhotoImage.transform.localRotation;
            Photo.transform.localScale = _PhotoImage.transform.localScale;
        }
        else
        {
            Photo.enabled = false;
        }
    }
    public void _Set()
    {
        _Set(_Singleton<_Data>._Instance.SkinIndex_Player);
        _Set_Color_White();
    }

    public void _Set_Expression(CharacterSkinExpression expression)
    {
        // Photo skins have no expression sprites, so the call is ignored for indexes 0 and 1. For
        // other indexes, Skin_Player needs an entry at _Index.
        if (_Index < 2) return;

        switch (expression)
        {
            case CharacterSkinExpression._Idle:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_Idle;
                break;
            case CharacterSkinExpression._Potion:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_Potion;
                break;
            case CharacterSkinExpression._HighScore:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_HighScore;
                break;
            case CharacterSkinExpression._Dead:
                MainImage.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Index].Prefab_Sprite_Dead;
                break;
        }
    }


    public void _Set_Color(Color newColor)
    {
        // Sprite skins are tinted on the main image directly, and the cover is hidden.
        if(_Index >= 2)
        {
            Photo_Cover.enabled = false;
            MainImage.color = newColor;
            return;
        }

        // Photo skins are tinted through the cover at 75% alpha. White means no tint, so the cover
        // becomes fully transparent.
        if (newColor != Color.white)
        {
            newColor.a = 0.75f;
        }
        else
        {
            newColor = Color.clear;
        }

        Photo_Cover.enabled = true;
        Photo_Cover.color = newColor;
    }
    public void _Set_Color_White()
    {
        _Set_Color(Color.white);
    }
    public void _Set_Color_Disable()
    {
        _Set_Color(new Color(45f / 255f, 57f / 255f, 57f / 255f, 1f));
    }
    public void _Set_Color_Red()
    {
        _Set_Color(new Color (1f, 133f / 255f, 133f / 255f, 1f));
    }
}
