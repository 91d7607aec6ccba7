/*
 * On Awake, copies the sprite array set in the inspector into GlobalValues.afroSprArr so other
 * code can read it.
 */
using UnityEngine;

[System.Serializable]
public class AfroSprManager : MyMonoBehaviour {
    public Sprite[] AfroSprArr;
    
    public virtual void Awake() => GlobalValues.afroSprArr = AfroSprArr;
}
