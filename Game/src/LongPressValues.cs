/*
 * Carries the button GameObject that long-press handlers attach their pointer events to.
 */
using UnityEngine;

[System.Serializable]
public class LongPressValues {
    public GameObject btn_obj;
}
