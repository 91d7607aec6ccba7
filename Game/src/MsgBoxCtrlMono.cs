/*
 * On each onBtn, applies msg_values by constructing a MsgBoxCtrl and discarding it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MsgBoxCtrlMono : MonoBehaviour
{
    public MsgBoxCtrlValues msg_values;
    public virtual void Start()
    {
    }

    public virtual void onBtn()
    {
        new MsgBoxCtrl(this.msg_values);
    }
}
