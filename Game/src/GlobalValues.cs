/*
 * Holds the game's shared state as public static fields: language settings and the string table,
 * init flags, score, coin and life counters, tuning constants, scene and UI object references,
 * per-platform identifiers, share text and audio clip names. Any script can read or overwrite a
 * field at any time, and values persist for the whole process and carry over between rounds unless
 * some code resets them. LangDic fills langDic and reads lang, and NumbersCtrl reads WHITE_COLOR.
 * Fields without an initializer start at null, 0 or false, so reference fields must be assigned
 * before anything dereferences them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/*
* 通常の変数
*/
[Serializable]
public class GlobalValues {

	//Lang

	[NonSerialized]
	public static string lang = LangDic.LANG_EN;
	/// <summary>
	/// Two-level table in which a message key such as "DELETE" maps to an inner Hashtable from
	/// language code to text. The LangDic constructor adds the entries and LangDic.getLang reads
	/// them with lang as the inner key; being static, it outlives scene loads.
	/// </summary>
	[NonSerialized]
	public static Hashtable langDic = new Hashtable ();
	[NonSerialized]
	public static bool isTest = false;

	//other

	[NonSerialized]
	public static bool isGameDataInit = false;
	[NonSerialized]
	public static bool isPlayerDataInit = false;
	[NonSerialized]
	public static List<GameObject> displayerPanelNow = new List<GameObject>();
	[NonSerialized]
	public static GameObject audioPlayerObj;
	[NonSerialized]
	public static Hashtable panelsPool = new Hashtable ();
	[NonSerialized]
	public static bool isInitIAP = false;
	[NonSerialized]
	public static bool isInitLan = false;
	[NonSerialized]
	public static bool isAudioMute = false;
	[NonSerialized]
	public static int MAX_SCORE = 99999;
	[NonSerialized]
	public static float LONG_PRESSED_SECOND = 1f;
	[NonSerialized]
	public static int coin = 0;
	[NonSerialized]
	public static int score = 0;
	[NonSerialized]
	public static int highScore = 0;
	[NonSerialized]
	public static int intoResultCount = 0;
	[NonSerialized]
	public static bool isTimeUp = false;
	[NonSerialized]
	public static bool isGameOver = false;
	[NonSerialized]
	public static bool isShowNewRecord = false;
	[NonSerialized]
	public static bool isTutorial = false;
	[NonSerialized]
	public static bool isNowInTutorial;

	/// <summary>
	/// No initializer, so this is 0; with the three sound indices set to 1, 2 and 3, the four audio
	/// slots are distinct.
	/// </summary>
	[NonSerialized]
	public static int AUDIO_BGM_INDEX;
	[NonSerialized]
	public static int AUDIO_SND_INDEX = 1;
	[NonSerialized]
	public static int AUDIO_SND_INDEX2 = 2;
	[NonSerialized]
	public static int AUDIO_SND_INDEX3 = 3;
	/// <summary>
	/// Pitch multiplier of 1.5, half again the normal pitch of 1.
	/// </summary>
	[NonSerialized]
	public static float BGM_FEVER_PITCH = 1.5f;

	/// <summary>
	/// Held as a float although the value is whole.
	/// </summary>
	[NonSerialized]
	public static float AD_LOADING_TIME = 20;
	[NonSerialized]
	public static int changeTime = 0;

	/// <summary>
	/// Per-platform identifiers come in Android and iOS pairs; code reading them has to pick the
	/// one for the running platform.
	/// </summary>
	[NonSerialized]
	public static string ANDROID_UNITYADS_ID = "YOUR_ANDROID_UNITYADS_GAME_ID";
	[NonSerialized]
	public static string IOS_UNITYADS_ID = "YOUR_IOS_UNITYADS_GAME_ID";

	[NonSerialized]
	public static string ANDROID_LEABOARD_ID = "YOUR_ANDROID_LEADERBOARD_ID";
	[NonSerialized]
	public static string IOS_LEABOARD_ID = "YOUR_IOS_LEADERBOARD_ID";

	[NonSerialized]
	public static string SHARE_SUBJECT = "Score Result";

	[NonSerialized]
	public static string SHARE_TITLE = "AfroRunner";

	[NonSerialized]
	public static string SHARE_IMG_FILE_NAME = "AfroRunner.png";

	/// <summary>
	/// MSG1 ends with a space and MSG2 starts with one, so a score placed between them reads with a
	/// space on each side.
	/// </summary>
	[NonSerialized]
	public static string SHARE_MSG1 = "WOW!! Get high score ";

