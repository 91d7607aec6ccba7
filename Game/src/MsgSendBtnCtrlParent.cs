/*
 * Empty click handler base; btnCtrl instantiates subclasses by name for MsgBtnCtrl.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MsgSendBtnCtrlParent : ScriptableObject
{
    public virtual void onBtn()
    {

    }
}
