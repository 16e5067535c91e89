// Stand-in for the Google Play Games plug-in (GooglePlayGames): the platform that becomes
// Social.Active, the device's signed-in player, score reports and the leaderboard screen.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Seconds the service takes to answer.
        internal const float AnswerSeconds = 0.1f;

        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        // Makes this platform the one Social's calls go to.
        public static PlayGamesPlatform Activate()
        {
            if (instance == null) InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void SignOut()
        {
            user.SignOut();
        }

        // The score is sent when online and signed in; the callback answers on a coming frame.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool sent = user.authenticated
                && Application.internetReachability != NetworkReachability.NotReachable;
            if (sent) StandIn.Report("[GooglePlay] score " + score + " reported to board " + board);
            StandIn.Later(AnswerSeconds, () => callback(sent));
        }

        public void ShowLeaderboardUI(string board)
        {
            if (!user.authenticated)
            {
                Debug.Log("ShowLeaderboardUI can only be called after authentication.");
                return;
            }
            StandIn.Report("[GooglePlay] leaderboard " + board + " shown");
        }
    }

    // The device's player: signs in when online.
    public class PlayGamesLocalUser : ILocalUser
    {
        bool signedIn;

        internal PlayGamesLocalUser()
        {
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        public void Authenticate(Action<bool> callback)
        {
            StandIn.Later(PlayGamesPlatform.AnswerSeconds, () =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    StandIn.Report("[GooglePlay] sign-in failed: offline");
                    callback(false);
                    return;
                }
                if (!signedIn) StandIn.Report("[GooglePlay] player signed in");
                signedIn = true;
                callback(true);
            });
        }

        internal void SignOut()
        {
            if (signedIn) StandIn.Report("[GooglePlay] player signed out");
            signedIn = false;
        }
    }
}
