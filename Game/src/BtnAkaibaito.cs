/*
 * On press, stores the address from GlobalValues.WORK_PAGE_ANDROID in url and opens it with
 * Application.OpenURL.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnAkaibaito : MonoBehaviour
{
	private string url;

	public BtnAkaibaito()
	{
	}

	public virtual void onBtn()
	{
		url = GlobalValues.WORK_PAGE_ANDROID;
		Application.OpenURL(url);
	}

	public virtual void Main()
	{
	}
}
