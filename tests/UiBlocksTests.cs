/*
 * Builds small scenes with Engine.Build and the Scenes helpers and checks UI blocks in them. These
 * include panel switching with fades, at-once switches and bad lists, the message box, and list
 * builders laying out inline, grid and paged units. Also covered are row data filling units, long
 * press buttons, row sorting, digit display, and tag or name lookups for display data. Each test
 * wires objects first, then clicks, raises pointer events or calls methods directly, counting
 * frames between. Logged and Debug.lines read what the blocks wrote to the log, and DataPanel
 * records the data a panel receives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The UI building blocks, each in a small scene wired as a scene would wire it.</summary>
public class UiBlocksTests : GameTest
{
    /// <summary>
    /// The list builders below read these RectTransform sizes to place units and size content.
    /// </summary>
    static GameObject Sized(GameObject go, float width, float height)
    {
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Clicks through the Button, so its listeners run as on a tap.
    /// </summary>
    static void Click(GameObject go) => go.GetComponent<Button>().Click();

    [Fact]
    public void PanelSwitchFadesTheListedPanelsOutAndTheNewOnesIn()
    {
        // d wants data and is not global, so it receives data but stays out of displayerPanelNow.
        GameObject a = null, b = null, c = null, d = null, btn = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            a = Panel("PanelA", canvas, true); b = Panel("PanelB", canvas, true);
            c = Panel("PanelC", canvas, false); d = Panel("PanelD", canvas, false, typeof(DataPanel));
            btn = PanelBtn("BtnNext", canvas, new ChangePanelCtrlValues
            { panel_dis = { a, b }, panel_act = { c, d }, want_data = { false, true }, not_global = { false, true } });
        });
        // a is listed as shown, so the switch can remove it from the list.
        GlobalValues.displayerPanelNow.Add(a);
        Click(btn);
        // At 30 frames a is fading out and d fading in, both at mid alpha; by 61 frames a and b
        // are hidden and c and d shown at full alpha.
        Engine.Frames(30);
        Assert.True(a.activeSelf && c.activeSelf);
        Assert.InRange(a.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        Assert.InRange(d.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        Engine.Frames(31);
        Assert.False(a.activeSelf || b.activeSelf);
        Assert.True(c.activeSelf && d.activeSelf);
        Assert.Equal(1f, c.GetComponent<CanvasGroup>().alpha);
        // displayerPanelNow ends as just c: a is removed and d is left out as not global. d
        // received the array with all in it.
        Assert.Equal(new[] { c }, GlobalValues.displayerPanelNow);
        Assert.Equal(new[] { "all" }, d.GetComponent<DataPanel>().got);
    }

    [Fact]
    public void PanelSwitchAtOnceHidesEveryShownPanelAndLogsBadLists()
    {
        GameObject a = null, b = null, c = null, next = null, empty = null, shortData = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            a = Panel("PanelA", canvas, true); b = Panel("PanelB", canvas, true); c = Panel("PanelC", canvas, false);
            // Temp switches at once, with no fade frames.
            var atOnce = ChangePanelCtrlValues.ChangeMethods.Temp;
            // A null in panel_dis hides every panel in displayerPanelNow, so a and b both hide
            // though neither is listed.
            next = PanelBtn("BtnNext", canvas, new ChangePanelCtrlValues { panel_dis = { null }, panel_act = { c }, want_data = { false }, change_method = atOnce });
            // An empty value set logs state 1: error. want_data of length 1 with no panel_act logs
            // the length mismatch, yet c in panel_dis is still hidden.
            empty = PanelBtn("BtnEmpty", canvas, new ChangePanelCtrlValues());
            shortData = PanelBtn("BtnShort", canvas, new ChangePanelCtrlValues { panel_dis = { c }, change_method = atOnce, want_data = { true } });
        });
        GlobalValues.displayerPanelNow.AddRange(new[] { a, b });
        Click(next);
        Assert.False(a.activeSelf || b.activeSelf);
        Assert.True(c.activeSelf);
        Assert.Equal(new[] { c }, GlobalValues.displayerPanelNow);
        Click(empty);
        Assert.True(Logged("state 1: error"));
        Click(shortData);
        Assert.True(Logged("want data length is not same with panel_act"));
        Assert.False(c.activeSelf);
    }

    [Fact]
    public void PanelSwitchTappedTwiceDuringItsFadeStillHidesBothPanelsNextTime()
    {
        GameObject a = null, b = null, close = null, open = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            a = Panel("PanelA", canvas, true); b = Panel("PanelB", canvas, true);
            close = PanelBtn("BtnClose", canvas, new ChangePanelCtrlValues { panel_dis = { a, b } });
            open = PanelBtn("BtnOpen", canvas, new ChangePanelCtrlValues
            { panel_act = { a, b }, want_data = { false, false }, change_method = ChangePanelCtrlValues.ChangeMethods.Temp });
        });
        // A second tap 30 frames into the fade must not leave the pair half hidden. After 70
        // frames both are off, the at-once open shows both, and the next close hides both within
        // 61 frames.
        Click(close);
        Engine.Frames(30);
        Click(close);
        Engine.Frames(40);
        Assert.False(a.activeSelf || b.activeSelf);
        Click(open);
        Assert.True(a.activeSelf && b.activeSelf);
        Click(close);
        Engine.Frames(61);
        Assert.False(a.activeSelf || b.activeSelf);
    }

    /// <summary>
    /// The frame takes its size from the sprite (256 by 64) and its position from the rect's x and
    /// y. Image 0 has no create_unit_obj and button 1 no onBtn_script, so both are logged.
    /// </summary>
    static MsgBoxCtrlValues MsgValues(GameObject frame, GameObject title, GameObject icon, GameObject ok) => new MsgBoxCtrlValues
    {
        frames = new[] { new MsgFrame { create_unit_obj = frame, use_default = false, bg = new Sprite("frame_bg", 256, 64), bg_color = Color.black, rect = new Rect(10, 20, 0, 0) } },
        texts = new[] { new MsgText { create_unit_obj = title, content = "MSG_TITLE_MESSAGE", font_size = 24, alignment = TextAnchor.MiddleCenter, best_fit = true, rect = new Rect(0, 50, 300, 40) } },
        images = new[] { new MsgImage(), new MsgImage { create_unit_obj = icon } },
        btns = new[] { new MsgBtn { create_unit_obj = ok, onBtn_script = new TextAsset("OkMsgScript") }, new MsgBtn { create_unit_obj = icon } },
    };

    [Fact]
    public void MessageBoxSetsItsPartsAndHandsTheButtonItsScript()
    {
        // The built scene runs no game start, so LangDic is constructed here before the Japanese
        // title is looked up.
        new LangDic();
        GlobalValues.lang = LangDic.LANG_JP;
        GameObject frame = null, title = null, icon = null, ok = null, info = null, ask = null;
        Engine.Build(() =>
        {
            // MsgBoxParts returns the frame, title, an unused part, the icon and the ok button.
            Transform canvas = Ui("Canvas", null).transform;
            (frame, title, _, icon, ok) = MsgBoxParts(canvas);
            ask = Btn("BtnAsk", canvas);
            ask.AddComponent<BtnMsgCreateMsgCtrl>();
            info = Btn("BtnInfo", canvas);
            MsgBoxCtrlMono mono = info.AddComponent<MsgBoxCtrlMono>();
            mono.msg_values = MsgValues(frame, title, icon, ok);
            // Clicking info runs onBtn, which applies msg_values to the parts.
            info.GetComponent<Button>().onClick.AddPersistentListener(mono.onBtn);
        });
        Click(info);
        Assert.Equal("frame_bg", frame.GetComponent<Image>().sprite.name);
        Assert.Equal(new Vector2(256, 64), frame.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector3(10, 20, 0), frame.transform.localPosition);
        Assert.Equal(Color.black, frame.GetComponent<Image>().color);
        Text text = title.GetComponent<Text>();
        Assert.Equal("メッセージ", text.text);
        // The title shows MSG_TITLE_MESSAGE in Japanese, with font, size, alignment, best fit and
        // box size taken from its MsgText.
        Assert.Equal(("Arial", 24, TextAnchor.MiddleCenter, true), (text.font.name, text.fontSize, text.alignment, text.resizeTextForBestFit));
        Assert.Equal(new Vector2(300, 40), title.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector2(40, 30), icon.GetComponent<RectTransform>().sizeDelta);
        Assert.True(Logged("0 of image' create_unit_obj is null") && Logged("1 of btn's onBtn_script is null"));
        // The ok button runs OkMsgScript exactly once, logging one line.
        Click(ok);
        Assert.Single(Debug.lines, l => l.Contains("OkBtn pressed"));
        // Clearing the title shows whether the ask path sets it again: addListener receives an
        // array with the values fourth, and clicking ask applies them.
        text.text = "";
        ask.SendMessage("addListener", new UnityScript.Lang.Array(0, 0, 0, info.GetComponent<MsgBoxCtrlMono>().msg_values));
        Click(ask);
        Assert.Equal("メッセージ", text.text);
    }

    /// <summary>A list unit prefab: a button with the children that the rows' keys name.</summary>
    static GameObject UnitPrefab()
    {
        GameObject unit = Engine.Prefab("Unit");
        unit.AddComponent<RectTransform>();
        Sized(unit, 100, 100);
        unit.AddComponent<Image>(); unit.AddComponent<Button>(); unit.AddComponent<CanvasGroup>();
        Label("text_name", unit.transform);
        Ui("imageShow_star", unit.transform, typeof(Image));
        Ui("image_icon", unit.transform, typeof(Image), typeof(CanvasGroup));
        Ui("badge", unit.transform, typeof(Image));
        Label("text_level", Ui("group_info", unit.transform).transform);
        return unit;
    }

    static OnlyCreateListParent OnlyList(string name, Transform canvas, int count, GameObject scroll)
    {
        // Content goes under the scroll when one is given, otherwise under the canvas, at 640 by
        // 300. Units are 100 square, the first at (0, -60), and both scroll directions are allowed
        // so the list picks which to turn on.
        GameObject content = Sized(Ui(name + "Content", scroll ? scroll.transform : canvas), 640, 300);
        OnlyCreateListParent list = Make(name).AddComponent<OnlyCreateListParent>();
        GameObject unit = Engine.Prefab(name + "Unit");
        unit.AddComponent<RectTransform>();
        (list.list_group_obj, list.create_unit, list.list_data_count, list.init_pos) = (content, Sized(unit, 100, 100), count, new Vector2(0, -60));
        (list.scroll_rect_obj, list.scroll_rect_horizontal, list.scroll_rect_vertical) = (scroll, true, true);
        return list;
    }

    [Fact]
    public void OnlyCreateListLaysOutInlineAndGridListsAndHidesExtras()
    {
        OnlyCreateListParent line = null, grid = null, flow = null, cols = null;
        GameObject scroll = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            scroll = Sized(Ui("Scroll", canvas, typeof(ScrollRect)), 640, 400);
            // line has 5 inline units in the 640 by 400 scroll, and grid has 7 units, 3 per row, 2
            // rows a page and gaps of 10. flow is a grid with default counts in its own scroll,
            // and cols has 3 units in a grid with 2 rows a page.
            line = OnlyList("Line", canvas, 5, scroll);
            grid = OnlyList("Grid", canvas, 7, null);
            (grid.list_type, grid.one_row_nums, grid.one_page_rows, grid.grid_distance_x, grid.grid_distance_y) = (OnlyCreateListParent.ListType.Grid, 3, 2, 10, 10);
            flow = OnlyList("Flow", canvas, 7, Sized(Ui("FlowScroll", canvas, typeof(ScrollRect)), 640, 400));
            flow.list_type = OnlyCreateListParent.ListType.Grid;
            cols = OnlyList("Cols", canvas, 3, null);
            (cols.list_type, cols.one_page_rows) = (OnlyCreateListParent.ListType.Grid, 2);
        });
        Transform content = line.list_group_obj.transform;
        Assert.Equal(5, content.childCount);
        // Inline units step 120 down from -60, so unit 4 sits at -60 - 4 × 120 = -540. The content
        // height is 60 + 480 + 100 = 640, above the 400 scroll, so only vertical scrolling is on.
        Assert.Equal(new Vector3(0, -60 - 4 * 120, 0), content.GetChild(4).localPosition);
        Assert.Equal(new Vector2(100, 640), content.GetComponent<RectTransform>().sizeDelta);
        ScrollRect rect = scroll.GetComponent<ScrollRect>();
        Assert.True(rect.vertical);
        Assert.False(rect.horizontal);
        // A page holds 3 × 2 = 6 units, so 7 split into a shown page of 6 and a hidden page of 1.
        // Unit 4 is row 1, column 1: x = 1 × (100 + 10) = 110 and y = -60 - 110 = -170.
        Transform pages = grid.list_group_obj.transform;
        Assert.Equal(2, pages.childCount);
        Assert.Equal((6, true, 1, false), (pages.GetChild(0).childCount, pages.GetChild(0).gameObject.activeSelf, pages.GetChild(1).childCount, pages.GetChild(1).gameObject.activeSelf));
        Assert.Equal(new Vector3(110, -60 - 110, 0), pages.GetChild(0).GetChild(4).localPosition);
        Assert.Equal(new Vector3(0, -60, 0), pages.GetChild(1).GetChild(0).localPosition);
        // flow's numbers match six 100-wide units to a 640-wide row: unit 6 opens row 1 at (0,
        // -160), and the height is 60 + 2 × 100 = 260.
        Assert.Equal(60 + 2 * 100, flow.list_group_obj.GetComponent<RectTransform>().sizeDelta.y);
        Assert.Equal(new Vector3(0, -160, 0), flow.list_group_obj.transform.GetChild(6).localPosition);
        // Lowering the count to 2 hides units 2 to 4 instead of removing them. The height 60 + 120
        // + 100 = 280 fits the 400 scroll, so vertical turns off.
        line.list_data_count = 2;
        line.createUnitList(line.list_direct, line.delta_dis, 120, line.init_pos, 640, 300, line.create_unit, line.list_group_obj);
        Assert.Equal(new[] { true, true, false, false, false }, content.Cast<Transform>().Select(t => t.gameObject.activeSelf));
        Assert.Equal(new Vector2(100, 280), content.GetComponent<RectTransform>().sizeDelta);
        Assert.False(rect.vertical);
        // With one more unit each, grid's second page gets 2 units, unit 1 at (110, -60), and
        // cols' four units fill two rows of two, unit 3 at (100, -160).
        foreach (OnlyCreateListParent list in new[] { grid, cols })
        {
            list.list_data_count++;
            list.createUnitList(list.list_direct, list.delta_dis, 120, list.init_pos, 640, 300, list.create_unit, list.list_group_obj);
        }
        // Four inline units reuse hidden ones: 60 + 360 + 100 = 520 passes 400, so vertical is
        // back on.
        line.list_data_count = 4;
        line.createUnitList(line.list_direct, line.delta_dis, 120, line.init_pos, 640, 300, line.create_unit, line.list_group_obj);
        Assert.Equal(new[] { true, true, true, true, false }, content.Cast<Transform>().Select(t => t.gameObject.activeSelf));
        Assert.True(rect.vertical);
        Assert.Equal((2, 2), (pages.childCount, pages.GetChild(1).childCount));
        Assert.Equal(new Vector3(110, -60, 0), pages.GetChild(1).GetChild(1).localPosition);
        Assert.Equal(new Vector3(100, -160, 0), cols.list_group_obj.transform.GetChild(3).localPosition);
    }

    /// <summary>
    /// Key prefixes choose what each value sets: text_ a Text, imageShow_ whether that child is
    /// active, image_ a sprite, and visible_ whether badge shows. alpha_ and unitInteractable_ act
    /// on the unit itself, and a nested table fills the named child group.
    /// </summary>
    static Hashtable Row(string name, bool star, Sprite icon, string level) => new Hashtable
    {
        ["text_name"] = name, ["imageShow_star"] = star, ["image_icon"] = icon, ["visible_badge"] = !star,
        ["alpha_unit"] = 0.5, ["unitInteractable_unit"] = star, ["group_info"] = new Hashtable { ["text_level"] = level },
    };

    [Fact]
    public void CreateListFillsUnitsFromItsRowsAndWiresTheirButtons()
    {
        GameObject list = null, detail = null;
        RowList rows = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            list = Panel("ListPanel", canvas, true);
            detail = Panel("DetailPanel", canvas, false);
            rows = Make("ItemList").AddComponent<RowList>();
            rows.create_unit = UnitPrefab();
            rows.list_group_obj = Sized(Ui("Content", list.transform), 640, 880);
            // Each unit gets a ChangePanelMonoCtrl driven by change_panel_values, but the prefab
            // itself doesn't.
            rows.on_btn_script = new[] { new TextAsset("ChangePanelMonoCtrl") };
            rows.change_panel_values = new ChangePanelCtrlValues
            { panel_dis = { list }, panel_act = { detail }, want_data = { false } };
            rows.rows = new List<Hashtable> { Row("Bob", true, new Sprite("bob"), "3"), Row("Ann", false, null, "7"), Row("Cat", true, null, "1") };
        });
        // The rows are filled on the first frame.
        Engine.Frame();
        Transform content = rows.list_group_obj.transform;
        Assert.Equal(3, content.childCount);
        Transform bob = content.GetChild(0), ann = content.GetChild(1);
        // A row with a sprite shows it at alpha 1. Ann's null sprite gives its icon alpha 0, and
        // Ann's row also hides the star, shows badge, sets the unit alpha to 0.5 and turns its
        // button off.
        Assert.Equal(("Bob", "bob", 1f, "3"), (bob.Find("text_name").GetComponent<Text>().text, bob.Find("image_icon").GetComponent<Image>().sprite.name,
            bob.Find("image_icon").GetComponent<CanvasGroup>().alpha, bob.Find("group_info/text_level").GetComponent<Text>().text));
        Assert.Equal((false, true, 0f, 0.5f, false), (ann.Find("imageShow_star").gameObject.activeSelf, ann.Find("badge").gameObject.activeSelf,
            ann.Find("image_icon").GetComponent<CanvasGroup>().alpha, ann.GetComponent<CanvasGroup>().alpha, ann.GetComponent<Button>().interactable));
        // Units step 120 down from -150.
        Assert.Equal(new Vector3(0, -150 - 120, 0), ann.localPosition);
        Assert.Null(rows.create_unit.GetComponent<ChangePanelMonoCtrl>());
        // Clicking Bob's unit shows detail at once and hides the list within 61 frames.
        Click(bob.gameObject);
        Assert.True(detail.activeSelf);
        Engine.Frames(61);
        Assert.False(list.activeSelf);
        // After a row is removed, setAllDatas hides the third unit but keeps it as child 2.
        rows.rows.RemoveAt(2);
        rows.setAllDatas();
        Assert.False(content.GetChild(2).gameObject.activeSelf);
    }

    /// <summary>A RowList grid of that many named rows, its content 640 by 300, its units 100 square.</summary>
    static RowList GridRows(string name, Transform parent, int perRow, int pageRows, int count)
    {
        GameObject unit = Engine.Prefab(name + "Unit");
        unit.AddComponent<RectTransform>();
        Label("text_name", unit.transform);
        RowList list = Make(name).AddComponent<RowList>();
        (list.create_unit, list.list_group_obj, list.unit_type) = (Sized(unit, 100, 100), Sized(Ui(name + "Content", parent), 640, 300), CreateListParent.UnitType.Image);
        (list.list_type, list.one_row_nums, list.one_page_rows) = (CreateListParent.ListType.Grid, perRow, pageRows);
        // Each row sets only text_name.
        list.rows = Enumerable.Range(0, count).Select(i => new Hashtable { ["text_name"] = "r" + i }).ToList();
        return list;
    }

    [Fact]
    public void CreateListGridPlacesUnitsInTheirPageAndRowAndScrollsOnceItGrows()
    {
        RowList paged = null, cols = null, flow = null;
        GameObject scroll = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            scroll = Sized(Ui("Scroll", canvas, typeof(ScrollRect)), 640, 400);
            // paged has 2 per row, 2 rows a page and 5 rows, and cols has per-row 0, 2 rows a page
            // and 3 rows. flow has both counts 0 and 7 rows, inside the 640 by 400 scroll.
            paged = GridRows("Paged", canvas, 2, 2, 5);
            cols = GridRows("Cols", canvas, 0, 2, 3);
            flow = GridRows("Flow", scroll.transform, 0, 0, 7);
            (flow.scroll_rect_obj, flow.scroll_rect_vertical) = (scroll, true);
        });
        Engine.Frame();
        Transform pages = paged.list_group_obj.transform;
        // Four units fill page 0, so row 5 is page 1's unit 0 at (0, -150). The zero counts raise
        // no exception, and seven flow units leave vertical scrolling off.
        Assert.Equal(new Vector3(0, -150, 0), pages.GetChild(1).GetChild(0).localPosition);
        Assert.False(Logged("Exception"));
        Assert.False(scroll.GetComponent<ScrollRect>().vertical);
        // After one more row each (six for flow), page 1 has 2 units, unit 1 at (100, -150) with
        // no gap, and cols fills two a row, unit 3 at (100, -250). The 13 flow units outgrow the
        // scroll, so vertical turns on.
        foreach (RowList list in new[] { paged, cols, flow })
        {
            list.rows.AddRange(Enumerable.Range(0, list == flow ? 6 : 1).Select(i => new Hashtable { ["text_name"] = "more" }));
            list.setAllDatas();
        }
        Assert.Equal((2, 2), (pages.childCount, pages.GetChild(1).childCount));
        Assert.Equal(new Vector3(100, -150, 0), pages.GetChild(1).GetChild(1).localPosition);
        Assert.Equal(new Vector3(100, -250, 0), cols.list_group_obj.transform.GetChild(3).localPosition);
        Assert.True(scroll.GetComponent<ScrollRect>().vertical);
    }

    /// <summary>How often HoldBtn logged its long press and its click.</summary>
    static (int, int) Holds() => (Debug.lines.Count(l => l.EndsWith(": long press")), Debug.lines.Count(l => l.EndsWith(": click")));

    [Fact]
    public void LongPressFiresItsFunctionAndSwallowsTheClickWhileAShortPressClicks()
    {
        GameObject go = null;
        Engine.Build(() => go = Btn("BtnHold", Ui("Canvas", null).transform));
        go.AddComponent<HoldBtn>();
        // The messages turn long press on and add the listener before any pointer event is raised.
        go.SendMessage("setAddLongPressFunc", true);
        go.SendMessage("sendSetLongPress");
        go.SendMessage("addListener", new UnityScript.Lang.Array());
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        // Held for 59 frames nothing fires; by 61 the long press has fired once, and the click
        // after release is swallowed: (1, 0).
        trigger.Raise(EventTriggerType.PointerDown);
        Engine.Frames(59);
        Assert.Equal((0, 0), Holds());
        Engine.Frames(2);
        trigger.Raise(EventTriggerType.PointerUp);
        Click(go);
        Assert.Equal((1, 0), Holds());
        // A 10-frame press ends in a normal click.
        trigger.Raise(EventTriggerType.PointerDown);
        Engine.Frames(10);
        trigger.Raise(EventTriggerType.PointerUp);
        Click(go);
        Engine.Frames(60);
        Assert.Equal((1, 1), Holds());
        // A quick tap clicks again. A press begun 30 frames later is timed from its own start, so
        // it hasn't fired at 40 frames but has by 61.
        trigger.Raise(EventTriggerType.PointerDown);
        trigger.Raise(EventTriggerType.PointerUp);
        Click(go);
        Engine.Frames(30);
        trigger.Raise(EventTriggerType.PointerDown);
        Engine.Frames(40);
        Assert.Equal((1, 2), Holds());
        Engine.Frames(21);
        Assert.Equal((2, 2), Holds());
    }

    [Fact]
    public void LongPressCtrlComponentFiresOnHoldAndClicksOnTap()
    {
        GameObject go = null;
        Engine.Build(() => go = Btn("BtnHold", Ui("Canvas", null).transform));
        int holds = 0, clicks = 0;
        LongPressCtrl ctrl = go.AddComponent<LongPressCtrl>();
        // init takes the values and two callbacks, hold first, then click; setLongPress(true)
        // turns holding on.
        ctrl.init(ctrl, new LongPressValues { btn_obj = go }, () => holds++, () => clicks++);
        ctrl.setLongPress(true);
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        // A 61-frame hold fires the hold callback once, logs press for 1 seconds, and swallows the
        // following click.
        trigger.Raise(EventTriggerType.PointerDown);
        Engine.Frames(61);
        trigger.Raise(EventTriggerType.PointerUp);
        Click(go);
        Assert.Equal((1, 0), (holds, clicks));
        Assert.True(Logged("press for 1 seconds"));
        // A tap counts a click; a later press is again timed from its own start.
        trigger.Raise(EventTriggerType.PointerDown);
        trigger.Raise(EventTriggerType.PointerUp);
        Click(go);
        Assert.Equal((1, 1), (holds, clicks));
        Engine.Frames(30);
        trigger.Raise(EventTriggerType.PointerDown);
        Engine.Frames(40);
        Assert.Equal(1, holds);
        Engine.Frames(21);
        Assert.Equal(2, holds);
    }

    [Fact]
    public void SortOrdersRowsByTheirKeyAndAttrSortPutsTheChosenAttributeFirst()
    {
        // Levels 3, 10 and 1 sort ascending as numbers, not strings, and each row gets
        // text_sub_displayText holding its level as a string.
        List<Hashtable> rows = new[] { 3, 10, 1 }.Select(n => new Hashtable { ["data_level"] = n }).ToList();
        new MyDatasSort().sort(rows, "data_level", true);
        Assert.Equal(new[] { "1", "3", "10" }, rows.Select(r => (string)r["text_sub_displayText"]));
        // false sorts descending, giving 10, 3, 1.
        new MyDatasSort().sort(rows, "data_level", false);
        Assert.Equal(new object[] { 10, 3, 1 }, rows.Select(r => r["data_level"]));
        List<Hashtable> monsters = new[] { "2", "1", "3", "2", "1" }.Select(n => new Hashtable { ["data_monsterAttribute"] = n }).ToList();
        // attrSort with 2 puts the rows of attribute 2 first, then the rest from high to low, and
        // adds no display text.
        new MyDatasSort().attrSort(monsters, "data_monsterAttribute", 2);
        Assert.Equal(new object[] { "2", "2", "3", "1", "1" }, monsters.Select(r => r["data_monsterAttribute"]));
        Assert.DoesNotContain(monsters, r => r.ContainsKey("text_sub_displayText"));
        // CustomSort with false orders descending, so 10 compares before 3.
        Assert.True(new CustomSort("data_level", false).Compare(rows[0], rows[1]) < 0);
    }

    /// <summary>
    /// A digit image with alpha 0 reads as -, any other as its sprite name; children run from the
    /// rightmost digit.
    /// </summary>
    static string[] Shown(NumbersCtrl numbers) => numbers.groupObj.transform.Cast<Transform>()
        .Select(t => t.GetComponent<Image>()).Select(i => i.color.a == 0 ? "-" : i.sprite.name).ToArray();

    [Fact]
    public void NumbersShowDigitsRightToLeftHidingOrZeroFillingTheRest()
    {
        NumbersCtrl score = null, coins = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            // On four digits, 305 reads 5, 0, 3 from the right with the fourth hidden, and 42
            // hides the top two.
            score = Digits("Score", canvas, 4);
            score.inputNumber = 305;
            // noNumberDisplayType 2 zero-fills unused digits instead, so 7 on three digits reads
            // 7, 0, 0, and the colour argument tints every digit.
            coins = Digits("Coins", canvas, 3);
            (coins.noNumberDisplayType, coins.isInit) = (2, false);
        });
        Assert.Equal(new[] { "5", "0", "3", "-" }, Shown(score));
        score.setNumber(42);
        Assert.Equal(new[] { "2", "4", "-", "-" }, Shown(score));
        coins.setNumber(7, Color.black);
        Assert.Equal(new[] { "7", "0", "0" }, Shown(coins));
        Assert.All(coins.groupObj.transform.Cast<Transform>(), t => Assert.Equal(Color.black, t.GetComponent<Image>().color));
    }

    [Fact]
    public void TaggedDataReachesTheTaggedOrNamedObject()
    {
        GetDataToSetCtrl data = null;
        GameObject name = null, icon = null, title = null;
        NumbersCtrl level = null;
        Engine.Build(() =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            data = Make("StatusPanel").AddComponent<GetDataToSetCtrl>();
            name = Label("PlayerName", canvas);
            name.tag = "text_statusPanel_playerName";
            icon = Ui("EventIcon", canvas, typeof(Image));
            icon.tag = "image_mainMenuPanel_btnEvent1";
            level = Digits("PlayerLv", canvas, 2);
            level.gameObject.tag = "imageNumber_statusPanel_playerLv";
            title = Label("text_title", canvas);
        });
        // Tags route a string to a Text, a resource path to an Image sprite named by its last
        // part, and a number to NumbersCtrl digits, with 12 reading 2, 1.
        data.setDisplayData(FindObjMethod_ENUM.FIND_TAG, "text_statusPanel_playerName", "Bob");
        data.setDisplayData(FindObjMethod_ENUM.FIND_TAG, "image_mainMenuPanel_btnEvent1", "Textures/event_01");
        data.setDisplayData(FindObjMethod_ENUM.FIND_TAG, "imageNumber_statusPanel_playerLv", 12);
        data.setDisplayData(FindObjMethod_ENUM.FIND_NAME, "text_title", "Status");
        Assert.Equal(("Bob", "event_01", "Status"), (name.GetComponent<Text>().text, icon.GetComponent<Image>().sprite.name, title.GetComponent<Text>().text));
        Assert.Equal(new[] { "2", "1" }, Shown(level));
        Assert.False(Logged("can't find"));
        // A missing tag and a missing name both log can't find with the key and the word Tag.
        data.setDisplayData(FindObjMethod_ENUM.FIND_TAG, "text_statusPanel_playerApNow", "5");
        data.setDisplayData(FindObjMethod_ENUM.FIND_NAME, "text_missing", "5");
        Assert.True(Logged("can't find 'text_statusPanel_playerApNow' Tag") && Logged("can't find 'text_missing' Tag"));
    }
}

/// <summary>
/// Lets the panel switch test see the data handed over: updateNewDatas keeps the array in got, and
/// setAllDatas does nothing.
/// </summary>
public class DataPanel : GetDataToSetCtrl, IDisplayDatas
{
    public string[] got;
    public void updateNewDatas(string[] update_arr) => got = update_arr;
    public void setAllDatas() { }
}
