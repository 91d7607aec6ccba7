// Scene "blocks": the UI building blocks that no game scene uses, each given once what the
// inspector or a calling screen would hand it, on the store catalogue that PlayerInit builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void BuildBlocks()
    {
        // PlayerInit (built first) makes the catalogue and the language table; LangDic holds no English text.
        Player(Make("MC").transform);
        GlobalValues.lang = LangDic.LANG_JP;
        Transform canvas = Ui("Canvas", null).transform;
        BlocksScreen screen = Make("BlocksScreen").AddComponent<BlocksScreen>();
        Digits("TopPrice", canvas, 5).gameObject.tag = "imageNumber_topPrice";

        // The store panel: the catalogue's rows in a list, and a paged grid of one copy per skin.
        GameObject store = Panel("StorePanel", canvas, true);
        GameObject row = Engine.Prefab("Row");
        row.AddComponent<RectTransform>();
        Label("text_name", row.transform);
        Label("text_sub_displayText", row.transform);
        GameObject content = Ui("StoreList", store.transform, typeof(InitRectTransform), typeof(RowList));
        (content.GetComponent<InitRectTransform>().width, content.GetComponent<InitRectTransform>().height) = (640, 880);
        screen.list = content.GetComponent<RowList>();
        (screen.list.create_unit, screen.list.list_group_obj, screen.list.unit_type) = (row, content, CreateListParent.UnitType.Image);
        GameObject slot = Engine.Prefab("Slot");
        slot.AddComponent<RectTransform>();
        slot.AddComponent<Text>().text = "skin";
        OnlyCreateListParent grid = Ui("SkinGrid", store.transform).AddComponent<OnlyCreateListParent>();
        (grid.create_unit, grid.list_group_obj, grid.list_data_count) = (slot, grid.gameObject, 7);
        (grid.list_type, grid.one_row_nums, grid.one_page_rows) = (OnlyCreateListParent.ListType.Grid, 2, 2);

        // The box panel, shown by the switch: a message box that either button builds.
        GameObject boxPanel = Panel("BoxPanel", canvas, false);
        PanelBtn("BtnSwitch", canvas, new ChangePanelCtrlValues { panel_dis = { store }, panel_act = { boxPanel }, want_data = { false } });
        var (frame, title, body, icon, ok) = MsgBoxParts(boxPanel.transform);
        var values = new MsgBoxCtrlValues
        {
            frames = new[] { new MsgFrame { create_unit_obj = frame } },
            texts = new[] { new MsgText { create_unit_obj = title, content = "MSG_TITLE_MESSAGE" }, new MsgText { create_unit_obj = body, content = "MSG_MESSAGE_ADD_FRIEND" } },
            images = new[] { new MsgImage { create_unit_obj = icon } },
            btns = new[] { new MsgBtn { create_unit_obj = ok, onBtn_script = new TextAsset("OkMsgScript") } },
        };
        GameObject info = Btn("BtnInfo", boxPanel.transform);
        MsgBoxCtrlMono mono = info.AddComponent<MsgBoxCtrlMono>();
        mono.msg_values = values;
        info.GetComponent<Button>().onClick.AddPersistentListener(mono.onBtn);
        // BtnMsgCreateMsgCtrl reads only the values, the fourth of what a list hands its units.
        Btn("BtnAsk", boxPanel.transform).AddComponent<BtnMsgCreateMsgCtrl>().addListener(new UnityScript.Lang.Array(0, 0, 0, values));

        // Long press: a BtnCtrlParent wired as a list wires its button units, and a LongPressCtrl.
        HoldBtn hold = Btn("BtnHold", canvas).AddComponent<HoldBtn>();
        hold.setAddLongPressFunc(true);
        hold.sendSetLongPress();
        hold.addListener(new UnityScript.Lang.Array());
        GameObject press = Btn("BtnPress", canvas);
        LongPressCtrl ctrl = press.AddComponent<LongPressCtrl>();
        ctrl.init(ctrl, new LongPressValues { btn_obj = press }, () => Debug.Log("BtnPress: long press"), () => Debug.Log("BtnPress: click"));
        ctrl.setLongPress(true);
    }

    /// <summary>A panel: a UI object with a CanvasGroup (the switch fades it), shown or hidden.</summary>
    public static GameObject Panel(string name, Transform parent, bool shown, params Type[] more)
    {
        GameObject go = Ui(name, parent, new[] { typeof(CanvasGroup) }.Concat(more).ToArray());
        go.SetActive(shown);
        return go;
    }

    /// <summary>A button whose onClick is wired in the scene to a ChangePanelMonoCtrl on it.</summary>
    public static GameObject PanelBtn(string name, Transform parent, ChangePanelCtrlValues values)
    {
        GameObject go = Btn(name, parent);
        ChangePanelMonoCtrl ctrl = go.AddComponent<ChangePanelMonoCtrl>();
        ctrl.values = values;
        go.GetComponent<Button>().onClick.AddPersistentListener(ctrl.onBtn);
        return go;
    }

    /// <summary>The message box's parts under one box object, the OK button wired to its MsgBtnCtrl.</summary>
    public static (GameObject frame, GameObject title, GameObject body, GameObject icon, GameObject ok) MsgBoxParts(Transform parent)
    {
        Transform box = Ui("MsgBox", parent).transform;
        GameObject frame = Ui("Frame", box, typeof(Image));
        GameObject title = Label("Title", box);
        GameObject body = Label("Body", box);
        GameObject icon = Ui("Icon", box, typeof(Image));
        icon.GetComponent<Image>().sprite = new Sprite("icon", 40, 30);
        GameObject ok = Btn("OkBtn", box);
        ok.GetComponent<Button>().onClick.AddPersistentListener(ok.AddComponent<MsgBtnCtrl>().onBtn);
        return (frame, title, body, icon, ok);
    }

    /// <summary>A NumbersCtrl over that many digit slots (child 0 the ones), with sprites named "0".."9".</summary>
    public static NumbersCtrl Digits(string name, Transform parent, int slots)
    {
        GameObject go = Ui(name, parent);
        for (int i = 0; i < slots; i++) Ui(name + "_" + i, go.transform, typeof(Image));
        NumbersCtrl numbers = go.AddComponent<NumbersCtrl>();
        numbers.groupObj = go;
        numbers.numbers = Enumerable.Range(0, 10).Select(n => new Sprite(n.ToString())).ToArray();
        return numbers;
    }
}

