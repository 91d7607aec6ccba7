/*
 * Starts play from the menu. The first press blocks menu input, and when isBtnTutorial is set it
 * turns on tutorial mode and saves it. It plays musicName, if that is not empty, on the BGM
 * channel and clears isMenuAnime. It then fades the menu's CanvasGroup alpha from 1 to 0 over one
 * second with LeanTween. When the fade completes, btnSkip appears and menuMCAnimationObj's
 * Animator gets its "start" trigger. Nothing here ever resets isOn, so every press after the first
 * is ignored.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnRun : MyMonoBehaviour
{
	public GameObject menuObj;
	public GameObject menuMCAnimationObj;
	public string musicName;
	public GameObject btnSkip;
	public bool isBtnTutorial;
	private CanvasGroup menuCanvasGroup;
	private bool isOn;

	public BtnRun()
	{
	}

	public override void Awake()
	{
		menuCanvasGroup = menuObj.GetComponent<CanvasGroup>();
		musicName = GlobalFuncs.FindGlobalValues(musicName);
	}

	public virtual void onBtn()
	{
		if (!isOn)
		{
			menuCanvasGroup.blocksRaycasts = false;

			if (isBtnTutorial)
			{
				GlobalValues.isTutorial = true;
				PlayerPrefsX.SetBool("isTutorial", GlobalValues.isTutorial);
				PlayerPrefs.Save();
			}

			if (musicName != string.Empty)
			{
				GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_BGM_INDEX, musicName, true);
			}

			GlobalValues.isMenuAnime = false;
			isOn = true;
			LeanTween.value(menuObj, new System.Action<float>(chnageAlpha), 1f, 0, 1f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(alphaFinished);
		}
	}

	public virtual void chnageAlpha(float val)
	{
		menuCanvasGroup.alpha = val;
	}

	public virtual void alphaFinished()
	{
		btnSkip.SetActive(true);
		menuMCAnimationObj.GetComponent<Animator>().SetTrigger("start");
	}
}
