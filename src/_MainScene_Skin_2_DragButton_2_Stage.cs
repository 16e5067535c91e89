/*
 * Fills one stage-background card. It stores the stage index, shows that stage's sprite, and shows
 * the price with a dimmed background while the stage is not owned. The "FREE" text and the info
 * mark show while the stage is not owned. The exclamation mark shows when the skin manager allows
 * opening a stage that is not yet owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Skin_2_DragButton_2_Stage : _MainScene_Skin_2_DragButton
{
    /*---------------------------------------------*/
    // Non Serialize a Value
    int Index = -1;
    /*---------------------------------------------*/
    // Serialize a Value
    public _Timer _NeedTime;
    [SerializeField] _Value _StageValue;
    [SerializeField] Image Image_BG;
    [SerializeField] Image Image_Text_FREE;
    /*---------------------------------------------*/

    public override int _Get_Index() { return Index; }
    /// <summary>
    /// Index is stored first because the sprite lookup, the timer setup and the base mark checks
    /// all read it.
    /// </summary>
    public override void _InitSetting(int index)
    {
        Index = index;

        // Skin Stage BackGround Setting
        Image_BG.sprite = _Singleton<_Manager_1_Skin>._Instance.Skin_Stage[Index].Prefab_Sprite_Stage;

        // Timer Setting
        InitSetting_Timer();

        base._InitSetting(index);
    }
    protected override bool Check_Enable_Mark_Info()
    {
        // The FREE text is set here, so it refreshes whenever the base setup evaluates the info
        // mark.
        Image_Text_FREE.enabled = !_Singleton<_Data>._Instance.HaveSkin_Stage[Index];
        return !_Singleton<_Data>._Instance.HaveSkin_Stage[Index];
    }
    protected override bool Check_Enable_Mark_Exc()
    {
        if (_Singleton<_Manager_1_Skin>._Instance._Check_Enable_Open_Stage()
            && !_Singleton<_Data>._Instance.HaveSkin_Stage[Index])
            return true;
        else return false;
    }

    // Timer Setting
    void InitSetting_Timer()
    {
        _NeedTime.gameObject.SetActive(false);

        Image_BG.color = Color.white;
        // Owned stages keep a white background and hide the price. Unowned ones are dimmed and
        // show the stage price.
        if (_Singleton<_Data>._Instance.HaveSkin_Stage[Index])
        {
            _StageValue.transform.parent.gameObject.SetActive(false);
            return;
        }

        _StageValue.transform.parent.gameObject.SetActive(true);
        Image_BG.color = new Color32(45, 57, 57, 255);
        _StageValue._SetValue(_Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Stage());
    }
}
