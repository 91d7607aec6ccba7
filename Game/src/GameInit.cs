/*
 * Sets up a game run when the scene starts. On the first load it only counts the load and loads
 * scene 0. On later loads it publishes scene references into GlobalValues for the other scripts to
 * use. It then either keeps score and level for a continue or resets them. After that it resets
 * per-run flags and applies the chosen marshmallow's bonus. Start then spawns the first scene
 * objects, so the other scripts depend on the globals being set in Awake.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class GameInit : MyMonoBehaviour {

	public Transform MCTra;
	public Transform sceneObjPoolTra;
	public Transform BGsTra;
	public GameObject scoreText;
	public GameObject coinText;
	public GameObject lifeText;
	public GameObject noDieTimeSliderObj;
	public GameObject GoldAfroTimeSliderObj;
	public Transform mcBodyTra;
	public Transform mcMarshTra;
	public Transform mcAfroTra;
	public Transform mcShadowTra;
	public GameObject mcEffectFireObj;
	public Transform mcLightBackTra;
	public GameObject mcAnimeObj;
	public GameObject stopPanel;
	public GameObject loadingPanel;
	
	public override void Awake(){
		// changeTime starts at 0 only before this check has run once, so the redirect happens on
		// the first load alone.
		if(GlobalValues.changeTime == 0){
			GlobalValues.changeTime ++;
			Application.LoadLevel(0);
		}
		else{
			GlobalValues.mainGameCameraTra = CachedTransform();
			GlobalValues.MCTra = MCTra;
			GlobalValues.sceneObjPoolTra = sceneObjPoolTra;
			GlobalValues.BGsTra = BGsTra;
			GlobalValues.scoreText = scoreText;
			GlobalValues.coinText = coinText;
			GlobalValues.lifeText = lifeText;
			GlobalValues.noDieTimeSliderObj = noDieTimeSliderObj;
			GlobalValues.GoldAfroTimeSliderObj = GoldAfroTimeSliderObj;
			GlobalValues.mcAfroTra = mcAfroTra;
			GlobalValues.mcMarshTra = mcMarshTra;
			GlobalValues.mcBodyTra = mcBodyTra;
			GlobalValues.mcShadowTra = mcShadowTra;
			GlobalValues.mcEffectFireObj = mcEffectFireObj;
			GlobalValues.mcLightBackTra = mcLightBackTra;
			GlobalValues.stopPanel = stopPanel;
			GlobalValues.loadingPanel = loadingPanel;
			
			GlobalValues.mcAnime = mcAnimeObj.GetComponent<Animator>();

			if(GlobalValues.isTest)
				GlobalValues.COULD_CONTINUE_TIME = GlobalValues.TEST_CONTINUE_TIME;

			// A continue keeps the current score, level and speed and only counts one more
			// continue used.
			if(GlobalValues.isBtnContune && GlobalValues.continueTime < GlobalValues.COULD_CONTINUE_TIME){
				GlobalValues.isBtnContune = false;
				GlobalValues.continueTime ++;
			}
			else{
				GlobalValues.bgChangeSpeed = GlobalValues.BG_CHANGE_SPEED_BASE;
				GlobalValues.score = GlobalValues.initScore;

				// The level is one more than the index of the first threshold above the score,
				// capped at the threshold count. With thresholds {10,20}: a score of 5 gives level
				// 1, 15 gives 2 and 25 gives 2 through the last-index check.
				if(GlobalValues.score > 0){
					var max = GlobalValues.CHANGE_LEVEL_SCORE.Length;
					for(var i=0;i<max;i++){
						if(GlobalValues.score < GlobalValues.CHANGE_LEVEL_SCORE[i]){
							GlobalValues.level = i+1;
							break;
						}
						if(i == max-1){
							// This check is always true here, because a score below the last
							// threshold has already broken out of the loop.
							if(GlobalValues.score >= GlobalValues.CHANGE_LEVEL_SCORE[i])
								GlobalValues.level = i+1;
						}
					}
				}
				else
					GlobalValues.level = GlobalValues.INIT_LEVEL;


				GlobalValues.continueTime = 0;
				GlobalValues.isBtnContune = false;
			}


			// The left and right turn points mirror around the screen centre, each inset by its
			// own margin.
			GlobalValues.MCTargetXL = -(GlobalValues.SCREEN_HALF - GlobalValues.MC_DIS_L);
			GlobalValues.MCTargetXR = GlobalValues.SCREEN_HALF - GlobalValues.MC_DIS_R;
			GlobalValues.MCMoveSpeed = GlobalValues.MC_MOVE_SPEED_BASE;
			
			// The character waits for the first tap; BtnScreen clears this flag.
			GlobalValues.isMCStop = true;
			GlobalValues.isBgStop = false;
			GlobalValues.isGameOver = false;
			GlobalValues.oneTimeAddScore = GlobalValues.ONE_TIME_ADD_SCORE_BASE;
			GlobalValues.isNoDie = false;
			
			GlobalValues.afroTimeCount = 0;
			GlobalValues.afroTimeCountShow = 0;
			GlobalValues.normalCoinRate = 1;
			GlobalValues.isFirstClick = false;
			GlobalValues.life = GlobalValues.INIT_LIFE;
			GlobalValues.isGhost = false;
			GlobalValues.isMenuAnime = true;
			GlobalValues.isChangeLevel = false;
			GlobalValues.isGoldAfro = false;
			GlobalValues.isFromNoDie = false;
			GlobalValues.nowAfroI = 0;
			GlobalValues.isCreateHighScoreLine = false;
			GlobalValues.isNowInTutorial = false;
			GlobalValues.isShowNewRecord = false;
			GlobalValues.isEatNoDieFood = false;
			GlobalValues.isDisAfro = false;
			GlobalValues.isEatGoldFood = false;


			GlobalFuncs.SwitchMCMarsh(GlobalValues.playerMarshIndex);

			// The table values are boxed, so they are unboxed to the type each kind expects: kind
			// 1 sets background speed, kind 5 sets the coin rate, and kind 6 sets a life
			// multiplier.
			var tmpTable = GlobalValues.marshmallowDatas[GlobalValues.playerMarshIndex];
			GlobalValues.nowMarshKind = RuntimeServices.UnboxInt32(tmpTable["data_kind"]);
			GlobalValues.nowMarshValue = tmpTable["data_kind_value"];
			if(GlobalValues.nowMarshKind == 1)
				GlobalValues.bgChangeSpeed = RuntimeServices.UnboxSingle(GlobalValues.nowMarshValue);
			if(GlobalValues.nowMarshKind == 5)
				GlobalValues.normalCoinRate = RuntimeServices.UnboxSingle(GlobalValues.nowMarshValue);
			if(GlobalValues.nowMarshKind == 6){
				GlobalValues.life = RuntimeServices.UnboxInt32(GlobalValues.nowMarshValue);
				// For example, a value of 2 with INIT_LIFE 3 gives 6 lives.
				GlobalValues.life *= GlobalValues.INIT_LIFE;
			}
			
			// Adding zero leaves the counters as set above while still passing them through the
			// shared add functions.
			GlobalFuncs.AddCoin(0);
			GlobalFuncs.AddLife(0);
			GlobalFuncs.AddScore(0);
		}
	}
	
	public override void Start () {
		// Runs after every Awake, so the pools and globals set above are in place.
		GlobalFuncs.CreateSceneObj(1);
	}

}
