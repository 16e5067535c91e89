/*
 * Agree popup for reward videos. Agreeing requires the internet connection check to pass.
 * Subclasses feed a cooldown to _2_CheckCoolDown, which locks the agree button behind a cover and
 * a countdown timer while the cooldown is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Popup_1_Agree_1_RewardVideo : _Popup_1_Agree
{
    public _Timer _2_Timer_CoolDown;
    public Image _2_Image_AgreeButton;
    public Image _2_Image_Cover;

    protected _Main_Manager_1_Event _2_mEvent;


    protected void _2_CheckCoolDown(float CoolDown)
    {
        if (CoolDown > 0f)
        {
            _1_Button_Agree.enabled = false;
            _2_Timer_CoolDown._SetTimer(CoolDown);
            _2_Image_Cover.enabled = true;
        }
        else
        {
            // Unlocking runs only while the timer object is still active, so once the timer is
            // hidden this branch does nothing on later frames.
            if (_2_Timer_CoolDown.gameObject.activeSelf)
            {
                _2_Timer_CoolDown.gameObject.SetActive(false);
                _1_Button_Agree.enabled = true;
                _2_Image_Cover.enabled = false;
            }
        }
    }

    /// <summary>
    /// Replaces the base check without calling it, so IsExitGamePopup has no effect here. A failed
    /// connection check leaves the result unchanged.
    /// </summary>
    protected override void _1_Check_Agree()
    {
        if (_1_Button_Agree._CheckTouch())
        {
            if (_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection_withPopup())
            {
                _0_Result = _Enum_Popup_Result._2_Agree;
            }
        }
    }
}
