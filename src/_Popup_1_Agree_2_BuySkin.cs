/*
 * Skin purchase confirmation popup that shows the price passed to _2_Setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Popup_1_Agree_2_BuySkin : _Popup_1_Agree
{
    public _Value _2_Value_Pay;

    public void _2_Setting(int pay)
    {
        _2_Value_Pay._SetValue(pay);
    }
}
