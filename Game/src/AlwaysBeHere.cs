/*
 * Keeps its GameObject across scene loads and quits the application whenever Escape is pressed.
 */
using UnityEngine;

[System.Serializable]
public class AlwaysBeHere : MyMonoBehaviour {
    
    public virtual void Awake() => DontDestroyOnLoad(gameObject);
    
    public virtual void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
