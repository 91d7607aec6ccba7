/*
 * In test mode, parses submitted text into GlobalValues.INIT_LIFE; otherwise Awake destroys its
 * own object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class InputLife : MonoBehaviour {
   public virtual void Awake () {
		if(!GlobalValues.isTest){
			Destroy(this.gameObject);
		}
   }
    
	public virtual void onSubmit(string text){
		GlobalValues.INIT_LIFE = int.Parse(text +string.Empty);
	}
}
