/*
 * Reward-video popup whose agree button is locked by the event manager's stage reward-video
 * cooldown, which is rechecked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Popup_1_Agree_1_RewardVideo_1_Time : _Popup_1_Agree_1_RewardVideo
{
    public _Timer _3_Timer_RemainTime_toOpenStage;


    protected override void Update()
    {
        base.Update();

        // The event manager is fetched lazily, and the cooldown check is skipped until it exists.
        if (_2_mEvent == null)
        {
            _2_mEvent = _Singleton<_Main_Manager_1_Event>._Instance;
            if (_2_mEvent == null) return;
        }

        _2_CheckCoolDown(_2_mEvent.timer_Open_RewradVideo_Stage);
    }

    public void _3_SetTimer_RemainTime(int index_Stage)
    {
        
    }
}
