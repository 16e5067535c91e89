/*
 * Adds an agree button that sets the Agree result; for popups flagged IsExitGamePopup, agreeing
 * also quits the application.
 */
using UnityEngine;

public class _Popup_1_Agree : _Popup
{
    public _Button _1_Button_Agree;

    [SerializeField] bool IsExitGamePopup;


    protected override void Update()
    {
        base.Update();
        _1_Check_Agree();
    }


    protected virtual void _1_Check_Agree()
    {
        if (_1_Button_Agree._CheckTouch())
        {
            _0_Result = _Enum_Popup_Result._2_Agree;

            if (IsExitGamePopup) Application.Quit();
        }
    }
}
