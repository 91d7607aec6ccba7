/*
 * Runs the no-die timer, whose maximum is read from nowNoDieTimeMax at Awake. startCount first
 * resets the first-child sprites of the three MC transforms to white. When isGoldAfro is not set,
 * it runs this slider, turns on the fire effect and sets isEatNoDieFood. When isGoldAfro is set,
 * it instead marks isFromNoDie and hands the count to GoldAfroTimeSlider. timeOutFunc plays
 * AFRO_SMALL, calls MCFireDis, sets isDisAfro and isDis, and runs changeAfroAnime.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class NoDieTimeSlider : TimeSlider
{
	public NoDieTimeSlider()
	{
	}

	public override void Awake()
	{
		timeMax = GlobalValues.nowNoDieTimeMax;
	}

	public override void startCount()
	{
		GlobalValues.mcBodyTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		GlobalValues.mcMarshTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		GlobalValues.mcAfroTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;

		if (!GlobalValues.isGoldAfro)
		{
			CachedGameObject().SetActive(true);
			base.startCount();
			GlobalValues.mcEffectFireObj.SetActive(true);
			GlobalValues.isEatNoDieFood = true;

			// When nowAfroI is 2, only the AFRO sound plays. Any other value plays AFRO_BIG and
			// also runs changeAfroAnime.
			if (GlobalValues.nowAfroI == 2)
			{
				GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3, GlobalValues.AUDIO_SND_AFRO, false);
			}
			else
			{
				GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3, GlobalValues.AUDIO_SND_AFRO_BIG, false);
				changeAfroAnime(new [] {4, 6, 2});
			}
		}
		else
		{
			GlobalValues.isEatNoDieFood = true;
			GlobalValues.GoldAfroTimeSliderObj.SetActive(true);
			GlobalValues.isFromNoDie = true;
			GlobalValues.GoldAfroTimeSliderObj.GetComponent<GoldAfroTimeSlider>().startCount();
		}
	}

	public override void timeOutFunc()
	{
		Debug.Log("No Die Afro TimeOutFunc");
		GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3, GlobalValues.AUDIO_SND_AFRO_SMALL, false);
		GlobalFuncs.MCFireDis();
		GlobalValues.isDisAfro = true;
		isDis = true;
		changeAfroAnime(new [] {6, 4, 0});
	}
}
