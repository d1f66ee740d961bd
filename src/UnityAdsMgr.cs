using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsMgr : MonoBehaviour {
    public static UnityAdsMgr Instance;
    public CallBack onUpdataResult;

    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    private void OnDestroy() {
        Instance = null;
    }

    void Start() {
        string androidId = UtilPath.unityAdsAndroidId;
#if UNITY_IOS
        androidId = UtilPath.unityAdsIosId;
#endif
        Advertisement.Initialize(androidId, false);
    }

    public void OnClick() {
        //激励视频
        if (Advertisement.IsReady("rewardedVideo")) {
            UnityAdsRewardAd("rewardedVideo");
        }
    }

    //开启奖励视频广告播放
    public void UnityAdsRewardAd(string zone) {
        if (Advertisement.IsReady(zone)) {
            var options = new ShowOptions {
                resultCallback = HandleShowResult,
            };
            Advertisement.Show(zone, options);
        }
    }

    public void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                var levelData = DataManage.Instance.levelList.Find(p => p.id == GameController.Instance.CurLevel);
                if (levelData.hint) {
                    levelData.answer = true;
                }
                else {
                    levelData.hint = true;
                }
                DataManage.Instance.SetLevelData(levelData);
                if (onUpdataResult != null) {
                    onUpdataResult();
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        } 
    }
}
