/*
 * Overrides Awake with an empty body, so nothing runs at wake.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class StoreGroupData : MyMonoBehaviour
{
	public StoreGroupData()
	{
	}

	public override void Awake()
	{
	}
}
