/*
 * Handles the character's trigger contacts by comparing name-encoded kinds. Obstacles and walls
 * end the game or get cleared under no-die. Food hides itself and grants coins or starts the
 * no-die and gold-afro timers, and the tutorial shows hint panels. A solid hit also spawns a
 * collision effect near the contact point. Both this object's name and every other collider's name
 * must follow "Kind_Number".
 */
using UnityEngine;

[System.Serializable]
public class MCCollision : MyMonoBehaviour {			
	public GameObject collisionObj;

	private string thisName;
	private string thisKind;
	private int thisNumber;
	private string[] tmpArr;
	
	/// <summary>
	/// The name is parsed once here, because wall hits count only for the body part, "MCBody".
	/// </summary>
	public override void Awake(){
		thisName = CachedTransform().name;
		tmpArr = thisName.Split("_"[0]);
		thisKind = tmpArr[0];
		thisNumber = int.Parse(tmpArr[1]);
	}

	public override void OnTriggerEnter2D (Collider2D other){		
		
		if(!GlobalValues.isGameOver){
			// Ghost frames skip hits, but no-die still makes obstacles count, so they can be
			// cleared.
			var isHit = !GlobalValues.isGhost || GlobalValues.isNoDie;
			var otherName = other.transform.name;
			var otherNameArr = otherName.Split("_"[0]);
			var otherKind = otherNameArr[0];
			// The number is parsed for every contact, so a collider name without a numeric second
			// part throws.
			int otherNumber = int.Parse(otherNameArr[1] + "");

			if(GlobalValues.isTutorial){
				if(otherKind == "Solid" || otherKind == "Marsh"){
					if(!GlobalValues.isMCStop && GlobalValues.level == GlobalValues.MARSH_LEVEL)
						GlobalValues.avoidPannel.SetActive(true);
				}
			}
						
			if((otherKind == "Solid" || otherKind == "Marsh") && (!GlobalValues.isGhost || GlobalValues.isNoDie) ){
				// Under no-die the obstacle is switched off instead of ending the game.
				if(!GlobalValues.isNoDie)
					GlobalFuncs.GameOver();
				else
					other.transform.gameObject.SetActive(false);
			}
	
			// Walls kill only the body collider and are ignored during ghost frames and no-die.
			if(otherKind == "Wall" && thisKind == "MCBody" && !GlobalValues.isGhost && !GlobalValues.isNoDie){


				if(GlobalValues.isTutorial && !GlobalValues.isBgStop)
					GlobalValues.avoidCliffPannel.SetActive(true);

				GlobalFuncs.GameOver();
			}
			
			if(otherKind == "HishScoreLine"){
				Destroy(other.transform.gameObject);

				var tmpAudioIns = GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>();
				tmpAudioIns.playAudio(GlobalValues.AUDIO_SND_INDEX2,"audio_bgm_result_001",false);
			}
			
			if(otherKind == "Food" && !GlobalValues.isGameOver){
				other.transform.gameObject.SetActive(false);
				
				if(otherNumber == GlobalValues.FOOD_NO_DIE){
					GlobalValues.isNoDie = true;
					GlobalValues.isEatNoDieFood = true;

					GlobalValues.noDieTimeSliderObj.GetComponent<NoDieTimeSlider>().startCount();
					
					// Picking up a power-up cancels the ghost blink; MCCtrl then resets its ghost
					// timer.
					GlobalValues.isGhost = false;
				}
				else if(otherNumber == GlobalValues.FOOD_COIN_1){

					var audioIns = GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>();
					audioIns.playAudio(GlobalValues.AUDIO_SND_INDEX,GlobalValues.AUDIO_SND_COIN,false);

					// The coin count is truncated after scaling; for example, ADD_COIN_1 of 1 with
					// rate 1.5 gives 1, or 3 with a gold multiplier of 2.
					if(GlobalValues.isGoldAfro)
						GlobalFuncs.AddCoin((int)(GlobalValues.ADD_COIN_1 * GlobalValues.GOLD_AFRO_COIN_MULTY * GlobalValues.normalCoinRate));
					else
						GlobalFuncs.AddCoin((int)(GlobalValues.ADD_COIN_1 * GlobalValues.normalCoinRate));
				}
				else if(otherNumber == GlobalValues.FOOD_COIN_2){

					var audioIns = GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>();
					audioIns.playAudio(GlobalValues.AUDIO_SND_INDEX,GlobalValues.AUDIO_SND_COIN,false);


					if(GlobalValues.isGoldAfro)
						GlobalFuncs.AddCoin((int)(GlobalValues.ADD_COIN_2 * GlobalValues.GOLD_AFRO_COIN_MULTY * GlobalValues.normalCoinRate));
					else
						GlobalFuncs.AddCoin((int)(GlobalValues.ADD_COIN_2 * GlobalValues.normalCoinRate));
				}
				else if(otherNumber == GlobalValues.FOOD_COIN_3){

					var audioIns = GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>();
					audioIns.playAudio(GlobalValues.AUDIO_SND_INDEX,GlobalValues.AUDIO_SND_COIN,false);


					if(GlobalValues.isGoldAfro)
						GlobalFuncs.AddCoin((int)(GlobalValues.ADD_COIN_3 * GlobalValues.GOLD_AFRO_COIN_MULTY * GlobalValues.normalCoinRate));
					else
						GlobalFuncs.AddCoin((int)(GlobalValues.ADD_COIN_3 * GlobalValues.normalCoinRate));
				}
				else if(otherNumber == GlobalValues.FOOD_AFRO){
					
					GlobalValues.isEatGoldFood = true;
					
					// The slider must be active before startCount, because the timer runs on that
					// object.
					GlobalValues.GoldAfroTimeSliderObj.SetActive(true);
					GlobalValues.GoldAfroTimeSliderObj.GetComponent<GoldAfroTimeSlider>().startCount();

					GlobalValues.isGhost = false;

				}


				if(GlobalValues.isTutorial){

					if(otherNumber == GlobalValues.FOOD_COIN_1 || otherNumber == GlobalValues.FOOD_COIN_2 || otherNumber == GlobalValues.FOOD_COIN_3){
						
						if(!GlobalValues.isMCStop && GlobalValues.level == GlobalValues.COIN_LEVEL)
							GlobalValues.getCoinPannel.SetActive(true);
					}
					else if(otherNumber == GlobalValues.FOOD_AFRO){

						// Tutorial hints pause the running timer, so the power-up is not used up
						// while the panel is open.
						if(!GlobalValues.isMCStop && GlobalValues.level == GlobalValues.GOLD_AFRO_LEVEL){
							GlobalValues.GoldAfroTimeSliderObj.GetComponent<GoldAfroTimeSlider>().stopTime();
							GlobalValues.getGoldAfroPannel.SetActive(true);
						}
					}
					else if(otherNumber == GlobalValues.FOOD_NO_DIE){
						// isEndTutorial makes the last hint appear only once.
						if(!GlobalValues.isMCStop && !GlobalValues.isEndTutorial){
							GlobalValues.noDieTimeSliderObj.GetComponent<NoDieTimeSlider>().stopTime();
							GlobalValues.isEndTutorial = true;
							GlobalValues.afroPannel.SetActive(true);
						}
					}
				}

			}
	
			// Under no-die a wall still plays the hit sound and effect here, even though it ended
			// nothing above.
			if(((otherKind == "Wall" && thisKind == "MCBody") || otherKind =="Solid" || otherKind == "Marsh")  && isHit){
				

				var tmpAudioIns = GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>();
				tmpAudioIns.playAudio(GlobalValues.AUDIO_SND_INDEX2,GlobalValues.AUDIO_SND_SOLID,false);


				var tmpColV = other.transform.position;
				var tmpV = GlobalValues.mcBodyTra.GetChild(0).position - other.transform.position;
				var targetPos = new Vector3(0,0,0);
				var tmpOffest = 0.25f;

				// The effect sits 0.25 from the obstacle diagonally toward the body's quadrant;
				// for example, a body up and to the right gives (+0.25, +0.25).
				if(tmpV.x<=0){
					if(tmpV.y<=0)
						targetPos = new Vector3(tmpColV.x - tmpOffest,tmpColV.y - tmpOffest,tmpColV.z);
					else
						targetPos = new Vector3(tmpColV.x - tmpOffest,tmpColV.y + tmpOffest,tmpColV.z);
				}
				else{
					if(tmpV.y<=0)
						targetPos = new Vector3(tmpColV.x + tmpOffest,tmpColV.y - tmpOffest,tmpColV.z);
					else
						targetPos = new Vector3(tmpColV.x + tmpOffest,tmpColV.y + tmpOffest,tmpColV.z);
				}


				var offTestVlaue = 0.1f;

				// When the body is within 0.1 horizontally, the offset is only vertical, and the
				// same holds the other way below.
				if(Mathf.Abs(tmpV.x) < offTestVlaue){
					if(tmpV.y <= 0)
						targetPos = new Vector3(tmpColV.x,tmpColV.y - tmpOffest,tmpColV.z);
					else
						targetPos = new Vector3(tmpColV.x,tmpColV.y + tmpOffest,tmpColV.z);
				}

				if(Mathf.Abs(tmpV.y) < offTestVlaue || otherKind == "Wall"){
					// For walls, the effect is placed at the body's own position.
					if(otherKind == "Wall"){
						tmpColV = GlobalValues.mcBodyTra.GetChild(0).position;
						tmpOffest = 0;
					}

					if(tmpV.x <= 0)
						targetPos = new Vector3(tmpColV.x - tmpOffest,tmpColV.y,tmpColV.z);
					else
						targetPos = new Vector3(tmpColV.x + tmpOffest,tmpColV.y,tmpColV.z);
				}

				var tmpObj = Instantiate(collisionObj) as GameObject;
				var tmpTra = tmpObj.transform;
				tmpTra.position = targetPos;

				Transform fatherTra = null;
				// Walls keep the effect directly, while other obstacles hand it to their parent
				// group, so it scrolls and is pooled with them.
				if(otherKind == "Wall")
					fatherTra = other.transform;
				else
					fatherTra = other.transform.parent;

				tmpTra.SetParent(fatherTra,true);

			}
		}
	}
}
