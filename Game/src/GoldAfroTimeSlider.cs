/*
 * Runs the gold-afro power-up timer and coordinates it with the no-die power-up. startCount picks
 * the timer length and afro look from isEatNoDieFood and isFromNoDie. timeOutFunc either starts
 * the shrink sequence after no-die or ends the gold state. MCCollision calls startCount right
 * after activating this object.
 */
using UnityEngine;

[System.Serializable]
public class GoldAfroTimeSlider : TimeSlider {

	private bool notChange;

	/// <summary>
	/// Timer length is read at Awake and again by each plain gold start.
	/// </summary>
	public override void Awake(){
		 timeMax = GlobalValues.nowGoldAfroTimeMax;
	}

	public override void startCount(){

		// Restores full opacity, because a ghost blink may have left the sprites transparent.
		GlobalValues.mcBodyTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		GlobalValues.mcMarshTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		GlobalValues.mcAfroTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;

		if(GlobalValues.isGoldAfro && GlobalValues.isEatNoDieFood)
			notChange = true;

		GlobalValues.isGoldAfro = true;

		// A plain gold pickup restarts the timer at the gold length and shows afro 1.
		if(!GlobalValues.isEatNoDieFood){
		
			timeMax = GlobalValues.nowGoldAfroTimeMax;
			base.startCount();
			
			GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3,GlobalValues.AUDIO_SND_AFRO,false);
			GlobalFuncs.SwitchMCAfro(1);
		}
		else{
			
			// While no-die is active, the no-die slider is hidden and this timer takes over with
			// the no-die length.
			GlobalValues.noDieTimeSliderObj.SetActive(false);
			timeMax = GlobalValues.nowNoDieTimeMax;
			base.startCount();
			
			if(!GlobalValues.isFromNoDie){

				GlobalValues.isFromNoDie = false;

				GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3,GlobalValues.AUDIO_SND_AFRO,false);
				GlobalFuncs.SwitchMCAfro(3);
			}
			else{
				// Afro 3 is already showing, so only the sound plays; otherwise the grow animation
				// and fire effect start.
				if(GlobalValues.nowAfroI == 3){
					notChange = false;
					GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3,GlobalValues.AUDIO_SND_AFRO,false);
				}
				else{
					GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3,GlobalValues.AUDIO_SND_AFRO_BIG,false);
					GlobalValues.mcEffectFireObj.SetActive(true);
					GlobalValues.isEatNoDieFood = true;
					changeAfroAnime(new int[]{5,7,3});
				}
			}
		}
	}

	public override void timeOutFunc(){

		Debug.Log("Gold Afro TimeOutFunc");
		
		
		// After no-die, the timeout shrinks the afro and clears the fire, but the slider is not
		// hidden here.
		if(GlobalValues.isEatNoDieFood){
			
			GlobalValues.isDisAfro = true;
			isDis = true;
			GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3,GlobalValues.AUDIO_SND_AFRO_SMALL,false);
			GlobalFuncs.MCFireDis();
			changeAfroAnime(new int[]{7,5,1,0});
		}
		else{

			GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3,GlobalValues.AUDIO_SND_AFRO,false);

			// After a plain gold run, it hides the slider and restores the afro recorded in
			// nowMCAfroI.
			GlobalValues.isGoldAfro = false;
			CachedGameObject().SetActive(false);
			GlobalFuncs.SwitchMCAfro(GlobalValues.nowMCAfroI);
		}
		
	}
}
