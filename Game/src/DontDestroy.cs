/*
 * From Start, keeps the GameObject this component sits on across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroy : MonoBehaviour {
    public virtual void Start() => DontDestroyOnLoad(this);
}
