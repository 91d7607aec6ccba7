/*
 * Keeps a single banner host alive across scene loads. On Start it creates a smart AdMob banner at
 * the bottom centre, using one fixed ID for both platforms in debug or test builds and the
 * GlobalValues iOS and Android IDs otherwise.
 */
using UnityEngine;
using Prime31;

[System.Serializable]
public class ADBanner : MonoBehaviour {
    [System.NonSerialized]  
    public static ADBanner instance;
    
    public virtual void Awake() {
        // The first instance becomes the shared instance, and any later copy destroys its own
        // GameObject.
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    
    public virtual void Start() {
        if (Debug.isDebugBuild || GlobalValues.isTest) {
            AdMob.createBanner("ca-app-pub-3940256099942544/2934735716", "ca-app-pub-3940256099942544/2934735716", AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
        } else {
            AdMob.createBanner(GlobalValues.AD_MOB_BANNER_IOS, GlobalValues.AD_MOB_BANNER_ANDROID, AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
        }
    }
}
