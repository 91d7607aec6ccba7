/*
 * Base for buttons that wire onBtn to the Button's click and can also attach a long-press handler
 * through BtnLongPressMonoParent. Subclasses override onBtn and longPressFunc and may read their
 * own data from the array.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityScript.Lang;

[System.Serializable]
public class BtnCtrlParent : BtnLongPressMonoParent {
    protected bool is_add_long_press_func;
    
    public virtual void onBtn() {}
    
    public virtual void addListener(Array arr) {
        gameObject.GetComponent<Button>().onClick.AddListener(new UnityAction(this.onBtn));
        // setAddLongPressFunc(true) must be called before addListener, or no pointer events are
        // hooked. Even then, longPressFunc only fires after sendSetLongPress.
        if (is_add_long_press_func) {
            LongPressValues values = new LongPressValues();
            values.btn_obj = gameObject;
            init(values, new UnityAction(this.longPressFunc), new UnityAction(this.onBtn));
        }
    }
    
    public virtual void setAddLongPressFunc(bool is_add) => is_add_long_press_func = is_add;
    public virtual void sendSetLongPress() => setLongPress(true);
    public virtual void longPressFunc() {}
}
