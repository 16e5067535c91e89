/*
 * Adds an agree button to the challenge-skin popup: each frame, after the base popup update, a
 * touch on the button sets the popup result to _2_Agree.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Popup_2_ChallengeSkin_1_Open : _Popup_2_ChallengeSkin
{
    public _Button _1_Button_Agree;

    protected override void Update()
    {
        base.Update();

        _1_Check_Agree();
    }

    virtual protected void _1_Check_Agree()
    {
        if(_1_Button_Agree._CheckTouch())
        {
            _0_Result = _Enum_Popup_Result._2_Agree;
        }
    }
}
