/*
 * Resumes play from pause: it restarts character and background movement and hides the pause
 * panel.
 */
using UnityEngine;

[System.Serializable]
public class BtnPlayAgain : MonoBehaviour {

	public virtual void onBtn(){
		GlobalValues.isMCStop = false;
		GlobalValues.isBgStop = false;
		GlobalValues.stopPanel.SetActive(false);
	}

	public virtual void Main(){
	}
}
