/*
 * When the object is enabled outside the tutorial, shows the continue panel while continues remain
 * and the result panel once they run out; in the tutorial it loads the menu scene instead.
 */
using UnityEngine;

[System.Serializable]
public class ASEnabalContinuePanel : MyMonoBehaviour {

	public GameObject continuePanel;
	public GameObject resultPanel;
	
	public override void Awake(){
	}
	
	public override void OnEnable(){
		if(!GlobalValues.isTutorial){
			if(GlobalValues.continueTime<GlobalValues.COULD_CONTINUE_TIME)
				continuePanel.SetActive(true);
			else
				resultPanel.SetActive(true);
		}
		else
			Application.LoadLevel("menu");
	}
}
