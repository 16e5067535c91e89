using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class _Manager_3_GooglePlay : _Singleton<_Manager_3_GooglePlay>
{
    public string IOS_BoardID;

    protected override void Awake()
    {
        base.Awake();

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }



    public void _1_LogIn()
    {
        if(!_Manager_9_CheckInternet._Instance._CheckConnection())
        {
            return;
        }
        if (Social.localUser.authenticated)
        {
            return;
        }
        Social.localUser.Authenticate((bool success) =>
        {
        });
    }


    public void _2_LogOut()
    {
        if (!_Manager_9_CheckInternet._Instance._CheckConnection())
        {
            return;
        }
        ((PlayGamesPlatform)Social.Active).SignOut();
    }


    public void _3_Report_Time(float time)
    {
        if (!_Manager_9_CheckInternet._Instance._CheckConnection())
        {
            return;
        }

        if (!Social.localUser.authenticated)
        {
            return;
        }
        if (Application.isEditor == true)
        {
            return;
        }


        string leaderboardId = string.Empty;
#if UNITY_ANDROID
        leaderboardId = "YOUR_LEADERBOARD_ID";
#elif UNITY_IOS
        leaderboardId = IOS_BoardID;
#endif

        Social.ReportScore((long)(time * 1000), leaderboardId, (bool success) =>
        {
        });
    }

    public void _4_Show_Leaderboard()
    {
        if (!_Manager_9_CheckInternet._Instance._CheckConnection_withPopup())
        {
            return;
        }

        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                }
            });
        }
    }
}
