/*
 * A screen tap flips the character's direction; the first tap also starts movement, and the flip
 * right after it leaves the character heading right (1).
 */
using UnityEngine;

[System.Serializable]
public class BtnScreen : MonoBehaviour {

	public virtual void onBtn(){
		if(!GlobalValues.isFirstClick){
			GlobalValues.isFirstClick = true;
			GlobalValues.isMCStop = false;
			GlobalValues.isMCRight = -1;
		}

		if(GlobalValues.isMCRight == 1)
			GlobalValues.isMCRight = -1;
		else
			GlobalValues.isMCRight = 1;
	}

	public virtual void Main(){
	}
}