	/// <summary>
	/// MSG2 holds a newline and MSG3 starts with one, so joining the pieces in order puts each
	/// platform label on its own line.
	/// </summary>
	[NonSerialized]
	public static string SHARE_MSG2 = " !! #AfroRunner\n[Android]";

	[NonSerialized]
	public static string SHARE_MSG3 = "\n[IOS]";

	/// <summary>
	/// Share targets per platform, paired like the identifiers above.
	/// </summary>
	[NonSerialized]
	public static string SHARE_URL_ANDROID = "https://share.example/android";

	[NonSerialized]
	public static string SHARE_URL_IOS = "https://share.example/ios";

	[NonSerialized]
	public static string WORK_PAGE_ANDROID = "https://works.example/android";

	[NonSerialized]
	public static string WORK_PAGE_IOS = "https://works.example/ios";

	/// <summary>
	/// Banner identifiers, again one per platform.
	/// </summary>
	[NonSerialized]
	public static string AD_MOB_BANNER_ANDROID = "YOUR_ADMOB_BANNER_ID_ANDROID";

	[NonSerialized]
	public static string AD_MOB_BANNER_IOS = "YOUR_ADMOB_BANNER_ID_IOS";

	//main game

	//変数
	[NonSerialized]
	public static Transform mainGameCameraTra;
	/// <summary>
	/// Transform references stay null until some scene script assigns them.
	/// </summary>
	[NonSerialized]
	public static Transform MCTra;
	[NonSerialized]
	public static Transform sceneObjPoolTra;
	[NonSerialized]
	public static Transform BGsTra;
	[NonSerialized]
	public static Transform[] sceneObjArr;
	[NonSerialized]
	public static Sprite[] afroSprArr;
	[NonSerialized]
	public static Transform afroObjPoolTra;
	[NonSerialized]
	public static Transform marshObjPoolTra;

	//オブジェクト
	[NonSerialized]
	public static GameObject scoreText;
	[NonSerialized]
	public static GameObject coinText;
	[NonSerialized]
	public static GameObject lifeText;
	[NonSerialized]
	public static GameObject noDieTimeSliderObj;
	[NonSerialized]
	public static GameObject GoldAfroTimeSliderObj;
	[NonSerialized]
	public static Transform mcBodyTra;
	[NonSerialized]
	public static Transform mcMarshTra;
	[NonSerialized]
	public static Transform mcAfroTra;
	[NonSerialized]
	public static Transform mcShadowTra;
	[NonSerialized]
	public static Transform mcLightBackTra;
	[NonSerialized]
	public static GameObject mcEffectFireObj;
	[NonSerialized]
	public static Animator mcAnime;
	[NonSerialized]
	public static GameObject stopPanel;
	[NonSerialized]
	public static GameObject avoidCliffPannel;
	[NonSerialized]
	public static GameObject getCoinPannel;
	[NonSerialized]
	public static GameObject getGoldAfroPannel;
	[NonSerialized]
	public static GameObject avoidPannel;
	[NonSerialized]
	public static GameObject afroPannel;
	[NonSerialized]
	public static GameObject goPannel;
	[NonSerialized]
	public static GameObject timeCountObj;
	[NonSerialized]
	public static GameObject loadingPanel;

	//点数
	[NonSerialized]
	public static float MCTargetXL = 0;

	[NonSerialized]
	public static float MCTargetXR = 0;

	/// <summary>
	/// No initializer, so movement speed is 0 until assigned.
	/// </summary>
	[NonSerialized]
	public static float MCMoveSpeed;

	[NonSerialized]
	public static bool isMCStop = false;
	[NonSerialized]
	public static bool isBgStop = false;

	[NonSerialized]
	public static bool isChangeLevel = false;

	//points related

	[NonSerialized]
	public static int initScore = 0;
	/// <summary>
	/// Screen extents in world units: 3.2 for half the width and 11.36 for the height.
	/// </summary>
	[NonSerialized]
	public static float SCREEN_HALF = 3.2f;
	[NonSerialized]
	public static float SCREEN_HEIGHT = 11.36f;

	/// <summary>
	/// Both rate values here and GOLD_AFRO_RATE are 100.
	/// </summary>
	[NonSerialized]
	public static int NO_DIE_FOOD_RATE = 100;

	[NonSerialized]
	public static float nowNoDieTimeMax = 9;

	//スコア関係

	[NonSerialized]
	public static float ONE_SCORE_DISTANCE = 5;

