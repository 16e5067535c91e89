/*
 * Reward-video popup gated by the event manager's general reward-video cooldown. It also shows the
 * number of bonus stars offered.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Popup_1_Agree_1_RewardVideo_2_Star : _Popup_1_Agree_1_RewardVideo
{
    public _Value _3_Value_BonusStar;

    // === === === === === === === === === === === === === === === === ===

    protected override void Update()
    {
        base.Update();

        
        // The event manager is fetched lazily and the frame is skipped until it exists; after
        // that, the cooldown is applied every frame.
        if (_2_mEvent == null)
        {
            _2_mEvent = _Singleton<_Main_Manager_1_Event>._Instance;
            if (_2_mEvent == null) return;
        }

        _2_CheckCoolDown(_2_mEvent.timer_Open_RewardVideo);
    }

    public void _3_SetNumber_BonusStar(int Number)
    {
        _3_Value_BonusStar._SetValue(Number);
    }
}
