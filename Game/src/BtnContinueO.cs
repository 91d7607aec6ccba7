/*
 * On press, sets GlobalValues.isBtnContune, spawns a new clone of adObj every time, and activates
 * both o_hide and x_hide.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnContinueO : MonoBehaviour
{
	public GameObject adObj;
	public GameObject o_hide;
	public GameObject x_hide;

	public BtnContinueO()
	{
	}

	public virtual void onBtn()
	{
		GlobalValues.isBtnContune = true;
		Object.Instantiate(adObj);
		o_hide.SetActive(true);
		x_hide.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
