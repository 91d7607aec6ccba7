/*
 * Copies the inspector-set sceneObjArr into GlobalValues at Awake so other scripts can reach it.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class SceneObjPool : MyMonoBehaviour
{
	public Transform[] sceneObjArr;

	public SceneObjPool()
	{
	}

	public override void Awake()
	{
		GlobalValues.sceneObjArr = sceneObjArr;
	}
}
