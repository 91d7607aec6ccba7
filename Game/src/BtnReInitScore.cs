/*
 * Pressing it resets GlobalValues.initScore to 0.
 */
using UnityEngine;

[System.Serializable]
public class BtnReInitScore : MonoBehaviour {
    public virtual void onBtn() => GlobalValues.initScore = 0;
}
