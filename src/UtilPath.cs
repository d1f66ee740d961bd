/*
 * Holds shared static strings: config file paths under the persistent data folder, resource folder
 * prefixes, store links, and the ad unit and game IDs that the ad managers read.
 */
using UnityEngine;

public class UtilPath {
    //配置文件
    public static string ConfigFolderPath = Application.persistentDataPath + "/config/";
    /// <summary>
    /// Static initializers run in textual order, so ConfigFolderPath must stay above these;
    /// otherwise it would still be null here and each path would be just the bare file name, such
    /// as Audio.json.
    /// </summary>
    public static string audioConfigPath = ConfigFolderPath + "Audio.json";
    public static string setConfigPath = ConfigFolderPath + "Set.json";
    public static string levelConfigPath = ConfigFolderPath + "Level.json";
    public static string collectConfigPath = ConfigFolderPath + "Collect.json";

    //Lang前缀
    public static string frameLv = "Lv_";

    //UIStyleSheet
    public static string collect = "Collect/";
    public static string level = "Level/";

    //图片资源
    public static string goods = "Goods/";
    public static string lang = "Langs/";
    public static string hint = "Hint/";
    //通过页面
    public static string over = "Over/";
    //评论社区
    public static string com = "Com/";

    //链接
    public static string iosFavoURL = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID?action=write-review";
    public static string androidFavoURL = "https://play.google.com/store/apps/details?id=com.example.game";
    /// <summary>
    /// These two end at the id parameter and need an app id appended to form a full link.
    /// </summary>
    public static string iosOtherURL = "https://itunes.apple.com/app/id";
    public static string androidOtherURL = "https://play.google.com/store/apps/details?id=";
    public static string iosMoreURL = "https://itunes.apple.com/developer/idYOUR_DEVELOPER_ID";
    public static string androidMoreURL = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
    
    //Google广告
    public static string iosBoxAdId = "YOUR_IOS_BOX_AD_UNIT_ID";
    public static string iosBannerAdId = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public static string iosInterstitialAdId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    public static string androidBoxAdId = "YOUR_ANDROID_BOX_AD_UNIT_ID";
    public static string androidBannerAdId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public static string androidInterstitialAdId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    //UnityAds
    public static string unityAdsIosId = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public static string unityAdsAndroidId = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
}
