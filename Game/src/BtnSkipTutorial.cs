/*
 * On press, calls GlobalFuncs.SwitchMCAfro(0), clears the tutorial flag, and saves it at once to
 * PlayerPrefs under "isTutorial".
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnSkipTutorial : MonoBehaviour
{
	public BtnSkipTutorial()
	{
	}

	public virtual void onBtn()
	{
		GlobalFuncs.SwitchMCAfro(0);
		GlobalValues.isTutorial = false;
		PlayerPrefsX.SetBool("isTutorial", GlobalValues.isTutorial);
		PlayerPrefs.Save();
	}

	public virtual void Main()
	{
	}
}
