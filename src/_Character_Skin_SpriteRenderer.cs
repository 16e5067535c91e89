/*
 * World-space version of the character skin view, drawing with SpriteRenderers. Indexes 2 and
 * above show skin-manager sprites unmasked, with the transform reset. Indexes 0 and 1 copy the
 * custom menu's photo image into the main renderer, drawn only inside the mask, and tint it
 * through a cover renderer. The menu component is cached in a static field shared by all
 * instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Character_Skin_SpriteRenderer : MonoBehaviour
{
    static _MainScene_Custom_0 Menu_Photo = null;

    [SerializeField] SpriteRenderer MainImage;
    [SerializeField] GameObject Mask;
    [SerializeField] SpriteRenderer Photo_Cover;

    [HideInInspector] public int _Index = -1;


    // === === === === === === === === === === === === === === === === ===

    public void _Set(int index)
    {
        _Index = index;

        if (_Index >= 2)
        {
            Mask.SetActive(false);
            MainImage.maskInteraction = SpriteMaskInteraction.None;

            _Set_Expression(CharacterSkinExpression._Idle);


            // Reset because an earlier photo skin may have moved, rotated or scaled the main
            // renderer.
            MainImage.transform.localPosition = Vector3.zero;
            MainImage.transform.localEulerAngles = Vector3.zero;
            MainImage.transform.localScale = Vector3.one;
            return;
        }

        if (Menu_Photo == null)
        {
            Menu_Photo = _Singleton<_Main_Manager_4_Object>._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
        }
        Menu_Photo._Setting();

        Mask.SetActive(true);
        MainImage.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;

        Image _PhotoImage = null;
        if (_Index == 0) _PhotoImage = Menu_Photo._Photo_0;
        else _PhotoImage = Menu_Photo._Photo_1;

        Transform TRF = _PhotoImage.transform;

        MainImage.sprite = _PhotoImage.sprite;
        MainImage.color = _PhotoImage.color;


        // The transform is copied only when the photo is not fully transparent; otherwise the
        // previous placement stays.
        if(_PhotoImage.color.a != 0f)
        {
            // The UI position is divided by 100 before being used as the renderer's local
            // position; rotation and scale are copied unchanged.
            MainImage.transform.localPosition = TRF.localPosition / 100f;
            MainImage.transform.localEulerAngles = TRF.localEulerAngles;
            MainImage.transform.localScale = TRF.localScale;
        }
    }
    /// <summary>
    /// Makes the renderer draw only outside the mask. The next _Set call restores the interaction
    /// for its mode.
    /// </summary>
    public void _Set_MaskInterAction_OutSide()
    {
        MainImage.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
    }


    public void _Set()
    {
        _Set(_Singleton<_Data>._Instance.SkinIndex_Player);
        _Set_Color_White();
    }
    public void _Set_Expression(CharacterSkinExpression expression)
    {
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
        if (_Index >= 2)
        {
            Photo_Cover.enabled = false;
            MainImage.color = newColor;
            return;
        }

        // Same cover rule as the canvas view: any tint is shown at 75% alpha, and white clears the
        // cover.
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
        _Set_Color(new Color(1f, 133f / 255f, 133f / 255f, 1f));
    }
}
