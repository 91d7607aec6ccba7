/*
 * Removes this component as soon as it is enabled and leaves its GameObject in place.
 */
using UnityEngine;

[System.Serializable]
public class ASDestroy : MonoBehaviour {
    public virtual void OnEnable() => Destroy(this);
}
