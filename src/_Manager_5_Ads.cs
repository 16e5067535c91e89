/*
 * Creates and reloads AdMob banner and interstitial ads, builds the ad requests that the
 * reward-video manager also uses, and decides banner visibility from purchase state. When online,
 * Start builds three requests, then a coroutine waits for the event manager singleton before
 * loading the reward video and creating the first banner. A failed load rebuilds that ad at once
 * with the same request. The banner stays hidden until _Check_RemoveAds_Banner(bool) records that
 * play has started, and is shown unless both the "Restored" key and an IAP receipt are present.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

// 11.23 광고
public class _Manager_5_Ads : _Singleton<_Manager_5_Ads>
{
    public string ID_Banner_Android   = string.Empty;
    public string ID_Banner_IOS       = string.Empty;

    public string ID_InterAd_Android  = string.Empty;
    public string ID_InterAd_IOS      = string.Empty;

    /// <summary>
    /// When true, every request registers the simulator and the listed test devices.
    /// </summary>
    [SerializeField] private bool isTest = true;

    #region 광고 객체

      private BannerView Banner;
      public  InterstitialAd InterAd;

    #endregion

    /// <summary>
    /// Set when _ShowInterAd shows an ad; cleared when it closes or when a new interstitial is
    /// created.
    /// </summary>
    [HideInInspector] public bool _isShowing;


    #region DEBUG

    private int Debug_Number_Fail_Banner;
    private int Debug_Number_Success_Banner;

    private int Debug_Number_Fail_Inter;
    private int Debug_Number_Success_Inter;

    public  int Debug_Number_Fail_Video;
    public  int Debug_Number_Success_Video;

    #endregion

    #region REQUEST

    private AdRequest request_Banner;
    private AdRequest request_Inter;
    public  AdRequest request_Video;

    /// <summary>
    /// Builds a fresh request on each call; Start calls it once for each ad type.
    /// </summary>
    public AdRequest _Request()
    {
        AdRequest request = null;

         if (!isTest) { request = new AdRequest.Builder().Build(); }      // 실제 광고 ID
         else
         {
             request = new AdRequest.Builder()
              .AddTestDevice(AdRequest.TestDeviceSimulator)          // 테스트 ID
              .AddTestDevice("TEST_DEVICE_ID_1")     // 테스트 ID
              .AddTestDevice("TEST_DEVICE_ID_2")     // 테스트 ID
              .AddTestDevice("TEST_DEVICE_ID_3")     // 테스트 ID
              .AddTestDevice("TEST_DEVICE_ID_4")     // 테스트 ID
              .AddTestDevice("TEST_DEVICE_ID_5")     // 테스트 ID
              .AddTestDevice("TEST_DEVICE_ID_6")     // 테스트 ID
              .Build();
         }
        return request;
    }

    #endregion

    private int Debug_Int;
    private bool Once_IsStarted;
    void Start()
    {
        // Offline here leaves all three requests null, so banner, interstitial and reward-video
        // loads later return early at their null-request checks.
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        request_Banner = _Request();
        request_Inter  = _Request();
        request_Video  = _Request();

        StartCoroutine(Coroutine());
    }

    private System.Collections.IEnumerator Coroutine()
    {
        // Polls once per frame until the event manager singleton exists.
        while (_Singleton<_Main_Manager_1_Event>._Instance == null) { yield return null; }

        _Singleton<_Manager_6_RewardVideo>._Instance._0_LoadAd();
        CreateNewBanner();
    }


    #region 배너 광고

    /// <summary>
    /// Any existing banner is unsubscribed and destroyed first, so the handlers of an old banner
    /// cannot fire again.
    /// </summary>
    private void CreateNewBanner()
    {
        Debug_Int++;

        if (Banner != null)
        {
           Debug.Log("Banner Destroied !");
           Banner.OnAdLoaded        -= Success_Banner;
           Banner.OnAdFailedToLoad  -= ReLoad_Banner;
           Banner.Destroy();
           Banner = null;
        }

        // Returning here after the destroy leaves Banner null, so _HideBanner and
        // _Check_RemoveAds_Banner then do nothing.
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }
        if (request_Banner == null) { return; }

        Banner = new BannerView(ID_Banner_Android, AdSize.SmartBanner, AdPosition.Top);
        Banner.OnAdLoaded       += Success_Banner;
        Banner.OnAdFailedToLoad += ReLoad_Banner;
        Banner.LoadAd(request_Banner);

        // Before the started flag is set the new banner stays hidden; afterwards a recreated
        // banner is shown directly here.
        if (!Once_IsStarted) { Banner.Hide(); }
        else                 { Banner.Show(); }
    }

    private void Success_Banner(object sender, System.EventArgs args)
    {
        Debug_Number_Success_Banner++;
    }

    /// <summary>
    /// Every failed load rebuilds the banner, which loads again with the same request.
    /// </summary>
    private void ReLoad_Banner(object sender, AdFailedToLoadEventArgs args)
    {
        Debug_Number_Fail_Banner++;
        CreateNewBanner();
    }
    #endregion

    #region 전면 광고

    public void CreateNewInterAd()
    {
        if (InterAd != null)
        {
            InterAd.OnAdLoaded       -= Success_InterAd;
            InterAd.OnAdClosed       -= Closed_InterAd;
            InterAd.OnAdFailedToLoad -= ReLoad_InterAd;
            InterAd.Destroy();
        }

        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }
        if (request_Inter == null) { return; }

        InterAd = new InterstitialAd(ID_InterAd_Android);
        InterAd.OnAdLoaded       += Success_InterAd;
        InterAd.OnAdClosed       += Closed_InterAd;
        InterAd.OnAdFailedToLoad += ReLoad_InterAd;
        // A freshly created interstitial is not showing yet.
        _isShowing = false;

        InterAd.LoadAd(request_Inter);
    }

    private void Success_InterAd(object sender, System.EventArgs args)
    {
        Debug_Number_Success_Inter++;
    }

    private void Closed_InterAd(object sender, System.EventArgs args)
    {
        _isShowing = false;
    }

    private void ReLoad_InterAd(object sender, AdFailedToLoadEventArgs args)
    {
        Debug_Number_Fail_Inter++;
        CreateNewInterAd();
    }
    #endregion


    #region 기능

    /// <summary>
    /// The banner is hidden only when the "Restored" key exists and the IAP manager reports a
    /// receipt. For example, with "Restored" set but offline, Check_AdsRemoved returns false and
    /// the banner is shown.
    /// </summary>
    public void _Check_RemoveAds_Banner()
    {
        if (Banner == null)
        {
            return;
        }

        if (!PlayerPrefs.HasKey("Restored"))
        {
            Banner.Show();
            return;
        }

        if (!_Singleton<_Manager_4_IAP>._Instance.Check_AdsRemoved())
        {
            Banner.Show();
            return;
        }

        Banner.Hide();
    }

    /// <summary>
    /// Records the started flag that CreateNewBanner reads when a banner is rebuilt.
    /// </summary>
    public void _Check_RemoveAds_Banner(bool isStarted)
    {
        Once_IsStarted = isStarted;
        _Check_RemoveAds_Banner();
    }

    public void _HideBanner()
    {
        if (Banner == null) { return; }
        Banner.Hide();
    }

    /// <summary>
    /// Returns false when no interstitial is loaded, or when ads are removed under the same two
    /// conditions that hide the banner.
    /// </summary>
    public bool _ShowInterAd()
    {
        if (InterAd == null) { return false; }
        if (!InterAd.IsLoaded()) { return false; }

        if (PlayerPrefs.HasKey("Restored") && _Singleton<_Manager_4_IAP>._Instance.Check_AdsRemoved())
        {
            return false;
        }

        InterAd.Show();
        _isShowing = true;
        return true;
    }
    #endregion
}
