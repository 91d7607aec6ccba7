using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OpAnimeCtrl : MonoBehaviour {
    public GameObject[] animes;
    public int animeType = (int)LeanTweenType.easeInOutQuad;
    public float speed = 1.5f;
    public Image panelImg;
    
    /// <summary>
    /// Fades the first entry of animes in over speed seconds, then fades its Image out and loads
    /// the menu.
    /// </summary>
    public virtual void Start() => LeanTween.value(gameObject, new System.Action<float>(f1), 0f, 1f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(c2));
    
    public virtual void f1(float val) => animes[0].GetComponent<CanvasGroup>().alpha = val;
    
    /// <summary>
    /// Both tweens drive the same alpha in opposite directions and both end in c2.
    /// </summary>
    public virtual void c1() {
        LeanTween.value(gameObject, new System.Action<float>(f2), 1f, 0f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(c2));
        LeanTween.value(gameObject, new System.Action<float>(f2_1), 0f, 1f, speed).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(c2));
    }
    public virtual void f2(float val) => animes[0].GetComponent<CanvasGroup>().alpha = val;
    
    public virtual void f2_1(float val) => animes[0].GetComponent<CanvasGroup>().alpha = val;
    
    /// <summary>
    /// Reads the Image from animes[0], so that object needs both a CanvasGroup and an Image.
    /// </summary>
    public virtual void c2() {
        panelImg = animes[0].GetComponent<Image>();
        // The image fade runs for a fixed one second, independent of speed.
        LeanTween.value(gameObject, new System.Action<float>(ft), 1f, 0f, 1f).setEase((LeanTweenType)animeType).setOnComplete(new System.Action(ct));
    }
    
    public virtual void ft(float val) => panelImg.color = new Color(1f, 1f, 1f, val);
    
    /// <summary>
    /// Cancels every tween on this object before leaving so no callback touches destroyed objects.
    /// </summary>
    public virtual void ct() {
        LeanTween.cancel(gameObject);
        Application.LoadLevel("menu");
    }
}
