/*
 * When enabled, a food named with number 0 is hidden unless a random roll passes the rate and
 * no-die is off.
 */
using UnityEngine;

[System.Serializable]
public class FoodUnit : SceneObjUnit {


	public override void OnEnable(){
		int DataI = int.Parse(CachedTransform().name.Split("_"[0])[1]);
		
		if(DataI == 0){
			// Range gives 0 to 99, so values above NO_DIE_FOOD_RATE hide it; a rate of 30 keeps it
			// about 31 times in 100.
			int tmpR = UnityEngine.Random.Range(0,100);
			
			if(tmpR > GlobalValues.NO_DIE_FOOD_RATE || GlobalValues.isNoDie){
				CachedGameObject().SetActive(false);
			}
		}
	}
}
