/*
 * Fades a white full-screen panel out when the scene starts, then enables the start and store
 * buttons, plays the named background music if there is one, and hides the panel. Awake resolves
 * the music name through GlobalFuncs and picks the pitch. Start takes the panel's Image, which
 * onFadeUpdate needs, and starts the LeanTween fade whose callbacks do the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

[System.Serializable]
public class MainHome : MonoBehaviour {

	public int animeType = (int)LeanTweenType.easeInOutQuad;
	public float speed = 1f;
	public GameObject startBtn;
	public GameObject storeBtn;
	public bool isMain;
	public GameObject fadePanel;

	public string musicName;

	private Image fadeImage;
	private bool isChangePitch;
	

	// Use this for initialization
	public virtual void Awake () {
		musicName = GlobalFuncs.FindGlobalValues(musicName);

		// Only the track named audioBGMGame plays at 1.3 pitch; any other track is set back to 1.
		if(musicName == "audioBGMGame")
			isChangePitch = true;
		else
			isChangePitch = false;
		fadePanel.SetActive(true);
	}
	
	// Use this for initialization
	public virtual void Start () {
		fadeImage = fadePanel.GetComponent<Image>();
		LeanTween.value(this.gameObject, this.onFadeUpdate, 1f, 0f, speed).setEase((LeanTweenType)animeType).setOnComplete(this.onFadeComplete);
	}

	public virtual void onFadeUpdate(float val)
	{
		// change UI Color
		fadeImage.color = new Color(1f, 1f, 1f, val);
	}
	
	public virtual void onFadeComplete() {
		if(startBtn != null)
			startBtn.GetComponent<Button>().interactable=true;
		if(storeBtn != null)
			storeBtn.GetComponent<Button>().interactable=true;
		
		if(musicName != string.Empty){
			GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_BGM_INDEX, musicName, true);
			
			if(isChangePitch)
				GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().setPitch(GlobalValues.AUDIO_BGM_INDEX, 1.3f);
			else
				GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().setPitch(GlobalValues.AUDIO_BGM_INDEX, 1f);
		}

		fadePanel.SetActive(false);
		
		// Stops any tweens still bound to this object.
		LeanTween.cancel(this.gameObject);
	}
}
