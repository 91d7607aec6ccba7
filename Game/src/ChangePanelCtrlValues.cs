/*
 * Holds the settings one panel switch needs: the panels to hide and show, per-panel data and
 * global flags indexed like panel_act, the data kind passed to panels, and whether switching fades
 * or toggles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//要切換panel的時候，summon一個trigger，並載入這個asset檔(set value)
//執行function的時候是 mono/
[System.Serializable]
public class ChangePanelCtrlValues
{
    //panel dis/act
    public List<GameObject> panel_dis;
    public List<GameObject> panel_act;
    //決定哪個panel要塞data進去
    public List<bool> want_data;
    //決定data who wanter
    //all/toParent/toChild
    public string want_data_kind;
    //決定panel要不要放進displayGlobal
    public List<bool> not_global;
    public float speed;
    [System.Serializable]
    public enum ChangeMethods { Default, Temp };
    public ChangeMethods change_method;
    
    /// <summary>
    /// With empty lists, an unconfigured switch lands in error state 1.
    /// </summary>
    public ChangePanelCtrlValues()
    {
        this.panel_dis = new List<GameObject>();
        this.panel_act = new List<GameObject>();
        this.want_data = new List<bool>();
        this.want_data_kind = "all";
        this.not_global = new List<bool>();
    }
}