/// <summary>
/// The calling screen. At Start, once PlayerInit has built the store catalogue, it hands the list
/// the skins' names and prices sorted by price (it is built before the list, so it starts first)
/// and shows the top price in the tagged digits.
/// </summary>
public class BlocksScreen : GetDataToSetCtrl
{
    public RowList list;

    public override void Start()
    {
        List<Hashtable> rows = GlobalValues.marshmallowDatas
            .Select(d => new Hashtable { ["text_name"] = d["text_name"], ["data_store_coin"] = d["data_store_coin"] }).ToList();
        new MyDatasSort().sort(rows, "data_store_coin", true);
        list.rows = rows;
        setDisplayData(FindObjMethod_ENUM.FIND_TAG, "imageNumber_topPrice", rows[rows.Count - 1]["data_store_coin"]);
    }
}

/// <summary>A list whose rows its caller hands in: at Start they go to the pool and onto the units.</summary>
public class RowList : CreateListParent
{
    public List<Hashtable> rows;
    public override void Start()
    {
        server_datas_pool[server_datas_pool_key] = rows;
        setAllDatas();
    }
}

/// <summary>The message box's OK button handler, made by name from its script asset.</summary>
public class OkMsgScript : MsgSendBtnCtrlParent
{
    public override void onBtn() => Debug.Log("message box: OkBtn pressed");
}

/// <summary>A button script as a list puts it on its units: it logs its click and its long press.</summary>
public class HoldBtn : BtnCtrlParent
{
    public override void onBtn() => Debug.Log(name + ": click");
    public override void longPressFunc() => Debug.Log(name + ": long press");
}
