/*
 * Base popup. Update turns an exit-button touch into the Exit result, and _0_GetResult hands out
 * the pending result once, then resets it to _0.
 */
using UnityEngine;

public class _Popup : MonoBehaviour
{
    public _Button _0_Button_Exit;
    protected _Enum_Popup_Result _0_Result;


    protected virtual void Update()
    {
        if (_0_Button_Exit._CheckTouch())
        {
            _0_Result = _Enum_Popup_Result._1_Exit;
        }
    }

    public _Enum_Popup_Result _0_GetResult()
    {
        _Enum_Popup_Result Result = _0_Result;
        _0_Result = _Enum_Popup_Result._0;
        return Result;
    }

}