	/// <summary>
	/// The mutable per-step score starts equal to ONE_TIME_ADD_SCORE_BASE, so both are 1 at launch.
	/// </summary>
	[NonSerialized]
	public static float oneTimeAddScore = 1;

	[NonSerialized]
	public static float ONE_TIME_ADD_SCORE_BASE = 1;

	//コイン関係
	[NonSerialized]
	public static int FOOD_NO_DIE = 0;

	[NonSerialized]
	public static bool isNoDie = false;

	[NonSerialized]
	public static bool isGoldAfro = false;

	[NonSerialized]
	public static bool isDisAfro = false;

	[NonSerialized]
	public static bool isEatNoDieFood = false;

	[NonSerialized]
	public static bool isEatGoldFood = false;

	/// <summary>
	/// Food kind codes FOOD_NO_DIE 0, FOOD_COIN_1 to FOOD_COIN_3 as 1 to 3, and FOOD_AFRO 4 are all
	/// distinct. Each ADD_COIN_n pairs with FOOD_COIN_n, so kinds 1 and 2 each add 1 while kind 3
	/// adds 100.
	/// </summary>
	[NonSerialized]
	public static int FOOD_COIN_1 = 1;

	[NonSerialized]
	public static int ADD_COIN_1 = 1;

	[NonSerialized]
	public static int FOOD_COIN_2 = 2;

	[NonSerialized]
	public static int ADD_COIN_2 = 1;

	[NonSerialized]
	public static int FOOD_COIN_3 = 3;

	[NonSerialized]
	public static int ADD_COIN_3 = 100;

	[NonSerialized]
	public static int FOOD_AFRO = 4;

	[NonSerialized]
	public static int GOLD_AFRO_RATE = 100;

	[NonSerialized]
	public static float nowGoldAfroTimeMax = 11;

	/// <summary>
	/// Integer multiplier of 2, so applying it to the kind-3 value would give 100 × 2 = 200.
	/// </summary>
	[NonSerialized]
	public static int GOLD_AFRO_COIN_MULTY = 2;

	[NonSerialized]
	public static int AFRO_TIME_GET_NO_DIE_TIME = 10;

	/// <summary>
	/// No initializer, so both afro time counters start at 0.
	/// </summary>
	[NonSerialized]
	public static int afroTimeCount;

	[NonSerialized]
	public static int afroTimeCountShow;

	[NonSerialized]
	public static int nowMCAfroI = 0;

	//chage lvel sroce
	[NonSerialized]
	public static int[] CHANGE_LEVEL_SCORE = {5, 40, 80, 150, 200, 300, 400, 500, 600, 700};

	//marsh mallow

	[NonSerialized]
	public static int nowMarshKind = 0;

	/// <summary>
	/// Typed as object and null at start, so readers must check for null and cast.
	/// </summary>
	[NonSerialized]
	public static object nowMarshValue = null;

	//continue
	[NonSerialized]
	public static bool isBtnContune = false;

	/// <summary>
	/// Continue count starts at 0 against a limit of 1 in COULD_CONTINUE_TIME; TEST_CONTINUE_TIME
	/// holds a separate limit of 10.
	/// </summary>
	[NonSerialized]
	public static int continueTime = 0;

	[NonSerialized]
	public static int COULD_CONTINUE_TIME = 1;

	[NonSerialized]
	public static int TEST_CONTINUE_TIME = 10;

	//old
	//old point base
	[NonSerialized]
	public static float BG_CHANGE_SPEED_BASE = 4;

	/// <summary>
	/// Starts equal to BG_CHANGE_SPEED_BASE, 4.
	/// </summary>
	[NonSerialized]
	public static float bgChangeSpeed = 4;

	/// <summary>
	/// Step of 0.1 paired with a score interval of 10 in CHANGE_BG_SPEED_SCORE.
	/// </summary>
	[NonSerialized]
	public static float CHANGE_BG_SPEED = 0.1f;

	[NonSerialized]
	public static int CHANGE_BG_SPEED_SCORE = 10; 

	//old points
	[NonSerialized]
	public static float MC_DIS_L = 0.53f;

	/// <summary>
	/// Left and right distances are both 0.53.
	/// </summary>
	[NonSerialized]
	public static float MC_DIS_R = 0.53f;

	[NonSerialized]
	public static float MC_MOVE_SPEED_BASE = 2;

	[NonSerialized]
	public static float MOVE_OFFEST = 1;

	/// <summary>
	/// Declared as an int rather than a bool, so it can hold values other than 0 and 1.
	/// </summary>
	[NonSerialized]
	public static int isMCRight = 1;

