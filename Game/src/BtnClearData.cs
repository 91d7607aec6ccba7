/*
 * Exists only in test mode, where pressing it deletes every saved PlayerPrefs key.
 */
using UnityEngine;

[System.Serializable]
public class BtnClearData : MonoBehaviour {
    
    public virtual void Awake() {
        if (!GlobalValues.isTest) {
            Destroy(gameObject);
        }
    }
    public virtual void onBtn() => PlayerPrefs.DeleteAll();
}
