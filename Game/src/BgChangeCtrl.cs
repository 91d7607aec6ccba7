/*
 * Scrolls the background tiles upward each frame and awards a score point each time the first tile
 * has moved one score distance. When the score is one short of the high score, it places a marker
 * line once. When the first tile passes the top, it moves that tile below the last one and returns
 * its scene objects to the pool for the current level. It then asks for new scene objects.
 */
using UnityEngine;

[System.Serializable]
public class BgChangeCtrl : MyMonoBehaviour {

	public Transform bestScoreLineTra;
	private int BGCounts;
	private float oY;
	private bool isAddScore;

	public BgChangeCtrl (){
		isAddScore = true;
	}


	public override void Awake(){
		BGCounts = CachedTransform().childCount;
	}
	

	public override void Update () {		
		if(!GlobalValues.isBgStop)
			BGMove();
	}
	
	public virtual void BGMove(){
		for(var i=0;i<BGCounts;i++){
			var tmpTra = CachedTransform().GetChild(i);

			var tmpV = tmpTra.position;
			var targetV = new Vector3(tmpV.x,tmpV.y + GlobalValues.MOVE_OFFEST,tmpV.z);

			// Each frame the tile moves the fraction deltaTime times speed of MOVE_OFFEST toward
			// its target, so the speed scales with the frame time.
			tmpTra.position = Vector3.Lerp(tmpV,targetV,Time.deltaTime * GlobalValues.bgChangeSpeed);

			// Only the first child is checked, because it is the topmost tile.
			if(i==0){
				var tmpY = tmpTra.position.y;

				// After each point, the next frame takes the tile's current height as the new
				// baseline.
				if(isAddScore){
					isAddScore = false;
					oY = tmpY;
				}

				// For example, with baseline 2.0 and a score distance of 1.0, the point is scored
				// on the first frame the tile reaches 3.0 or more.
				var offest = Mathf.Abs(tmpY - oY);
				if(offest >= GlobalValues.ONE_SCORE_DISTANCE){
					isAddScore = true;
					GlobalFuncs.AddScore((int)GlobalValues.oneTimeAddScore);
				}

				// Only fires on the score just below a nonzero high score, outside the tutorial,
				// and once per run through isCreateHighScoreLine.
				if(GlobalValues.score + 1 == GlobalValues.highScore && !GlobalValues.isTutorial && GlobalValues.highScore!=0 && !GlobalValues.isCreateHighScoreLine){
				
					Debug.Log(GlobalValues.highScore);

					GlobalValues.isCreateHighScoreLine = true;

					Transform tmpObj = Instantiate(bestScoreLineTra) as Transform;
					// The line is placed two score distances below the character and parented to
					// the second background tile, so it scrolls with it.
					tmpObj.position = new Vector3(0,GlobalValues.MCTra.position.y - GlobalValues.ONE_SCORE_DISTANCE * 2,0);
					tmpObj.SetParent(GlobalValues.BGsTra.GetChild(1),true);
				}


				if(tmpTra.position.y >= GlobalValues.SCREEN_HEIGHT){

					var lastIndex = BGCounts - 1;
					var lastTra = CachedTransform().GetChild(lastIndex);

					// Placing the tile one screen height below the current last tile keeps the
					// tiles contiguous.
					tmpTra.position = new Vector3(tmpTra.position.x,lastTra.position.y - GlobalValues.SCREEN_HEIGHT,tmpTra.position.z);

					tmpTra.SetSiblingIndex(lastIndex);
					// The next tile, one screen lower, now drives the score.
					oY -= GlobalValues.SCREEN_HEIGHT;

					for(var j=0;j<tmpTra.childCount;j++){ 
						
						var tmpChild = tmpTra.GetChild(j);
						var tmpName = tmpChild.name;
						// Children are named like "Kind_Number"; a missing or non-numeric number
						// part makes int.Parse throw.
						var tmpNameArr = tmpName.Split("_"[0]);

						var tmpKind = tmpNameArr[0];

						if(tmpKind == "SceneObj"){
							var tmpNum = int.Parse(tmpNameArr[1]);

							Transform tagetObjPoolTra = null;

							if(tmpNum < GlobalValues.sceneObjArr.Length){
								tmpChild.position = GlobalValues.SCENE_OBJ_OUT_POS;

								// Reactivates descendants three levels deep, so a reused group
								// starts with all its parts visible.
								var tmpChildNum0 = tmpChild.childCount;
								for(var k0=0;k0<tmpChildNum0;k0++){
									var tmpChild0 = tmpChild.GetChild(k0);
									tmpChild0.gameObject.SetActive(true);

									for(var k1=0;k1<tmpChild0.childCount;k1++){
										tmpChild0.GetChild(k1).gameObject.SetActive(true);

										var tmpChildNum1 = tmpChild0.GetChild(k1).childCount;
										for(var k2=0;k2<tmpChildNum1;k2++)
											tmpChild0.GetChild(k1).GetChild(k2).gameObject.SetActive(true);
									}
								}

								tmpChild.gameObject.SetActive(false);

								var tmpIndex = GlobalValues.level;
								// The pool has one child per level, so level 1 uses child 0; a
								// level of 0 would make the index invalid.
								var tmpObjPoolTra = GlobalValues.sceneObjPoolTra.GetChild(tmpIndex - 1);
								var tmpNum0 = tmpObjPoolTra.childCount;
								for(var k=0;k<tmpNum0;k++){
									if(tmpObjPoolTra.GetChild(k).name == "SceneObjGroup_" + tmpNum){
										tagetObjPoolTra = tmpObjPoolTra.GetChild(k);
										break;
									}
								}

								tmpChild.SetParent(tagetObjPoolTra,false);
								// The next child has moved into index j.
								j--;
							}
							else
								Debug.LogError("GlobalValues.sceneObjArr's childCount must has more than "+(tmpNum+1));

							i = 0;

						}
					}

					// Refills scene objects after the recycled tile has been emptied.
					GlobalFuncs.CreateSceneObj(1);
				}
			}
		}

	}
}
