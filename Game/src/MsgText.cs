/*
 * Text settings that MsgBoxCtrl.textCtrl copies onto a Text component; content passes through
 * LangDic.getLang first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]

public class MsgText : MsgUnitParent
{
    public string content;  //內容，需要翻譯的話就會是編號
    public Font font;   //字體
    public int font_size;   //字體大小
    /// <summary>
    /// Copied to Text.lineSpacing.
    /// </summary>
    public int line_spacing;    //未知
    /// <summary>
    /// Copied to Text.supportRichText.
    /// </summary>
    public bool rich_text;      //未知
    public TextAnchor alignment;    //對齊的方式：開始，中間，結束
    public HorizontalWrapMode horizontal_overflow;  //文字超出水平框架之後：水平顯示，隱藏
    public VerticalWrapMode vertical_overflow;  //文字超出垂直框架之後：垂直顯示，隱藏
    public bool best_fit;
    public int min_size;    //文字最小尺寸
    public int max_size;    //文字最大尺寸

    public MsgText()
    {
        // With best_fit on, the text scales between min_size and max_size, which default to 10 and
        // 40.
        this.font_size = 30; //default
        this.line_spacing = 1;   //default
        this.rich_text = true;  //default
        this.min_size = 10;  //default，最小
        this.max_size = 40;   //default，最大
    }
}
