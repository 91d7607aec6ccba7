/*
 * Sets up shared game state at scene load: it puts the pool transforms and audio player into
 * GlobalValues, caps the frame rate at 60, builds the language table, and restores high score,
 * coin, selected marshmallow and tutorial flag from PlayerPrefs. It also builds the marshmallow
 * catalog once per run. The catalog is a list of Hashtables whose order must match both the pool's
 * children and the saved unlock array, because all three are matched by index. Unlock state is
 * then loaded, or created and saved on first launch.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerInit : MyMonoBehaviour {
    public Transform afroObjPoolTra;
    public Transform marshObjPoolTra;
    public GameObject audioPlayerObj;

    public override void Awake () {
		
		bool chkIsUnlocked = true;
		// global variable initiation
		GlobalValues.afroObjPoolTra = afroObjPoolTra;
		GlobalValues.marshObjPoolTra = marshObjPoolTra;

		// Only the first assignment sticks, so later loads of this scene keep the audio player
		// already in GlobalValues instead of replacing it with this scene's.
		if(GlobalValues.audioPlayerObj == null){
			GlobalValues.audioPlayerObj = audioPlayerObj;
		}

		Application.targetFrameRate = 60;

		// The language table is static, so it is filled once.
		if(!GlobalValues.isInitLan){
			GlobalValues.isInitLan = true;
			new LangDic();
		}

		if(PlayerPrefs.HasKey("highScore"))
		{
			GlobalValues.highScore = PlayerPrefs.GetInt("highScore");
			// A stored score above MAX_SCORE is clamped down to it.
			if(GlobalValues.highScore > GlobalValues.MAX_SCORE) GlobalValues.highScore = GlobalValues.MAX_SCORE;
		}else{
			GlobalValues.highScore = 0;
		}

		if(PlayerPrefs.HasKey("coin")){
			GlobalValues.coin = PlayerPrefs.GetInt("coin");
		}else{
			GlobalValues.coin = 0;
		}

		if(PlayerPrefs.HasKey("playerMarshIndex")){
			GlobalValues.playerMarshIndex = PlayerPrefs.GetInt("playerMarshIndex");
		}else{
			GlobalValues.playerMarshIndex = 0;
		}
		if(PlayerPrefs.HasKey("isTutorial")){
			// With no saved key the tutorial flag defaults to true, unlike the other values, which
			// default to 0.
			GlobalValues.isTutorial = PlayerPrefsX.GetBool("isTutorial");
		}else{
			GlobalValues.isTutorial = true;
		}
		Hashtable hashtable=null;

		// The flag keeps the catalog from gaining duplicate entries when this Awake runs again in
		// the same run.
		if(!GlobalValues.isPlayerDataInit){
			GlobalValues.isPlayerDataInit = true;

			// 마시멜로우 데이터 초기화
			hashtable = new Hashtable();
			// Each entry uses the same eight keys; data_kind equals the entry's position in the
			// list, 0 through 6.
			hashtable.Add("data_kind", 0);
			hashtable.Add("data_kind_value", 0);
			hashtable.Add("data_store_kind", -1);
			hashtable.Add("data_store_coin", 0);
			hashtable.Add("text_No", "No.001");
			hashtable.Add("text_name", "WHITE");
			// Each sprite comes from the first child of the matching pool child, so
			// marshObjPoolTra needs at least seven children, each with a SpriteRenderer on its
			// first child.
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			// Only this first entry starts with WHITE_COLOR; the rest start with BLACK_COLOR and
			// turn white once unlocked.
			hashtable.Add("color_image_marshies",GlobalValues.WHITE_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);

			hashtable = new Hashtable();
			hashtable.Add("data_kind", 1);
			hashtable.Add("data_kind_value", 6f);
			hashtable.Add("data_store_kind", 0);
			hashtable.Add("data_store_coin", 500);
			hashtable.Add("text_No", "No.001");
			hashtable.Add("text_name", "LEOPARD");
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			hashtable.Add("color_image_marshies",GlobalValues.BLACK_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);

			hashtable = new Hashtable();
			hashtable.Add("data_kind", 2);
			hashtable.Add("data_kind_value", 0.6f);
			hashtable.Add("data_store_kind", 0);
			hashtable.Add("data_store_coin", 4000);
			hashtable.Add("text_No", "No.002");
			hashtable.Add("text_name", "HOUSE");
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			hashtable.Add("color_image_marshies",GlobalValues.BLACK_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);

			hashtable = new Hashtable();
			hashtable.Add("data_kind", 3);
			hashtable.Add("data_kind_value", 0.5f);
			hashtable.Add("data_store_kind", 0);
			hashtable.Add("data_store_coin", 1000);
			hashtable.Add("text_No", "No.003");
			hashtable.Add("text_name", "ELEPHANT");
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			hashtable.Add("color_image_marshies",GlobalValues.BLACK_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);

			hashtable = new Hashtable();
			hashtable.Add("data_kind", 4);
			hashtable.Add("data_kind_value", 2f);
			hashtable.Add("data_store_kind", 0);
			hashtable.Add("data_store_coin", 500);
			hashtable.Add("text_No", "No.004");
			hashtable.Add("text_name", "CIVET CAT");
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(4).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			hashtable.Add("color_image_marshies",GlobalValues.BLACK_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);

			hashtable = new Hashtable();
			hashtable.Add("data_kind", 5);
			hashtable.Add("data_kind_value", 2);
			hashtable.Add("data_store_kind", 0);
			hashtable.Add("data_store_coin", 5000);
			hashtable.Add("text_No", "No.005");
			hashtable.Add("text_name", "GOLD");
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(5).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			hashtable.Add("color_image_marshies",GlobalValues.BLACK_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);

			hashtable = new Hashtable();
			hashtable.Add("data_kind", 6);
			hashtable.Add("data_kind_value", 2);
			hashtable.Add("data_store_kind", 0);
			hashtable.Add("data_store_coin", 8000);
			hashtable.Add("text_No", "No.006");
			hashtable.Add("text_name", "ANGEL");
			hashtable.Add("image_marshies",GlobalValues.marshObjPoolTra.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().sprite);
			hashtable.Add("color_image_marshies",GlobalValues.BLACK_COLOR);
			GlobalValues.marshmallowDatas.Add(hashtable);
			
		}



		// Saved flags are matched to catalog entries by index; each true flag repaints that entry
		// white, while false ones keep their current color.
		if(PlayerPrefs.HasKey("playerMarshmallow")){
			GlobalValues.playerMarshmallow = PlayerPrefsX.GetBoolArray("playerMarshmallow");
			int length = GlobalValues.playerMarshmallow.Length;

			for(int i=0; i<length; i++){
				if(GlobalValues.playerMarshmallow[i] == chkIsUnlocked){
					GlobalValues.marshmallowDatas[i]["color_image_marshies"] = GlobalValues.WHITE_COLOR;
				}	
			}
		}else{
			// On first launch only entry 0 is unlocked; the array is saved right away so the next
			// launch takes the load branch.
			GlobalValues.playerMarshmallow = new bool[GlobalValues.marshmallowDatas.Count];
			GlobalValues.playerMarshmallow[0] = true;
			PlayerPrefsX.SetBoolArray("playerMarshmallow", GlobalValues.playerMarshmallow);
			PlayerPrefs.Save();
		}
   }
    public virtual void Start () {
   }
}
