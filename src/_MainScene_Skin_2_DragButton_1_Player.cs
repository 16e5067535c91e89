/*
 * Fills one player-skin card in the skin menu. Ownership is the presence of a PlayerPrefs key
 * named after the skin, and the card shows it through white or disabled colouring. The card also
 * shows a progress bar toward unlocking, the price with a star, and a name label. _InitSetting
 * fills these parts and then calls the base setup, which sets the info and exclamation marks from
 * the overrides below.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Skin_2_DragButton_1_Player : _MainScene_Skin_2_DragButton
{
    /*---------------------------------------------*/
    // Serialize a Value
    [SerializeField] _Character_Skin_Canvas _Skin;
    [SerializeField] Transform Child_Name;
    [SerializeField] _Value Value;
    [SerializeField] GameObject Star;
    [SerializeField] Image ProgressBar;
    /*---------------------------------------------*/

    public override int _Get_Index() { return _Skin._Index; }
    /// <summary>
    /// The helpers below read _Skin._Index, not the index argument, so _Skin._Set runs before them.
    /// </summary>
    public override void _InitSetting(int index)
    {
        // Character Setting
        _Skin._Set(index);
        if (PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[index].Name))
            _Skin._Set_Color_White();
        else _Skin._Set_Color_Disable();

        InitSetting_ProgressBar();
        InitSetting_Value();
        InitSetting_Name();

        base._InitSetting(index);
    }
    protected override bool Check_Enable_Mark_Info()
    {
        // The info mark shows while the skin is not owned.
        return !PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Skin._Index].Name);
    }
    protected override bool Check_Enable_Mark_Exc()
    {
        return _Singleton<_Manager_1_Skin>._Instance._Check_Enable_Open_Skin(_Skin._Index);
    }
    /// <summary>
    /// The bar is hidden unless the skin is skin 0 or at or above the challenge start index, and
    /// only while it is not owned. Its colour follows the stage skin index from 0 to 5; other
    /// values leave it clear. The fill is a stat divided by a target and capped at 1. For example,
    /// 4 plays on skin 0 gives 0.4, and a high score of 45 on start index + 2 gives 0.5.
    /// </summary>
    void InitSetting_ProgressBar()
    {
        ProgressBar.transform.parent.gameObject.SetActive(false);

        int startIndex = _Singleton<_Manager_1_Skin>._Instance._Skin_StartIndex_Challenge;

        if (_Skin._Index < startIndex && _Skin._Index != 0) return;
        if (PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Skin._Index].Name)) return;
        Color color = Color.clear;
        switch (_Singleton<_Data>._Instance.SkinIndex_Stage)
        {
            case 0: color = new Color32(189, 253, 234, 255); break;
            case 1: color = new Color32(189, 225, 253, 255); break;
            case 2: color = new Color32(251, 168, 167, 255); break;
            case 3: color = new Color32(238, 163, 76, 255); break;
            case 4: color = new Color32(225, 220, 112, 255); break;
            case 5: color = new Color32(239, 212, 255, 255); break;
        }
        ProgressBar.color = color;
        float value = 0;
        if (_Skin._Index == 0) value = PlayerPrefs.GetInt("Number_PlayTime", 0) / 10f;
        else switch (_Skin._Index - startIndex)
            {
                // The first challenge skin always shows an empty bar. Offsets above 9 also leave
                // the value at 0.
                case 0: value = 0; break;
                case 1: value = PlayerPrefs.GetInt("Number_PlayTime", 0) / 50f; break;
                case 2: value = PlayerPrefs.GetFloat("Score_High", 0) / 90f; break;
                case 3: value = PlayerPrefs.GetInt("Number_PlayTime", 0) / 100f; break;
                case 4: value = PlayerPrefs.GetFloat("Score_High", 0) / 120f; break;
                case 5: value = PlayerPrefs.GetInt("Number_PlayTime", 0) / 300f; break;
                case 6: value = PlayerPrefs.GetInt("Number_Star_Total", 0) / 5000f; break;
                case 7: value = PlayerPrefs.GetFloat("Score_High", 0) / 180f; break;
                case 8: value = PlayerPrefs.GetInt("Number_Star_Total", 0) / 7500f; break;
                case 9: value = _Singleton<_Data>._Instance._GetTotalTime_inSec() / 4264f; break;
            }
        if (value > 1) value = 1;
        ProgressBar.transform.parent.gameObject.SetActive(true);

        // Fill is drawn by scaling the bar's x, so 0.5 covers half its width.
        ProgressBar.transform.localScale = new Vector3(value, 1, 1);
    }
    void InitSetting_Value()
    {
        Value.gameObject.SetActive(false);
        Star.SetActive(false);

        if (PlayerPrefs.HasKey(_Singleton<_Manager_1_Skin>._Instance.Skin_Player[_Skin._Index].Name)) return;

        // The price and star stay hidden when the skin is owned or its price is 0.
        int price = _Singleton<_Manager_1_Skin>._Instance.GetSkinValue_Player(_Skin._Index);
        if (price == 0) return;

        Value.gameObject.SetActive(true);
        Star.SetActive(true);
        Value._SetValue(price);
    }
    void InitSetting_Name()
    {
        // Hides every name label. Skins 2 and up then show child index - 2, so skin 5 shows child
        // 3; skins 0 and 1 show none.
        int Count = Child_Name.childCount;
        for (int i = 0; i < Count; i++)
            Child_Name.GetChild(i).gameObject.SetActive(false);

        if(_Skin._Index >= 2)
            Child_Name.GetChild(_Skin._Index - 2).gameObject.SetActive(true);
    }
}