	/// <summary>
	/// Parking position at (-4096, -4096), far outside the ±3.2 width and 11.36 height in
	/// SCREEN_HALF and SCREEN_HEIGHT.
	/// </summary>
	[NonSerialized]
	public static Vector3 SCENE_OBJ_OUT_POS = new Vector3(-4096, -4096, 1);

	/// <summary>
	/// Starts at 1, the same as INIT_LEVEL.
	/// </summary>
	[NonSerialized]
	public static int level = 1;

	[NonSerialized]
	public static int INIT_SCORE_COIN = 100;

	[NonSerialized]
	public static int INIT_SCORE_ADD = 100;

	//other

	//マーシュデータ
	[NonSerialized]
	public static List<Hashtable> marshmallowDatas = new List<Hashtable>();

	//Plyare Data Save

	[NonSerialized]
	public static bool[] playerMarshmallow;
	/// <summary>
	/// No initializer, so the index is 0 while playerMarshmallow above starts null and has to be
	/// allocated before indexing.
	/// </summary>
	[NonSerialized]
	public static int playerMarshIndex;

	//COLOR
	[NonSerialized]
	public static Color BLACK_COLOR = new Color(0, 0, 0, 1);
	/// <summary>
	/// Opaque white, which NumbersCtrl.setNumber(int) assigns to every digit it draws.
	/// </summary>
	[NonSerialized]
	public static Color WHITE_COLOR = new Color(1, 1, 1, 1);

	//new game object
	[NonSerialized]
	public static float normalCoinRate = 1;
	/// <summary>
	/// Starts at 1, matching INIT_LIFE; INIT_TUTORIAL_LIFE below is 1000.
	/// </summary>
	[NonSerialized]
	public static int life = 1;
	[NonSerialized]
	public static float GHOST_TIME = 3; //resurrectionの持続時間
	[NonSerialized]
	public static float GHOST_SHINE_SPEED = 0.4f; //幽霊透明と半透明振るスピード

	//初期化に使うもの
	[NonSerialized]
	public static bool isGhost = false;
	/// <summary>
	/// Starting values for a new round: level 1, life 1, tutorial life 1000.
	/// </summary>
	[NonSerialized]
	public static int INIT_LEVEL = 1;
	[NonSerialized]
	public static int INIT_LIFE = 1;
	[NonSerialized]
	public static int INIT_TUTORIAL_LIFE = 1000;
	/// <summary>
	/// COIN_LEVEL 2 and GOLD_AFRO_LEVEL 3 are level numbers, set beside INIT_LEVEL 1.
	/// </summary>
	[NonSerialized]
	public static int COIN_LEVEL = 2;
	[NonSerialized]
	public static int GOLD_AFRO_LEVEL = 3;

	//audio setting
	//audio
	[NonSerialized]
	public static string AUDIO_BGM_MENU = "Root";
	[NonSerialized]
	public static string AUDIO_BGM_GAME = "nv_24";
	[NonSerialized]
	public static string AUDIO_SND_COIN = "audio_snd_coin_001";
	[NonSerialized]
	public static string AUDIO_SND_AFRO = "audio_snd_laser_002";
	[NonSerialized]
	public static string AUDIO_SND_AFRO_BIG = "audio_snd_fire_001";
	[NonSerialized]
	public static string AUDIO_SND_AFRO_SMALL = "audio_snd_laser_005";
	[NonSerialized]
	public static string AUDIO_SND_SOLID = "audio_snd_bomb_001";
	[NonSerialized]
	public static string AUDIO_SND_CLICK = "audio_snd_click_001";

	//tutorial

	[NonSerialized]
	public static int tutorialCoin = 0;

	//menu anime

	[NonSerialized]
	public static float MENU_ANIME_TIME = 10f;

	/// <summary>
	/// Starts true, unlike the other flags in this class.
	/// </summary>
	[NonSerialized]
	public static bool isMenuAnime = true;

	//temp values

	[NonSerialized]
	public static int MARSH_LEVEL;

	/// <summary>
	/// Short-lived flags that all start false and have no reset shown here.
	/// </summary>
	[NonSerialized]
	public static bool isEndTutorial = false;

	[NonSerialized]
	public static bool isFirstClick = false;

	[NonSerialized]
	public static bool isFromNoDie = false;

	[NonSerialized]
	public static int nowAfroI = 0;

	[NonSerialized]
	public static bool isCreateHighScoreLine = false;


}
