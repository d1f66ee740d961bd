using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Random = UnityEngine.Random;

//修复IL2CPP报错mono_method_get_unmanaged_callers (method=0x02fc76a8)
public sealed class MonoPInvokeCallbackAttribute : Attribute {
    public MonoPInvokeCallbackAttribute(Type type) {
    }
}

public class GoogleMobileAdsMgr : MonoBehaviour {
    
    public static GoogleMobileAdsMgr Instance;
    
    string _boxAdId;
    string _bannerAdId;
    string _interstitialAdId;
    
    
    BannerView BoxView;
    BannerView BannerView;
    private InterstitialAd interstitialAd;
    
    //回调队列
    Queue<Action> callbackQueue = new Queue<Action>();
    
    private void Awake() {
        Instance = this;
    }

    void Start() {
#if UNITY_IOS
        _boxAdId = UtilPath.iosBoxAdId;
        _bannerAdId = UtilPath.iosBannerAdId;
        _interstitialAdId = UtilPath.iosInterstitialAdId;
#endif
#if UNITY_ANDROID
        _boxAdId = UtilPath.androidBoxAdId;
        _bannerAdId = UtilPath.androidBannerAdId;
        _interstitialAdId = UtilPath.androidInterstitialAdId;
#endif
        //方块广告
        RequestBoxAd();
        BoxView.Hide();
        //横幅
        RequestBannerAd();
        BannerView.Hide();
        //插页
        RequestInterstitial();
    }

    void Update() {
        // Runs callbacks queued from our event handlers.
        while (callbackQueue.Count > 0) {
            callbackQueue.Dequeue()();
        }
    }
    
    /// <summary>
    /// 显示方块广告
    /// </summary>
    public void BoxViewShow() {
        BoxView.Show();
    }

    /// <summary>
    /// 关闭方块广告
    /// </summary>
    public void BoxViewHide() {
        BoxView.Hide();
    }

    //横幅
    public void BannerViewHide() {
        if (BannerView != null) {
            BannerView.Hide();
        }
    }

    //横幅显示
    public void BannerViewShow() {
        if (BannerView != null) {
            BannerView.Show();
        }
    }

    //插页
    public void InterstitialAdsShow() {
        if (interstitialAd.IsLoaded()) {
            interstitialAd.Show();
        }
        else {
            Debug.Log("播放失败,等待60秒后重新加载");
        }
    }

    /// <summary>
    /// Admob 方块广告请求
    /// </summary>
    public void RequestBoxAd() {
        if (BoxView != null) {
            BoxView.Destroy();
        }
        //创建横幅（参数：广告ID，广告尺寸，广告位置）
        BoxView = new BannerView(_boxAdId, AdSize.MediumRectangle, AdPosition.Center);
        //事件注册
        BoxView.OnAdLoaded += HandleBoxAdLoad;
        BoxView.OnAdFailedToLoad += HandleBoxAdFailedToLoad;
        //创建广告请求。
        AdRequest request = new AdRequest.Builder().Build();
        //加载广告
        BoxView.LoadAd(request);
    }

    /// <summary>
    /// Admob横幅广告请求
    /// </summary>
    public void RequestBannerAd() {
        if (BannerView != null) {
            BannerView.Destroy();
        }
        float screenDpWidth = Screen.width / Screen.dpi * 160;

        AdSize adSize;
        if (screenDpWidth >= 728) {
            adSize = AdSize.Leaderboard;
        }
        else if (screenDpWidth >= 468) {
            adSize = AdSize.IABBanner;
        }
        else {
            adSize = AdSize.Banner;
        }

        //创建横幅（参数：广告ID，广告尺寸，广告位置）
        BannerView = new BannerView(_bannerAdId, adSize, AdPosition.Bottom);
        //事件注册
        BannerView.OnAdLoaded += HandleBannerAdLoad;
        BannerView.OnAdFailedToLoad += HandleBannerAdFailedToLoad;
        //创建广告请求。
        AdRequest request = new AdRequest.Builder().Build();
        //加载广告
        BannerView.LoadAd(request);
    }

    /// <summary>
    /// Admob插页广告(全屏)请求
    /// </summary>
    public void RequestInterstitial() {
        if (interstitialAd != null) {
            interstitialAd.Destroy();
        }
        //请求获取代插屏广告实例
        interstitialAd = new InterstitialAd(_interstitialAdId);
        //事件注册
        interstitialAd.OnAdLoaded += HandleInterstitialLoaded;
        interstitialAd.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitialAd.OnAdOpening += HandleInterstitialOpened;
        interstitialAd.OnAdClosed += HandleInterstitialClosed;
        interstitialAd.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        // 创建广告请求.
        AdRequest request = new AdRequest.Builder().Build();
        //加载插页广告
        interstitialAd.LoadAd(request);
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args) {
        callbackQueue.Enqueue(() => { Debug.Log("插页加载中"); });
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        callbackQueue.Enqueue(() => {
            Invoke("RequestInterstitial", 30);
            Debug.Log("插页加载失败");
        });
    }

    public void HandleInterstitialOpened(object sender, EventArgs args) {
        callbackQueue.Enqueue(() => {
            CancelInvoke("RequestInterstitial");
        });
    }

    public void HandleInterstitialClosed(object sender, EventArgs args) {
        callbackQueue.Enqueue(() => {
            Invoke("RequestInterstitial", 120);
        });        
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
    }

    //---------------------方块------------------------
    //广告加载完成时
    public void HandleBoxAdLoad(object send, EventArgs args) {
        callbackQueue.Enqueue(() => {
            BoxView.Hide();
            CancelInvoke("RequestBoxAd");
            Debug.Log("方块加载中");
        });
    }

    //广告加载失败时
    public void HandleBoxAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        callbackQueue.Enqueue(() => {
            Invoke("RequestBoxAd", 30);
            Debug.Log("方块加载失败" + args.Message);
        });
    }

    //---------------------横幅------------------------

    //广告加载完成时
    public void HandleBannerAdLoad(object send, EventArgs args) {
        callbackQueue.Enqueue(() => {
            CancelInvoke("RequestBannerAd");
            BannerView.Hide();
            Debug.Log("横幅加载中");
        });
    }

    //广告加载失败时
    public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        callbackQueue.Enqueue(() => {
            Invoke("RequestBannerAd", 30);
            Debug.Log("横幅加载失败" + args.Message);
        });
    }
}
