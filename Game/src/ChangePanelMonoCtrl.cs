/*
 * A button component that builds a ChangePanelCtrl in Awake and runs a panel switch on each onBtn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ChangePanelMonoCtrl : BtnCtrlParent
{    
    public ChangePanelCtrlValues values;
    private ChangePanelCtrl ctrl_class;
    public override void Awake()
    {
        ctrl_class = new ChangePanelCtrl(this.values);
    }
    public override void onBtn()
    {
        ctrl_class.changePanel();
    }
    //change the default setting
    public override void addListener(UnityScript.Lang.Array arr)
    {
        base.addListener(arr);
        // Expects arr to hold want_data, panel_dis and panel_act in that order; values is a shared
        // reference, so the component's own values change too.
        this.ctrl_class.values.want_data = (List<bool>)arr[0];
        this.ctrl_class.values.panel_dis = (List<GameObject>)arr[1];
        this.ctrl_class.values.panel_act = (List<GameObject>)arr[2];
    }
    public override void sendSetLongPress()
    {
        setLongPress(false);
    }
    
}
