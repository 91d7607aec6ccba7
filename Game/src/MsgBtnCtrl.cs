/*
 * Receives a click handler through getFunc and forwards onBtn to it; if onBtn runs before getFunc,
 * there is no handler to call.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MsgBtnCtrl : MonoBehaviour
{
    private MsgSendBtnCtrlParent onBtnClass;
    public virtual void onBtn()
    {
        this.onBtnClass.onBtn();
    }

    public virtual void getFunc(MsgSendBtnCtrlParent func)
    {
        this.onBtnClass = func;
    }
}
