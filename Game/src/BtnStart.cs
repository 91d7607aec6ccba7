/*
 * Changes scene with a fade. A press plays a click sound, can switch the looping background music,
 * and tweens the fade panel from clear to opaque white. When the tween ends, onFadeComplete loads
 * the target scene and cancels this object's tweens.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BtnStart : MonoBehaviour {
    /// <summary>
    /// Stored as an int and cast back to LeanTweenType when the tween is built.
    /// </summary>
    public int animeType = (int)LeanTweenType.easeInOutQuad;
    public float speed = 1f;
    public GameObject fadePanel;
    private Image fadeImage;
    public string scene = string.Empty;
    public string musicName;
    public bool isJumpFromMainGame;
    public bool isMenuBtnStart;
    
    public virtual void onBtn() {
        fadePanel.SetActive(true);
        GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX, GlobalValues.AUDIO_SND_CLICK, false);
        // An empty musicName keeps the current background music playing.
        if (musicName != string.Empty) {
            GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_BGM_INDEX, musicName, true);
        }
        fadeImage = fadePanel.GetComponent<Image>();
        LeanTween.value(gameObject, new System.Action<float>(onFadeUpdate), 0f, 1f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(onFadeComplete));
    }
    
    public virtual void onFadeUpdate(float val) => fadeImage.color = new Color(1f, 1f, 1f, val);
    
    public virtual void onFadeComplete() {
        // The menu start button ignores scene and loads main, or tutorial while isTutorial is set.
        // Every other button loads scene.
        if (isMenuBtnStart) {
            GlobalValues.changeTime++;
            if (!GlobalValues.isTutorial) {
                Application.LoadLevel("main");
            } else {
                GlobalValues.isNowInTutorial = true;
                Application.LoadLevel("tutorial");
            }
        } else {
            GlobalValues.changeTime++;
            Application.LoadLevel(scene);
        }
        if (isJumpFromMainGame) {
            // These resets still run in this call after the scene load is requested.
            GlobalFuncs.SwitchMCAfro(0);
            GlobalFuncs.SwitchMCMarsh(0);
        }
        LeanTween.cancel(gameObject);
    }
}
