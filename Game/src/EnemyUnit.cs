/*
 * Sorts an enemy's render layer every physics step and shows or hides its shadow along with the
 * enemy.
 */
using UnityEngine;

[System.Serializable]
public class EnemyUnit : SceneObjUnit {

	public GameObject shadow;

	public override void FixedUpdate(){
		sortLayer();
	}

	public override void OnDisable(){
		if(shadow!=null)
			shadow.SetActive(false);
	}

	public override void OnEnable(){
		if(shadow!=null)
			shadow.SetActive(true);
	}
}
