/*
 * A test-only button that hides its parent object when pressed. Outside test mode it destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class BtnSetOff : MonoBehaviour {
    
    public virtual void Awake() {
        if (!GlobalValues.isTest) {
            Destroy(gameObject);
        }
    }
    public virtual void onBtn() => transform.parent.gameObject.SetActive(false);
}
