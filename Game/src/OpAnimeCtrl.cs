/*
 * Plays an opening sequence and then moves to the menu. Start fades animes[0] in through its
 * CanvasGroup alpha over speed seconds. onAnimeFadeInComplete then fades that object's Image to
 * transparent white over one second, and onImageFadeOutComplete cancels the remaining tweens and
 * loads the menu. animes[0] must have both a CanvasGroup and an Image.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OpAnimeCtrl : MonoBehaviour {
    public GameObject[] animes;
    public int animeType = (int)LeanTweenType.easeInOutQuad;
    public float speed = 1.5f;
    public Image panelImg;
    
    public virtual void Start() => LeanTween.value(gameObject, new System.Action<float>(onAnimeFadeInUpdate), 0f, 1f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(onAnimeFadeInComplete));
    
    public virtual void onAnimeFadeInUpdate(float val) => animes[0].GetComponent<CanvasGroup>().alpha = val;
    
    /// <summary>
    /// Both tweens drive the same alpha in opposite directions and both end in onAnimeFadeInComplete.
    /// </summary>
    public virtual void fadeAnimeOutAndIn() {
        LeanTween.value(gameObject, new System.Action<float>(onAnimeFadeOutUpdate), 1f, 0f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(onAnimeFadeInComplete));
        LeanTween.value(gameObject, new System.Action<float>(onAnimeFadeInAgainUpdate), 0f, 1f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(onAnimeFadeInComplete));
    }
    public virtual void onAnimeFadeOutUpdate(float val) => animes[0].GetComponent<CanvasGroup>().alpha = val;
    
    public virtual void onAnimeFadeInAgainUpdate(float val) => animes[0].GetComponent<CanvasGroup>().alpha = val;
    
    public virtual void onAnimeFadeInComplete() {
        // panelImg is fetched again here from animes[0], which replaces any value set in the
        // inspector.
        panelImg = animes[0].GetComponent<Image>();
        LeanTween.value(gameObject, new System.Action<float>(onImageFadeOutUpdate), 1f, 0f, 1f).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(onImageFadeOutComplete));
    }
    
    /// <summary>
    /// Sets the colour to white with the given alpha, so any tint is discarded.
    /// </summary>
    public virtual void onImageFadeOutUpdate(float val) => panelImg.color = new Color(1f, 1f, 1f, val);
    
    public virtual void onImageFadeOutComplete() {
        LeanTween.cancel(gameObject);
        Application.LoadLevel("menu");
    }
}
