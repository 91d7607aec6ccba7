using System;
using UnityEngine;

/*
需要的物件
1. 父物件，作為msgbox的控制中央
2. 需要動態創建的物件
    -框
    -文字
    -圖片
*/
[System.Serializable]
public class MsgBoxCtrlValues
{
    /// <summary>
    /// The parent object that holds the box's background control.
    /// </summary>
    public GameObject msg_box_objs; //有放MsgBoxBgCtrl的空物件
    public Rect bg_rect; //bg的 長、寬   大概沒用
    public Color bg_color = new Color(0, 0, 0, 0.4f); //背景的顏色
    //視窗
    public MsgFrame[] frames = new MsgFrame[1];
    //圖片
    public MsgImage[] images = new MsgImage[1];
    //文字
    public MsgText[] texts = new MsgText[1];
    //按鈕
    public MsgBtn[] btns = new MsgBtn[1];
}
