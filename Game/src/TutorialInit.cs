/*
 * Prepares shared state for the tutorial scene. Awake copies the scene, interface and character
 * references set in the inspector into GlobalValues. It then either keeps a continued run's level
 * and score or resets them, resets the per-run flags and life, and applies the chosen
 * marshmallow's bonus. Start runs after every Awake, so the object it creates can rely on these
 * globals.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public class TutorialInit : MyMonoBehaviour
{
	public Transform MCTra;
	public Transform sceneObjPoolTra;//NPC生成地
	public Transform BGsTra;//加载bg
	// UI相关
	public GameObject scoreText;
	public GameObject coinText;
	public GameObject lifeText;
	public GameObject noDieTimeSliderObj;
	public GameObject GoldAfroTimeSliderObj;//无敌atage
	// 角色相关
	public Transform mcBodyTra;
	public Transform mcMarshTra;
	public Transform mcAfroTra;
	public Transform mcShadowTra;
	public GameObject mcEffectFireObj;
	public Transform mcLightBackTra;
	public GameObject mcAnimeObj;
	public GameObject stopPanel;
	public GameObject avoidCliffPannel;
	public GameObject getCoinPannel;
	public GameObject getGoldAfroPannel;
	public GameObject avoidPannel;
	public GameObject afroPannel;
	public GameObject goPannel;
	public GameObject timeCountObj;
	public override void Awake ()
	{
		// While changeTime is still 0, it is set to 1 and scene index 0 is loaded instead. The
		// rest of the setup, including the panel references that TutorialTimeCount uses, runs only
		// on a later Awake.
		if(GlobalValues.changeTime==0){//切换场景loadingbug
			GlobalValues.changeTime=1;
			Application.LoadLevel(0);
		}else{
			GlobalValues.mainGameCameraTra = CachedTransform ();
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
			GlobalValues.mcAnime = mcAnimeObj.GetComponent<Animator> ();

			// 是否开启test
			if (GlobalValues.isTest)
				GlobalValues.COULD_CONTINUE_TIME = GlobalValues.TEST_CONTINUE_TIME;
			// continue相关
			if (GlobalValues.isBtnContune) {
				// A continue keeps level, score and background speed only while continueTime is
				// below the limit. With a limit of 2, counts 0 and 1 continue and become 1 and 2,
				// and the next continue resets everything.
				if (GlobalValues.continueTime < GlobalValues.COULD_CONTINUE_TIME) {
					GlobalValues.isBtnContune = false;
					GlobalValues.continueTime++;
				}else{					
					GlobalValues.bgChangeSpeed = GlobalValues.BG_CHANGE_SPEED_BASE;
					GlobalValues.level = GlobalValues.INIT_LEVEL;
					GlobalValues.score = 0;
					GlobalValues.continueTime = 0;
					GlobalValues.isBtnContune = false;
				}	
			} else {
				GlobalValues.bgChangeSpeed = GlobalValues.BG_CHANGE_SPEED_BASE;
				GlobalValues.level = GlobalValues.INIT_LEVEL;
				GlobalValues.score = 0;
				GlobalValues.continueTime = 0;
				GlobalValues.isBtnContune = false;
			}

			// The left and right targets are set the same distance in from each screen edge. For
			// example, SCREEN_HALF 5 with MC_DIS_L 1 gives -4, and with MC_DIS_R 1 gives 4.
			GlobalValues.MCTargetXL = -(GlobalValues.SCREEN_HALF - GlobalValues.MC_DIS_L);
			GlobalValues.MCTargetXR = (GlobalValues.SCREEN_HALF - GlobalValues.MC_DIS_R);//MC目标位置
			GlobalValues.MCMoveSpeed = GlobalValues.MC_MOVE_SPEED_BASE;//MC左右的速度
			GlobalValues.isMCStop = true;//MC是否停止变化状态
			GlobalValues.isBgStop = false;//背景是否停止变化状态
			GlobalValues.isGameOver = false;//自机是否死亡
			GlobalValues.oneTimeAddScore = GlobalValues.ONE_TIME_ADD_SCORE_BASE;
			GlobalValues.isNoDie = false;//是否处于自机无敌状态
			GlobalValues.afroTimeCount = 0;//发条无敌时间的计算
			GlobalValues.afroTimeCountShow=0;
			GlobalValues.normalCoinRate = 1.0f;
			GlobalValues.isFirstClick=false;
			//每次进入游戏时先设定初始生命
			GlobalValues.life=GlobalValues.INIT_TUTORIAL_LIFE;
			GlobalValues.isGhost = false;
			GlobalValues.isEndTutorial=false;
			GlobalValues.isEatNoDieFood=false;
			GlobalValues.isDisAfro=false;
			GlobalValues.isEatGoldFood=false;
			//设定棉花糖种类
			GlobalFuncs.SwitchMCMarsh (GlobalValues.playerMarshIndex);
			// The same index chosen above selects the data row.
			Hashtable marshData = GlobalValues.marshmallowDatas [GlobalValues.playerMarshIndex];
			//KIND 需要强制类型转换 int之类， 不能用as 因为是值类型
			GlobalValues.nowMarshKind =  Convert.ToInt32 (marshData ["data_kind"]);
			GlobalValues.nowMarshValue = marshData ["data_kind_value"];
			// The bonus is applied after the reset and continue logic, so kind 1 replaces the
			// background speed even on a continued run. Kind 5 sets the coin rate, and any other
			// kind keeps the defaults set above.
			switch (GlobalValues.nowMarshKind) {
			case 1:
				GlobalValues.bgChangeSpeed = Convert.ToSingle (GlobalValues.nowMarshValue);  // 移动速度增加
				break;
			case 5:
				GlobalValues.normalCoinRate = Convert.ToSingle (GlobalValues.nowMarshValue);  // 获得货币数
				break;
			case 6:
				GlobalValues.life = GlobalValues.INIT_TUTORIAL_LIFE;  // 生命
				break;
			}

			// These calls pass 0 and run only after the text objects and values above have been
			// set.
			GlobalFuncs.AddCoin(0);
			GlobalFuncs.AddLife(0);
			GlobalFuncs.AddScore(0);

			// These panels are published only on this branch, and timeUp needs goPannel to be set.
			GlobalValues.avoidCliffPannel = avoidCliffPannel;
			GlobalValues.getCoinPannel = getCoinPannel;
			GlobalValues.getGoldAfroPannel = getGoldAfroPannel;
			GlobalValues.avoidPannel = avoidPannel;
			GlobalValues.afroPannel = afroPannel;
			GlobalValues.goPannel = goPannel;
			GlobalValues.timeCountObj = timeCountObj;
		}
	}
	public override void Start ()
	{
		GlobalFuncs.CreateSceneObj (1);
	}
}
