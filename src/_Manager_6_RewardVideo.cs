/*
 * Loads and shows the shared rewarded video and turns its events into a result that the caller
 * collects once. Handlers are subscribed on the first load, and each close or load failure
 * requests a new video using the ads manager's request. Showing sets Result to No, the rewarded
 * event raises a flag, and the close event turns that flag into Success or Skip. _2_RewardResult
 * hands the value over and resets it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

// 11.25 리워드 비디오
public class _Manager_6_RewardVideo : _Singleton<_Manager_6_RewardVideo>
{
    public string ID_Android;
    public string ID_IOS;

    public RewardBasedVideoAd Reward;

    public _Enum_RewardVideo Result;

    private bool isRewarded;           // 보상 획득 여부

    // 광고 신청!
    public void _0_LoadAd()
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        // RewardBasedVideoAd.Instance is a shared object, so subscribing only once keeps each
        // handler from firing more than once per event.
        if (Reward == null)
        {
            Reward = RewardBasedVideoAd.Instance;                                       // Reward 컴포넌트 참조
            Reward.OnAdFailedToLoad += _3_Event_FailedToLoad;                      // 광고가 로드에 실패했을 경우
            Reward.OnAdClosed       += _4_Event_Closed;                            // 광고 창이 닫혔을 경우
            Reward.OnAdStarted      += _5_Event_Started;                           // 광고 창
            Reward.OnAdRewarded     += _6_Event_Rewarded;                          // 플레이어에게 보상을 준 경우
            Reward.OnAdLoaded       += _7_Event_Success;                           // 광고 로드 성공
        }

        // Null when the ads manager's Start ran offline.
        if (_Singleton<_Manager_5_Ads>._Instance.request_Video == null) { return; }
        Reward.LoadAd(_Singleton<_Manager_5_Ads>._Instance.request_Video, ID_Android);
    }



    // 광고 재생
    public bool _1_ShowRewardVideo()
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return false; }
        if (!Reward.IsLoaded()) { return false; }

        // Resets the result so an outcome left over from an earlier video is not reported.
        Result = _Enum_RewardVideo.No;
        Reward.Show();
        return true;
    }


    // 광고 결과
    public _Enum_RewardVideo _2_RewardResult()
    {
        // Read-and-clear: a second call after Success returns No.
        _Enum_RewardVideo result = Result;
        Result = _Enum_RewardVideo.No;
        return result;
    }


    // 이벤트
    private void _3_Event_FailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A failed load requests the video again at once.
        _0_LoadAd();
        _Singleton<_Manager_5_Ads>._Instance.Debug_Number_Fail_Video++;
    }

    private void _4_Event_Closed(object sender, EventArgs args)
    {
         // Reward before close gives Success; closing without the reward event gives Skip. The
         // flag is cleared so the next video starts unrewarded.
         if (isRewarded)
         {
             isRewarded = false;
             Result = _Enum_RewardVideo.Success;
         }
         else
         {
             Result = _Enum_RewardVideo.Skip;
         }
         _0_LoadAd();        // 비디오 광고 새로 로드
    }
    private void _5_Event_Started(object sender, EventArgs args)
    {
        Result = _Enum_RewardVideo.No;
    }
    private void _6_Event_Rewarded(object sender, Reward args)
    {
        isRewarded = true;
    }
    private void _7_Event_Success(object sender, EventArgs args)
    {
        _Singleton<_Manager_5_Ads>._Instance.Debug_Number_Success_Video++;
    }
}
