/*
 * Sets the particle renderer's sorting layer to "FTONTMC1" at Start. It plays the ParticleSystem
 * and its children when the object is enabled, and stops them when it is disabled.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class StarParticle : MyMonoBehaviour
{
	public StarParticle()
	{
	}

	public override void Start()
	{
		particleSystem.renderer.sortingLayerName = "FTONTMC1";
	}

	public override void OnDisable()
	{
		CachedGameObject().GetComponent<ParticleSystem>().Stop(true);
	}

	public override void OnEnable()
	{
		CachedGameObject().GetComponent<ParticleSystem>().Play(true);
	}
}
