/*
 * At Awake, sets the sprite's sorting order from its height and pauses or resumes the optional
 * Animator to match GlobalValues.isBgStop.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class SceneObjUnit : MyMonoBehaviour
{
	public GameObject animeObj;
	protected Animator anime;

	public SceneObjUnit()
	{
	}

	public override void Awake()
	{
		if (animeObj != null)
		{
			anime = animeObj.GetComponent<Animator>();
		}

		sortLayer();
	}

	public virtual void sortLayer()
	{
		// Lower objects draw in front: y 1.234 gives order -123, and y 0.5 gives -50.
		int orderInLayer = (int)(-Mathf.Round(CachedTransform().position.y * 100));
		CachedTransform().GetComponent<SpriteRenderer>().sortingOrder = orderInLayer;

		if (GlobalValues.isBgStop)
		{
			if (animeObj != null)
			{
				anime.speed = 0;
			}
		}
		else
		{
			if (animeObj != null)
			{
				anime.speed = 1;
			}
		}
	}
}
