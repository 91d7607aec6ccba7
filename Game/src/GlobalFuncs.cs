/*
 * Static helpers that read and write the game's shared GlobalValues state: score, coins, lives,
 * level, the character's swappable parts and scene pieces. Adding score can save the high score,
 * raise the background speed and advance the level; losing a life either ends the game or turns on
 * ghost mode. Object pools are child transforms whose indices are parsed from names of the form
 * kind_number, so pooled objects must keep that naming.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class GlobalFuncs
{
	public static int FindDataIndex(List<Hashtable> datas,string data_kind,int find_value)
	{		
		int find_index = -1; 
		for(int I=0;I<datas.Count;I++){
			// Equals on an int matches only a boxed int of the same value; a string or long
			// holding that number does not match. Returns -1 when nothing matches.
			if(find_value.Equals(datas[I][data_kind])){
				find_index = I;
				break;
			}
		}
		
		return find_index;
	}	
	
	/// <summary>
	/// Rounds to the given decimal places, e.g. 3.14159 with 2 gives 314 / 100 = 3.14.
	/// </summary>
	public static float ToDecimalPlace(float value , int places)
	{		
		int pow_2D = (int) Mathf.Pow(10, places);
		return Mathf.Round(value * pow_2D) / pow_2D;
	}
	
	public static string FindGlobalValues(string inputStr)
	{
		string returnStr = inputStr;
		string[] input_strs = inputStr.Split('.');
		// Text such as "GlobalValues.Name" is replaced by that static field's value cast to
		// string; other text comes back unchanged.
		if(input_strs[0] == "GlobalValues"){
			returnStr = (string)typeof(GlobalValues).GetField(input_strs[1]).GetValue(typeof(GlobalValues).GetField(input_strs[1]));
		}
		return returnStr;	
	}
	
	// player will gameover
	public static void GameOver()
	{
		// if not have no_die and not gameover now,can gameover
		if(GlobalValues.isGameOver == false && GlobalValues.isBgStop == false){
			// subtract a life
			AddLife(-1);
			// if life will be 0,gameover
			if(GlobalValues.life <= 0){
				// With no lives left, the character and background stop and the die trigger fires;
				// isGameOver then blocks any further life loss.
				GlobalValues.isGameOver = true;
				GlobalValues.isMCStop = true;
				GlobalValues.isBgStop = true;
				GlobalValues.mcAnime.SetTrigger("die");
			}
			// if life not be 0,make player ghost for 1 time
			else{
				// With lives left, the character becomes a ghost instead; this method never clears
				// that flag.
				GlobalValues.isGhost = true;
			}
		}
	}
	
	/// <summary>
	/// Level 1 uses pool child 0. A random slot's first child is reused, or sceneObjArr[n] is
	/// cloned, where n is the number after the slot name's underscore; the object is then placed
	/// under background bgIndex and its children are scaled by nowMarshKind. The range checks only
	/// log.
	/// </summary>
	public static void CreateSceneObj(int bgIndex)
	{
		if(bgIndex >= GlobalValues.BGsTra.childCount)
			Debug.LogError("bgIndex must less than " + GlobalValues.BGsTra.childCount + ",it is " + bgIndex);
		
		int sceneObjPoolTraLen = GlobalValues.sceneObjPoolTra.childCount;
		if(sceneObjPoolTraLen <= 0)
			Debug.LogError("GlobalValues.sceneObjPoolTra must has child");
						
		// The loop runs once, since the count is fixed at 1.
		int create_bg_obj_nums = 1;		// common is 1 , boss is 10
		for(int cbo_n_I=0;cbo_n_I<create_bg_obj_nums;cbo_n_I++){
			Transform chooseSceneObjPool = GlobalValues.sceneObjPoolTra.GetChild((GlobalValues.level-1));
			int chooseSceneObjPoolLen = chooseSceneObjPool.childCount;
			int chooseSceneObjPoolI = Random.Range(0,chooseSceneObjPoolLen);
			Transform sceneChoosePoolObj = chooseSceneObjPool.GetChild(chooseSceneObjPoolI);
			string sceneChoosePoolObjName = sceneChoosePoolObj.name;
			int sceneObj_arr_I = int.Parse(sceneChoosePoolObjName.Split('_')[1]);			
			if(sceneObj_arr_I >= GlobalValues.sceneObjArr.Length)
				Debug.LogError("choosesceneObjPoolI is >= GlobalValues.sceneObjArr's length." + " choosesceneObjPoolI is "+ sceneObj_arr_I + ",GlobalValues.sceneObjArr's length is " + GlobalValues.sceneObjArr.Length);
			
			Transform sceneObj = null;
			if(sceneChoosePoolObj.childCount > 0){
				sceneObj = sceneChoosePoolObj.GetChild(0);				
			}
			else{
				sceneObj = Object.Instantiate(GlobalValues.sceneObjArr[sceneObj_arr_I]) as Transform;				
			}						
			
			// set scene obj position
			float posX = 0;
			float posY = 0; 		
			
			// The position is set before SetParent with false, which keeps local values, so the
			// object sits at the background's origin.
			sceneObj.localPosition = new Vector3(posX,posY,0);				
			sceneObj.SetParent(GlobalValues.BGsTra.GetChild(bgIndex),false);
			sceneObj.gameObject.SetActive(true);
				
			// set sceneObj child name
			// Marsh_1
			// Solid_2
			// Food_1
			// ......
			// 1 : purple
			// 2 : green
			// 3 : gold
			int sceneObj_c_child_count = sceneObj.childCount;
			for(int sceneObj_c_I=0;sceneObj_c_I < sceneObj_c_child_count;sceneObj_c_I++){
				Transform sceneObj_ch = sceneObj.GetChild(sceneObj_c_I);
				string sceneObj_ch_name = sceneObj_ch.name;												
				string[] sceneObj_ch_name_s = sceneObj_ch_name.Split('_');
				if(sceneObj_ch_name_s.Length < 2)
					Debug.LogError(sceneObj_ch_name + "'s rule is wrong");
				
				string sceneObj_ch_kind = sceneObj_ch_name_s[0];
				// Child names must have the form kind_number; a number that does not parse makes
				// int.Parse throw.
				int sceneObj_ch_species = int.Parse(sceneObj_ch_name_s[1] + string.Empty);
						
				if(GlobalValues.nowMarshKind == 2 && sceneObj_ch_kind == "Marsh"){  // kind
					int sceneObj_ch_posDir = 1;
					float sceneObj_ch_scale = System.Convert.ToSingle(GlobalValues.nowMarshValue); // value
					if(sceneObj_ch.localScale.x < 0)
						sceneObj_ch_posDir = -1;
					// Kind 2 scales Marsh children while keeping the x mirror: x -1 with value 1.5
					// gives (-1.5, 1.5, 1.5).
					sceneObj_ch.localScale = new Vector3(sceneObj_ch_posDir*sceneObj_ch_scale , sceneObj_ch_scale , sceneObj_ch_scale);
				}
				else if(GlobalValues.nowMarshKind == 3 && sceneObj_ch_kind == "Solid"){
					sceneObj_ch.localScale = new Vector3(System.Convert.ToSingle(GlobalValues.nowMarshValue),System.Convert.ToSingle(GlobalValues.nowMarshValue),System.Convert.ToSingle(GlobalValues.nowMarshValue));					
				}
				else if(GlobalValues.nowMarshKind == 4 && sceneObj_ch_kind == "Food"){
					// Kind 4 scales only Food children of species 1 to 3; kind 3 scales Solid
					// children, and other children are left alone.
					switch (sceneObj_ch_species){
						case 1:
						case 2:
						case 3:
							sceneObj_ch.localScale = new Vector3(System.Convert.ToSingle(GlobalValues.nowMarshValue),System.Convert.ToSingle(GlobalValues.nowMarshValue),System.Convert.ToSingle(GlobalValues.nowMarshValue));
							break;
				}
				}
			}
		}		
	}
	
	public static void AddScore(int addScore)
	{		
		GlobalValues.score += addScore;
		GlobalValues.scoreText.GetComponent<Text>().text = GlobalValues.score + string.Empty;
		
		// During the tutorial only the display changes; there is no saving, speed change or level
		// change.
		if(!GlobalValues.isNowInTutorial){
			SaveHighScore();

			// Counts only when the score lands exactly on a multiple at level 10.
			if(GlobalValues.score % GlobalValues.CHANGE_BG_SPEED_SCORE == 0 && GlobalValues.level == 10){
				GlobalValues.bgChangeSpeed += GlobalValues.CHANGE_BG_SPEED;
			}

			// Example: at level 1, reaching CHANGE_LEVEL_SCORE[0] sets level 2 and empties pool
			// child 0. The level is capped at the table's length.
			if(GlobalValues.score == GlobalValues.CHANGE_LEVEL_SCORE[(GlobalValues.level - 1)]){
				GlobalValues.level++;
				GlobalValues.isChangeLevel = true;
				if(GlobalValues.level > GlobalValues.CHANGE_LEVEL_SCORE.Length)
					GlobalValues.level = GlobalValues.CHANGE_LEVEL_SCORE.Length;		
				
				Debug.Log(GlobalValues.level);
				// sceneObj last level from sceneObjPoolTra delete
				Transform last_level_scene_tra = GlobalValues.sceneObjPoolTra.GetChild(GlobalValues.level - 2);				
				// DestroyImmediate removes the child at once, so childCount drops and the loop
				// ends.
				while (last_level_scene_tra.childCount > 0) {				
    				Object.DestroyImmediate(last_level_scene_tra.GetChild(0).gameObject);
				}
			}
		}
	}
		
	public static void SaveHighScore()
	{
		string AndroidLeaderboardID = GlobalValues.ANDROID_LEABOARD_ID;
		
		// highScore is capped at MAX_SCORE and reported only when the local user is signed in; the
		// report's result is ignored.
		if(GlobalValues.score > GlobalValues.highScore){
			GlobalValues.isShowNewRecord = true;
			GlobalValues.highScore = GlobalValues.score;
			
			if(GlobalValues.highScore > GlobalValues.MAX_SCORE)
				GlobalValues.highScore = GlobalValues.MAX_SCORE;
			
			if(Social.localUser.authenticated)
				Social.ReportScore(GlobalValues.highScore,AndroidLeaderboardID,(bool success)=>{});
			
			PlayerPrefs.SetInt("highScore",GlobalValues.score);
			PlayerPrefs.Save();
		}
	}
	public static void AddCoin(int addCoin)
	{
		// Tutorial coins are kept in a separate count and are not saved.
		if(!GlobalValues.isNowInTutorial){
			GlobalValues.coin += addCoin;
			GlobalValues.coinText.GetComponent<Text>().text = GlobalValues.coin + string.Empty;
			
			PlayerPrefs.SetInt("coin",GlobalValues.coin);
			PlayerPrefs.Save();
		}
		else{
			GlobalValues.tutorialCoin += addCoin;
			GlobalValues.coinText.GetComponent<Text>().text = GlobalValues.tutorialCoin + string.Empty;
		}
	}
	
	public static void AddLife(int addLife)
	{
		// No bounds are applied; GameOver passes -1.
		GlobalValues.life += addLife;
		GlobalValues.lifeText.GetComponent<Text>().text = GlobalValues.life + string.Empty;
	}
	
	public static void SwitchMCAfro(int changeAfroI)
	{		
		// The worn afro is child 0 of mcAfroTra, and its pool index is the number after the
		// underscore in its name.
		Transform oldMCAfro = GlobalValues.mcAfroTra.GetChild(0);
		string oldMCAfroName = oldMCAfro.name;
		int oldMCAfroI = int.Parse(oldMCAfroName.Split('_')[1]);
		
		oldMCAfro.GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		GlobalValues.mcMarshTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		GlobalValues.mcBodyTra.GetChild(0).GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
		
		// Afro, marsh and body colors are reset to white either way; a new afro is moved from its
		// pool slot and the old one goes back to its own. isNoDie is false only for afro 0 or 1.
		if(oldMCAfroI != changeAfroI){
			GlobalValues.nowAfroI = changeAfroI;
			Transform newMCAfro = GlobalValues.afroObjPoolTra.GetChild(changeAfroI).GetChild(0);
			newMCAfro.GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
			newMCAfro.SetParent(GlobalValues.mcAfroTra,false);
			newMCAfro.gameObject.SetActive(true);
			
			oldMCAfro.gameObject.SetActive(false);
			oldMCAfro.SetParent(GlobalValues.afroObjPoolTra.GetChild(oldMCAfroI),false);	
		}				

		// change is_no_die bool
		if(changeAfroI == 0 || changeAfroI == 1)
			GlobalValues.isNoDie = false;
		else
			GlobalValues.isNoDie = true;
	}
	
	public static void SwitchMCMarsh(int changeMarshI)
	{
		Transform oldMarsh = GlobalValues.mcMarshTra.GetChild(0);
		string oldMarshName = oldMarsh.name;
		int oldMarshI = int.Parse(oldMarshName.Split('_')[1]);
		
//		replace new marsh		
		if(oldMarshI != changeMarshI){			
			// Takes the first object in the target pool slot and sends the old marsh back to the
			// slot its name gives.
			Transform newMarsh = GlobalValues.marshObjPoolTra.GetChild(changeMarshI).GetChild(0);
			newMarsh.SetParent(GlobalValues.mcMarshTra,false);
			newMarsh.gameObject.SetActive(true);
			
			oldMarsh.gameObject.SetActive(false);
			oldMarsh.SetParent(GlobalValues.marshObjPoolTra.GetChild(oldMarshI),false);
		}
	}
	
	// tutorial time count function
	public static void TutorialTimeCount(float seconds)
	{
		// Hands the countdown to the TutorialTimeCount component on timeCountObj.
		TutorialTimeCount tutorial_timeCount_script = GlobalValues.timeCountObj.GetComponent<TutorialTimeCount>();
		tutorial_timeCount_script.startTimeCount(seconds);
	}
	
	public static void MCFireDis()
	{
		// Tweens alpha from 1 to 0 over one second; chnageAlpha applies each value and
		// alphaFinished runs at the end.
		LeanTween.value(GlobalValues.mcEffectFireObj, chnageAlpha,1f,0,1f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(alphaFinished);		
	}
	
	public static void chnageAlpha(float val)
	{
		GlobalValues.mcEffectFireObj.GetComponent<SpriteRenderer>().color = new Color(1,1,1,val);
	}
	
	public static void alphaFinished()
	{
		// Hides the effect, clears isEatNoDieFood and restores white so the next use starts fully
		// opaque.
		GlobalValues.mcEffectFireObj.SetActive(false);		
		GlobalValues.isEatNoDieFood = false;
		GlobalValues.mcEffectFireObj.GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
	}	
}
