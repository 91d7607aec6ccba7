/*
 * While GlobalValues.isMenuAnime stays true, replays a menu animation every MENU_ANIME_TIME. Each
 * timeUp swaps the sprite, fires a random trigger and restarts the timer. Clearing the flag
 * therefore ends the loop after the current wait.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class FallMarshTimeCount : TimeCount
{
	public GameObject marshObj;

	public FallMarshTimeCount()
	{
	}

	public override void Start()
	{
		startTimeCount(GlobalValues.MENU_ANIME_TIME);
	}

	protected override void timeUp()
	{
		int random = default(int);

		if (GlobalValues.isMenuAnime)
		{
			changeMarsh();
			random = Random.Range(0, 5);

			if (random % 2 == 0)
			{
				CachedGameObject().GetComponent<Animator>().SetTrigger("start1");
			}
			else
			{
				CachedGameObject().GetComponent<Animator>().SetTrigger("start2");
			}

			startTimeCount(GlobalValues.MENU_ANIME_TIME);
		}
	}

	public virtual void changeMarsh()
	{
		int random = Random.Range(0, 5);
		int index = default(int);

		// Random.Range(0, 5) returns 0 to 4, so 3 draws in 5 pick pool child 0. Otherwise it picks
		// a child from index 7 up to the last one.
		if (random % 2 == 0)
		{
			index = 0;
		}
		else
		{
			index = Random.Range(7, GlobalValues.marshObjPoolTra.childCount);
		}

		marshObj.GetComponent<SpriteRenderer>().sprite = GlobalValues.marshObjPoolTra.GetChild(index).GetChild(0).GetComponent<SpriteRenderer>().sprite;
	}
}
