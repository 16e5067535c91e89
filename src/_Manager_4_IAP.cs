/*
 * Registers four store products with Unity IAP when a connection exists, keeps the controller and
 * extension provider that initialization hands back, and grants stars or ad removal when a
 * purchase is processed. Buying, restoring and checking ad removal all look up the non-consumable
 * product in the stored controller and read its receipt flag, while a "Restored" PlayerPrefs key
 * marks ad removal as done and blocks any further buying or restoring. The ads manager both calls
 * Check_AdsRemoved here and receives _HideBanner from here. Nothing works until OnInitialized has
 * stored both references, and each entry point first asks the internet checker.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

// 11.29 IAP
public class _Manager_4_IAP : _Singleton<_Manager_4_IAP>,
                              IStoreListener
{
    /// <summary>
    /// Stays null until OnInitialized runs while online; CheckInit, _RestorePurchase and
    /// Check_AdsRemoved all treat null as not ready.
    /// </summary>
    private IStoreController storeController;
    private IExtensionProvider extensionProvider;

    // 상품 ID
    public string Star_Pack_A = "da_iap_star_a";
    public string Star_Pack_B = "da_iap_star_b";
    public string Star_Pack_C = "da_iap_star_c";
    public string No_AD        = "da_iap_noad";

    void Start()
    {
        // Offline at startup means initialization is never attempted, and nothing in this class
        // retries it, so purchases stay unavailable for the session.
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(Star_Pack_A, ProductType.Consumable, new IDs {
            { Star_Pack_A, GooglePlay.Name },
            { Star_Pack_A, AppleAppStore.Name}
        });
        builder.AddProduct(Star_Pack_B, ProductType.Consumable, new IDs {
            { Star_Pack_B, GooglePlay.Name },
            { Star_Pack_B, AppleAppStore.Name}
        });
        builder.AddProduct(Star_Pack_C, ProductType.Consumable, new IDs {
            { Star_Pack_C, GooglePlay.Name },
            { Star_Pack_C, AppleAppStore.Name}
        });
        // Non-consumable, so the store keeps a receipt; the receipt checks below depend on this.
        builder.AddProduct(No_AD, ProductType.NonConsumable, new IDs {
            { No_AD, GooglePlay.Name },
            { No_AD, AppleAppStore.Name}
        });
        // Asynchronous: the outcome comes back later through OnInitialized or OnInitializeFailed
        // on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // If the connection dropped before this callback, the references are not kept and the
        // class stays uninitialized.
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return; }

        this.storeController    = sc;
        this.extensionProvider = ep;
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        return;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        return;
    }

    /// <summary>
    /// Returns Complete in every case, including unknown ids. Star packs add fixed amounts (buying
    /// B adds 200), while the ad-removal product only acts when a "RestoreButton" key exists.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;

        if      (productId == Star_Pack_A) { _Singleton<_Data>._Instance._AddStar(100); }    // A = 100
        else if (productId == Star_Pack_B) { _Singleton<_Data>._Instance._AddStar(200); }    // B = 200
        else if (productId == Star_Pack_C) { _Singleton<_Data>._Instance._AddStar(300); }    // C = 300

        else if (productId == No_AD && PlayerPrefs.HasKey("RestoreButton"))
        {
            _Singleton<_Manager_5_Ads>._Instance._HideBanner();

            // Setting "Restored" and deleting "RestoreButton" means a repeated callback for the
            // same product does nothing more.
            PlayerPrefs.SetString("Restored", "Restored");
            PlayerPrefs.DeleteKey("RestoreButton");
        }
        return PurchaseProcessingResult.Complete;
    }

    private bool CheckInit()
    {
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return false; }

        return storeController != null && extensionProvider != null;
    }

    /// <summary>
    /// True means the store purchase was started, not finished; stars or ad removal arrive later
    /// through ProcessPurchase.
    /// </summary>
    private bool Purchase(string id)
    {
        if (!CheckInit()) { return false; }

        // 복원된 사용자 일 경우 구매 불가
        if (PlayerPrefs.HasKey("Restored")) { return false; }

        // WithID gives null for an id that was not registered in Start.
        Product product = storeController.products.WithID(id);

        if (product == null) { return false; }
        if (!product.availableToPurchase) { return false; }
        // Star packs can be bought repeatedly, but an ad-removal product that already holds a
        // receipt cannot be bought again.
        if (product.hasReceipt && id == No_AD) { return false; }            // 광고 제거하기 버튼의 경우 영수증 체크 부분 추가

        storeController.InitiatePurchase(product);
        return true;
    }

    /// <summary>
    /// Relies on the local receipt flag rather than a store restore request: it succeeds only when
    /// the ad-removal product already has a receipt.
    /// </summary>
    public bool _RestorePurchase()
    {
        // 네트워크 연결 확인
        if (!_Singleton < _Manager_9_CheckInternet >._Instance._CheckConnection_withPopup()) { return false; }

        // 복원된 사용자 일 경우 복원 불가
        if (PlayerPrefs.HasKey("Restored")) { return false; }

        if (storeController == null) { return false; }

        Product product = storeController.products.WithID(No_AD);

        if (product == null) { return false; }
        if (!product.availableToPurchase) { return false; }
        if (!product.hasReceipt) { return false; }


        // 광고 제거 처리
        PlayerPrefs.SetString("Restored", "Restored");
        // With "Restored" now set and the receipt present, the ads manager hides the banner.
        _Singleton<_Manager_5_Ads>._Instance._Check_RemoveAds_Banner();
        return true;
    }

    public bool Purchase_RemoveAds()
    {
        // 네트워크 연결 확인
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection_withPopup()) { return false; }

        return Purchase(No_AD);
    }

    /// <summary>
    /// Any failed step returns false, so being offline or uninitialized counts as ads not removed.
    /// </summary>
    public bool Check_AdsRemoved()
    {
        // 광고 제거 이미 했는지 확인
        if (!_Singleton<_Manager_9_CheckInternet>._Instance._CheckConnection()) { return false; }

        if (storeController == null) { return false; }

        Product product = storeController.products.WithID(No_AD);

        if (product == null) { return false; }
        if (!product.availableToPurchase) { return false; }
        if (!product.hasReceipt) { return false; }

        return true;
    }
}
