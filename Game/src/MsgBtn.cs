/*
 * Button settings: besides the shared layout fields, onBtn_script's asset name is the
 * ScriptableObject class that btnCtrl instantiates as the click handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]

public class MsgBtn : MsgUnitParent
{
    [System.Serializable]
    public enum BtnKind { ChangePanel, Etc };
    public TextAsset onBtn_script;
    public MsgText[] text;
    public bool show_text;
    public BtnKind btn_kind;
    public ChangePanelCtrlValues change_panel_values;

    public MsgBtn()
    {
        this.btn_kind = BtnKind.ChangePanel;
    }
}
