/*
 * Shows a Unity Ads video between levels. Awake initialises the SDK with the Android game ID and
 * starts a loading countdown. Update shows the ad once one is ready, or gives up when the
 * countdown runs out, and afterAdAppear then returns to the main scene for the rewarded zone.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class UnityAdsForNextLevel : MyMonoBehaviour {
    private string gameID = string.Empty;
    private string LogMsg = "LogMsg : ";
    private bool IsAds;
    private float time;
    public string zoneStr = "rewardedVideoZone";
    
    public virtual void Awake() {
        gameID = GlobalValues.ANDROID_UNITYADS_ID;
        Advertisement.Initialize(gameID, GlobalValues.isTest);
        time = GlobalValues.AD_LOADING_TIME;
    }
    
    /// <summary>
    /// Shows the ad once, when ready; until then counts down AD_LOADING_TIME and gives up for good
    /// when it reaches zero.
    /// </summary>
    public virtual void Update() {
        if (Advertisement.isReady(null) && !IsAds) {
            Advertisement.Show(zoneStr, new ShowOptions {
                resultCallback = delegate (ShowResult result) {
                    if (result == ShowResult.Finished) {
                        afterAdAppear();
                    } else if (result == ShowResult.Failed) {
                        afterAdAppear();
                    } else if (result == ShowResult.Skipped) {
                        afterAdAppear();
                    }
                }
            });
            LogMsg = string.Empty;
            // Set right after Show so the ad is requested only once and not on every frame while
            // it plays.
            IsAds = true;
        } else if (!IsAds) {
            time -= Time.deltaTime;
            GlobalValues.loadingPanel.SetActive(true);
            if (!(time > 0)) {
                GlobalValues.loadingPanel.SetActive(false);
                IsAds = true;
                afterAdAppear();
            }
            LogMsg = "Loading...";
        }
    }
    
    public virtual void afterAdAppear() {
        // Any other zoneStr value leaves the scene unchanged.
        if (zoneStr == "rewardedVideoZone") {
            GlobalFuncs.SwitchMCAfro(0);
            GlobalFuncs.SwitchMCMarsh(0);
            Application.LoadLevel("main");
        }
    }
}
