/*
 * Shared layout settings read by image_default_func and, for rect only, by textCtrl.
 */
using System;
using UnityEngine;

/*
圖片、框、文字、按鈕的父類別
*/
[System.Serializable]
public class MsgUnitParent
{
    public GameObject create_unit_obj;  //生成的物件
    public Rect rect;   //寬、長、座標
    public bool use_default;    //是否為自己preset的
    public bool use_image_source;   //是否要讀圖片的長寬
    public Sprite bg;   //如果use_default是false的話，指定更換的背景
    public Color bg_color = GlobalValues.WHITE_COLOR; //如果use_default是false的話，指定背景的顏色

    public MsgUnitParent()
    {
        // With both true, a unit keeps its own sprite and takes that sprite's size.
        this.use_default = true;
        this.use_image_source = true;
    }
}
