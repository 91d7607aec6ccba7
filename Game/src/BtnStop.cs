/*
 * Pauses character and background movement and shows the pause panel, unless the game is already
 * over.
 */
using UnityEngine;

[System.Serializable]
public class BtnStop : MonoBehaviour {

	public virtual void onBtn(){
		if(!GlobalValues.isGameOver){
			GlobalValues.isMCStop = true;
			GlobalValues.isBgStop = true;
			GlobalValues.stopPanel.SetActive(true);
		}
	}

	public virtual void Main(){
	}
}
