/*
 * A standalone component with the same click-versus-hold logic as BtnLongPressMonoParent. init
 * hooks PointerDown and PointerUp on the EventTrigger of values.btn_obj, and the pressJudge
 * coroutine runs on this component. A hold longer than LONG_PRESSED_SECOND marks a long press and,
 * if setLongPress(true) was called, runs func. Releasing after a long press turns the click
 * listeners off, so the following click is ignored, and the next pointer down turns them back on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[System.Serializable]
public class LongPressCtrl : MonoBehaviour {
    private LongPressValues values;
    private UnityAction func;
    private UnityAction onBtn;
    private GameObject btn_obj;
    private bool is_long_pressed;
    private bool is_pointer_up;
    private bool is_set_long_press;
    private MonoBehaviour mono;
    
    public virtual void init(MonoBehaviour mono, LongPressValues values, UnityAction func, UnityAction onBtn) {
        this.values = values;
        this.func = func;
        this.onBtn = onBtn;
        this.mono = mono;
        this.btn_obj = values.btn_obj;
        // values.btn_obj must be set before init, and each call to init adds another down/up pair
        // of entries.
        EventTrigger event_trigger = btn_obj.GetComponent<EventTrigger>();
        if (event_trigger == null) {
            btn_obj.gameObject.AddComponent<EventTrigger>();
            event_trigger = btn_obj.GetComponent<EventTrigger>();
            event_trigger.delegates = new List<EventTrigger.Entry>();
        }
        if (event_trigger) {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener(data => pointerDown());
            event_trigger.delegates.Add(entry);
            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerUp;
            entry.callback.AddListener(data => pointerUp());
            event_trigger.delegates.Add(entry);
        } else {
            Debug.LogError("You must add the EventTrigger");
        }
    }
    
    public virtual void pointerDown() {
        // Removing and then adding leaves onBtn registered once, and restores it if the last
        // release removed it.
        btn_obj.GetComponent<Button>().onClick.RemoveListener(onBtn);
        btn_obj.GetComponent<Button>().onClick.AddListener(onBtn);
        is_pointer_up = false;
        int i = 0;
        for (; i < btn_obj.GetComponent<Button>().onClick.GetPersistentEventCount(); i++) {
            btn_obj.GetComponent<Button>().onClick.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        // The timer restarts on every press. Both calls find the coroutine by name, so renaming
        // pressJudge breaks them.
        StopCoroutine("pressJudge");
        StartCoroutine("pressJudge", GlobalValues.LONG_PRESSED_SECOND);
    }
    
    public virtual void pointerUp() {
        // The release is flagged first, so a timer that ends later sees it and reports no long
        // press.
        is_pointer_up = true;
        if (is_long_pressed) {
            is_long_pressed = false;
            btn_obj.GetComponent<Button>().onClick.RemoveListener(onBtn);
            int i = 0;
            for (; i < btn_obj.GetComponent<Button>().onClick.GetPersistentEventCount(); i++) {
                btn_obj.GetComponent<Button>().onClick.SetPersistentListenerState(i, UnityEventCallState.Off);
            }
        }
    }
    
    public virtual IEnumerator pressJudge(float second) {
        yield return new WaitForSeconds(second);
        afterPressJudge(second, func);
    }
    
    /// <summary>
    /// Unlike the parent class, it does not stop pressJudge here; pointerDown stops an earlier one.
    /// </summary>
    public virtual void afterPressJudge(float second, UnityAction long_press_func) {
        if (!is_pointer_up) {
            // Example: with LONG_PRESSED_SECOND at 1, holding for 1.5 seconds sets this flag,
            // while releasing at 0.5 seconds leaves it false and the click runs normally.
            is_long_pressed = true;
            if (is_set_long_press) {
                Debug.Log("press for " + second + " seconds");
                long_press_func();
            }
        }
    }
    
    public virtual void setLongPress(bool toogle) => is_set_long_press = toogle;
}
