/*
 * Tells a short click from a long hold on a UI Button. init adds PointerDown and PointerUp entries
 * to the button's EventTrigger. Pointer down re-enables the click listeners and starts the
 * pressJudge timer; if the pointer is still down when the timer ends, the hold counts as long and
 * the long-press callback may run. Releasing after a long hold switches the click listeners off,
 * so the click that follows the release does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[System.Serializable]
public class BtnLongPressMonoParent : MyMonoBehaviour {
    public LongPressValues long_press_values;
    protected UnityAction func;
    protected UnityAction onBtnFunc;
    protected GameObject btn_obj;
    private bool is_long_pressed;
    private bool is_pointer_up;
    private bool is_set_long_press;
    
    public virtual void init(LongPressValues long_press_values, UnityAction func, UnityAction onBtnFunc) {
        this.long_press_values = long_press_values;
        this.func = func;
        this.onBtnFunc = onBtnFunc;
        this.btn_obj = long_press_values.btn_obj;
        if (btn_obj == null) {
            Debug.LogError("you must put a btn obj");
        }
        EventTrigger event_trigger = btn_obj.GetComponent<EventTrigger>();
        // A newly added EventTrigger gets an empty entry list before entries are appended to it.
        if (event_trigger == null) {
            btn_obj.gameObject.AddComponent<EventTrigger>();
            event_trigger = btn_obj.GetComponent<EventTrigger>();
            event_trigger.delegates = new List<EventTrigger.Entry>();
        }
        // Every call to init appends another down/up pair, so calling init twice runs each handler
        // twice per press.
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
        // Removing before adding stops repeated presses from stacking copies of onBtnFunc, and it
        // restores onBtnFunc if the last release removed it.
        btn_obj.GetComponent<Button>().onClick.RemoveListener(onBtnFunc);
        btn_obj.GetComponent<Button>().onClick.AddListener(onBtnFunc);
        is_pointer_up = false;
        int i = 0;
        // Turns inspector-assigned listeners back on for the coming click, undoing the Off state
        // left by a previous long press.
        for (; i < btn_obj.GetComponent<Button>().onClick.GetPersistentEventCount(); i++) {
            btn_obj.GetComponent<Button>().onClick.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        // Coroutines are started and stopped by name, so the method must stay named pressJudge.
        // Stopping first restarts the timer on every press.
        StopCoroutine("pressJudge");
        StartCoroutine("pressJudge", GlobalValues.LONG_PRESSED_SECOND);
    }
    
    public virtual void pointerUp() {
        is_pointer_up = true;
        if (is_long_pressed) {
            is_long_pressed = false;
            btn_obj.GetComponent<Button>().onClick.RemoveListener(onBtnFunc);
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
    
    public virtual void afterPressJudge(float second, UnityAction long_press_func) {
        StopCoroutine("pressJudge");
        if (!is_pointer_up) {
            // The flag is set even when long press is disabled, so the release still silences the
            // click.
            is_long_pressed = true;
            if (is_set_long_press) {
                long_press_func();
            }
        }
    }
    
    public virtual void setLongPress(bool toogle) => is_set_long_press = toogle;
}
