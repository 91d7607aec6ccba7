/*
 * Applies the layout settings in a MsgBoxCtrlValues to objects that already exist in the scene.
 * The constructor does all the work, styling frames, then texts, then images, then buttons. Each
 * array entry points at its object through create_unit_obj, and a null object is logged by index
 * and skipped. Frames, images and buttons share image_default_func for sprite, size, position and
 * colour, while texts set their own Text properties. Buttons also get a click handler object sent
 * up their hierarchy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MsgBoxCtrl
{
    public MsgBoxCtrlValues msg_values;
    /// <summary>
    /// All four arrays must be non-null, since each loop reads Length directly; bgCtrl is not
    /// called here.
    /// </summary>
    public MsgBoxCtrl(MsgBoxCtrlValues msg_values)
    {
        this.msg_values = msg_values;
        this.frameCtrl();
        this.textCtrl();
        this.imageCtrl();
        this.btnCtrl();
    }
    public virtual void bgCtrl()
    {
    }
    public virtual void frameCtrl()
    {
        MsgFrame[] msg_arr = this.msg_values.frames;
        int msg_Length = msg_arr.Length;
        if (msg_Length > 0)
        {
            for (int msg_index = 0; msg_index < msg_Length; msg_index++)
            {
                GameObject msg_obj = msg_arr[msg_index].create_unit_obj;
                if (msg_obj != null)
                {
                    this.image_default_func(msg_obj, msg_arr[msg_index]);
                }
                else
                {
                    Debug.LogError(msg_index + " of frame' create_unit_obj is null");
                }
            }
        }
    }
    private void textCtrl()
    {
        MsgText[] msg_arr = this.msg_values.texts;
        int msg_Length = msg_arr.Length;
        if (msg_Length > 0)
        {
            for (int msg_index = 0; msg_index < msg_Length; msg_index++)
            {
                GameObject msg_obj = msg_arr[msg_index].create_unit_obj;
                if (msg_obj != null)
                {
                    Text text = msg_obj.GetComponent<Text>();
                    RectTransform rtf = msg_obj.GetComponent<RectTransform>();
                    float set_width = msg_arr[msg_index].rect.width;
                    float set_height = msg_arr[msg_index].rect.height;
                    // Size changes only when both width and height are non-zero, and position only
                    // when x or y is non-zero, so an all-zero rect leaves the layout as it is. For
                    // example, width 200 with height 0 keeps the current size.
                    if (set_width != 0 && set_height != 0)
                    {
                        rtf.sizeDelta = new Vector2(set_width, set_height);
                    }
                    float set_x = msg_arr[msg_index].rect.x;
                    float set_y = msg_arr[msg_index].rect.y;
                    if (set_x != 0 || set_y != 0)
                    {
                        msg_obj.transform.localPosition = new Vector3(set_x, set_y, 0);
                    }

                    //判斷是否有在dictionary找到對應內容
                    text.text = LangDic.getLang(msg_arr[msg_index].content);
                    //設置字體
                    if (msg_arr[msg_index].font == null)
                    {
                        // A null font falls back to Unity's built-in Arial.
                        text.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
                    }
                    else
                    {
                        text.font = msg_arr[msg_index].font;
                    }
                    text.fontSize = msg_arr[msg_index].font_size;
                    text.lineSpacing = msg_arr[msg_index].line_spacing;
                    text.supportRichText = msg_arr[msg_index].rich_text;
                    text.alignment = msg_arr[msg_index].alignment;
                    text.horizontalOverflow = msg_arr[msg_index].horizontal_overflow;
                    text.verticalOverflow = msg_arr[msg_index].vertical_overflow;
                    text.resizeTextForBestFit = msg_arr[msg_index].best_fit;
                    text.resizeTextMinSize = msg_arr[msg_index].min_size;
                    text.resizeTextMaxSize = msg_arr[msg_index].max_size;
                }
                else
                {
                    Debug.LogError(msg_index + " of texts' create_unit_obj is null");
                }
            }
        }
    }
    private void imageCtrl()
    {
        MsgImage[] msg_arr = this.msg_values.images;
        int msg_Length = msg_arr.Length;
        if (msg_Length > 0)
        {
            for (int msg_index = 0; msg_index < msg_Length; msg_index++)
            {
                GameObject msg_obj = msg_arr[msg_index].create_unit_obj;
                if (msg_obj != null)
                {
                    this.image_default_func(msg_obj, msg_arr[msg_index]);
                }
                else
                {
                    Debug.LogError(msg_index + " of image' create_unit_obj is null");
                }
            }
        }
    }
    private void btnCtrl()
    {
        MsgBtn[] msg_arr = this.msg_values.btns;
        int msg_Length = msg_arr.Length;
        if (msg_Length > 0)
        {
            for (int msg_index = 0; msg_index < msg_Length; msg_index++)
            {
                GameObject msg_obj = msg_arr[msg_index].create_unit_obj;
                if (msg_obj != null)
                {
                    this.image_default_func(msg_obj, msg_arr[msg_index]);
                    TextAsset msg_script = msg_arr[msg_index].onBtn_script;
                    if (msg_script != null)
                    {
                        // CreateInstance takes the script asset's name as a class name, so the
                        // file name must match a ScriptableObject class. SendMessageUpwards offers
                        // the instance to getFunc on this object and its ancestors, such as
                        // MsgBtnCtrl.
                        msg_obj.SendMessageUpwards("getFunc", ScriptableObject.CreateInstance(msg_script.name + ""), SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        // A missing script is only logged; the button has already been styled.
                        Debug.LogError(msg_index + " of btn's onBtn_script is null");
                    }
                }
                else
                {
                    Debug.LogError(msg_index + " of btn' create_unit_obj is null");
                }
            }
        }
    }

    /// <summary>
    /// With use_default true, the object keeps its own sprite, position and colour, and is only
    /// resized to that sprite when use_image_source is set. With use_default false, the sprite is
    /// replaced if bg is set, the size comes from bg or from a fully non-zero rect, and position
    /// and bg_color are always set.
    /// </summary>
    private void image_default_func(GameObject create_image_obj, MsgUnitParent set_image)
    {
        bool use_self_setting = set_image.use_default;
        bool source_size = set_image.use_image_source;

        Image image = create_image_obj.GetComponent<Image>();
        RectTransform rtf = create_image_obj.GetComponent<RectTransform>();

        Sprite set_sprite = set_image.bg;
        float set_width = set_image.rect.width;
        float set_height = set_image.rect.height;
        float set_x = set_image.rect.x;
        float set_y = set_image.rect.y;
        Color set_color = set_image.bg_color;

        if (!use_self_setting)
        {
            if (set_sprite != null)
                image.sprite = set_sprite;
            if (source_size)
            {
                // Only bg is checked here, not the object's current sprite. For example, a 128 by
                // 64 bg gives a sizeDelta of (128, 64) whatever the rect holds, while a null bg
                // logs an error and leaves the size as it is.
                if (set_sprite != null)
                {
                    set_width = set_sprite.rect.width;
                    set_height = set_sprite.rect.height;
                    rtf.sizeDelta = new Vector2(set_width, set_height);
                }
                else
                {
                    Debug.LogError(" set Image bg is null");
                }
            }
            else
            {
                if (set_width != 0 && set_height != 0)
                {
                    rtf.sizeDelta = new Vector2(set_width, set_height);
                }
            }
            // Unlike textCtrl, the position is applied even when x and y are both zero.
            create_image_obj.transform.localPosition = new Vector3(set_x, set_y, 0);

            image.color = set_color;
        }
        else
        {
            set_sprite = image.sprite;
            if (set_sprite != null)
            {
                if (source_size)
                {
                    set_width = set_sprite.rect.width;
                    set_height = set_sprite.rect.height;
                    rtf.sizeDelta = new Vector2(set_width, set_height);
                }
            }
        }
    }
}
