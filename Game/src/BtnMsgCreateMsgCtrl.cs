/*
 * A button that opens a MsgBoxCtrl built from the MsgBoxCtrlValues at index 3 of addListener's
 * array. Its long-press callback is always switched off.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BtnMsgCreateMsgCtrl : BtnCtrlParent {
    private MsgBoxCtrlValues msg_values;
    
    public override void onBtn() {
        new MsgBoxCtrl(msg_values);
    }
    
    public override void addListener(Array arr) {
        base.addListener(arr);
        msg_values = (MsgBoxCtrlValues)arr[3];
    }
    public override void sendSetLongPress() => setLongPress(false);
}
