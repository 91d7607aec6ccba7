/*
 * On press, fires the "start" trigger of the Animator on continuePanel, so continuePanel must
 * carry one.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnContinueX : MonoBehaviour
{
	public GameObject continuePanel;

	public BtnContinueX()
	{
	}

	public virtual void onBtn()
	{
		continuePanel.GetComponent<Animator>().SetTrigger("start");
	}

	public virtual void Main()
	{
	}
}
