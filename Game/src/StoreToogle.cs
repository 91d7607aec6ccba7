/*
 * Overrides Awake and OnEnable with empty bodies, and onBtn reads the Toggle's isOn but acts on
 * neither value.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class StoreToogle : MyMonoBehaviour
{
	public StoreToogle()
	{
	}

	public override void Awake()
	{
	}

	public override void OnEnable()
	{
	}

	public virtual void onBtn()
	{
		if (CachedGameObject().GetComponent<Toggle>().isOn)
		{
		}
	}
}
