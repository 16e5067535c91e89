/*
 * Each frame, after the base circle-button update, a registered touch with a working connection
 * opens the Google Play leaderboard and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Button_GoogleRanking : _Button_CirCle
{
    protected override void Update()
    {
        base.Update();

        if (!_CheckTouch())
        {
            return;
        }

        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection_withPopup())
        {
            return;
        }

        _Singleton<_Manager_3_GooglePlay>._Instance._4_Show_Leaderboard();

        _Singleton<_Manager_8_GoogleAnalytics>._Instance._LogEvent("Play", "Gameover", "leaderboard");
    }
}
