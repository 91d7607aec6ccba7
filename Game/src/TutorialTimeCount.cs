/*
 * When the TimeCount timer ends, this calls SwitchMCAfro(0), saves isTutorial as false and shows
 * the go panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TutorialTimeCount : TimeCount
{
	protected override void timeUp () {
		GlobalFuncs.SwitchMCAfro (0);
		GlobalValues.isTutorial = false;
		PlayerPrefsX.SetBool ("isTutorial", GlobalValues.isTutorial);
		PlayerPrefs.Save ();
		GlobalValues.goPannel.SetActive (true);
	}
}
