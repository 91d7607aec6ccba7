/*
 * Shows and hides UI panels as a ChangePanelCtrlValues object describes. changePanel has
 * checkState turn the counts and nulls of panel_dis and panel_act into a numbered state, then
 * hides panels, shows panels, or does both. Panels mid-fade collect in animeDisPanel or
 * animeActPanel, and the LeanTween callbacks fade every collected panel's CanvasGroup together.
 * GlobalValues.displayerPanelNow is the shared list of panels treated as on screen: hiding removes
 * panels from it and showing adds them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*
asset要做的事
1. 設置有哪些panel是要disable，哪些是要active (設置 panel_dis, panel_act)
2. 是否要給某些panel資料 (設置want_data，設置 want_data_kind)
3. 更換panel的方式 (設置change_method: Default or Temp)

 */
[System.Serializable]
public class ChangePanelCtrl
{
    public ChangePanelCtrlValues values;
    //state
    private int state;
    //animation ctrl
    private List<GameObject> animeActPanel;
    private List<GameObject> animeDisPanel;
    public int animeType;

    public ChangePanelCtrl(ChangePanelCtrlValues set_values)
    {
        animeActPanel = new List<GameObject>();
        animeDisPanel = new List<GameObject>();
        animeType = (int)LeanTweenType.easeInOutQuad;
        this.values = set_values;

    }
    public virtual void changePanel()
    {
        // State 10, a null inside a list of two or more, matches no branch below.
        this.checkState();
        //state其實數值就是行數，所以直接丟做判斷就好
        if (state == 1 || state == 2 || state == 3 || state == 4)
        {
            Debug.LogError("state " + this.state + ": error");
        }
        else if (state == 5)
        {
            this.disPanel("new");
            this.actPanel();
        }
        else if (state == 6)
        {
            // A lone null panel_dis entry, with panels to show, leads here, and everything in
            // displayerPanelNow is hidden. Hiding must come first because it empties
            // displayerPanelNow; if the order were reversed, the panels just shown would be faded
            // out too.
            this.disPanel("before");
            this.actPanel();
        }
        else if (state == 7 || state == 8)
        {
            this.disPanel("new");
        }
        else if (state == 9)
        {
            this.actPanel();
        }

    }
    //
    //
    private void disPanel(string method)
    {
        // 'new' hides only panel_dis and drops each one from the global list; 'before' drains the
        // global list from index 0 until it is empty.
        if (method == "new")
        {
            for (int i = 0; i < values.panel_dis.Count; i++)
            {
                if (GlobalValues.displayerPanelNow.Contains(values.panel_dis[i]))
                    GlobalValues.displayerPanelNow.Remove(values.panel_dis[i]);
                this.dis_animation(values.panel_dis[i]);
            }
        }
        else if (method == "before")
        {
            while (GlobalValues.displayerPanelNow.Count > 0)
            {
                this.dis_animation(GlobalValues.displayerPanelNow[0]);
                GlobalValues.displayerPanelNow.RemoveAt(0);
            }
        }
    }
    //
    private void dis_animation(GameObject panel)
    {

        // Default fades alpha from 1 to 0 over one second and deactivates the panel on completion;
        // any other method deactivates it at once.
        if (values.change_method == ChangePanelCtrlValues.ChangeMethods.Default)
        {
            LeanTween.value(panel, DisUpdateValueExampleCallback, 1.0f, 0f, 1f).setEase((LeanTweenType)this.animeType).setOnComplete(DisOnCompleteFunc);
        }
        else
        {
            panel.SetActive(false);
        }
        this.animeDisPanel.Add(panel);
    }
    //
    public virtual void DisUpdateValueExampleCallback(float val)
    {
        // All collected panels get the same alpha, so each needs a CanvasGroup; each panel's tween
        // drives all of them.
        for (int i = 0; i < animeDisPanel.Count; i++)
        {
            animeDisPanel[i].GetComponent<CanvasGroup>().alpha = val;
        }
    }
    //
    public virtual void DisOnCompleteFunc()
    {
        // The first tween to finish cancels the tweens on every collected panel, deactivates them
        // and empties the list; walking backward keeps RemoveAt from skipping entries.
        for (int i = animeDisPanel.Count - 1; i >= 0; i--)
        {
            LeanTween.cancel(animeDisPanel[i]);
            animeDisPanel[i].SetActive(false);
            animeDisPanel.RemoveAt(i);
        }
    }
    //
    private void actPanel()
    {
        // A panel already in displayerPanelNow is not added again. A non-empty not_global is
        // indexed like panel_act, and a true entry keeps that panel out of the global list.
        for (int i = 0; i < values.panel_act.Count; i++)
        {
            //animation
            this.act_animation(values.panel_act[i]);
            //deal with global
            if (GlobalValues.displayerPanelNow.Contains(values.panel_act[i]))
            {
            }
            else
            {
                int g_length = values.not_global.Count;
                if (g_length > 0)
                {
                    if (!values.not_global[i])
                        GlobalValues.displayerPanelNow.Add(values.panel_act[i]);
                }
                else
                    GlobalValues.displayerPanelNow.Add(values.panel_act[i]);

            }

            
            // A panel past the end of want_data gets no data; checkState logs a length mismatch.
            if (i < values.want_data.Count && values.want_data[i]) //是否需要塞資料給panel
            {
                // Receivers of updateNewDatas get a one-element array holding want_data_kind;
                // DontRequireReceiver lets panels that lack that method pass.
                string[] arr ={this.values.want_data_kind};
                values.panel_act[i].SendMessage("updateNewDatas", arr, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    //
    private void act_animation(GameObject panel)
    {

        if (values.change_method == ChangePanelCtrlValues.ChangeMethods.Default)
        {
            LeanTween.value(panel, ActUpdateValueExampleCallback, 0f, 1.0f, 1f).setEase((LeanTweenType)this.animeType).setOnComplete(ActOnCompleteFunc);
            
        }
        this.animeActPanel.Add(panel);
        // The panel is activated after its tween starts; outside Default mode this is the whole
        // effect, and alpha is left untouched.
        panel.SetActive(true);
    }
    //
    public virtual void ActUpdateValueExampleCallback(float val)
    {
        for (int i = 0; i < animeActPanel.Count; i++)
        {
            animeActPanel[i].GetComponent<CanvasGroup>().alpha = val;
        }
    }
    //
    public virtual void ActOnCompleteFunc()
    {
        // Unlike the hide path, panels stay active here; only their tweens are cancelled and the
        // list is cleared.
        for (int i = animeActPanel.Count - 1; i >= 0; i--)
        {
            LeanTween.cancel(animeActPanel[i]);
            animeActPanel.RemoveAt(i);
        }
    }
    //
    //檢查panel還有state
    private void checkState()
    {
        // Examples: panel_dis [null] with panel_act [A, B] gives counts 1 and 2, no null in act
        // and dis[0] null, so state 6; [X, Y] with [Z] gives state 5; [X, null] with anything
        // gives state 10.
        bool error_code = true;
        bool dis_have_null, act_have_null;
        dis_have_null = act_have_null = false;
        List<GameObject> dis = values.panel_dis;
        List<GameObject> act = values.panel_act;
        int dis_count = dis.Count;
        int act_count = act.Count;
        // checkNull only inspects lists of two or more, so a lone null is not an error and instead
        // selects state 2, 3, 4, 6 or 8.
        dis_have_null = this.checkNull(dis, "panel_dis");
        act_have_null = this.checkNull(act, "panel_act");
        //決定state
        if (dis_count == 0 && act_count == 0)
        {
            this.state = 1;
        }
        else if (dis_count == 1 && act_count == 1)
        {
            if (dis[0] == null && act[0] == null)
                this.state = 2;
            else if (dis[0] != null && act[0] != null)
                this.state = 5;
            else if (dis[0] == null && act[0] != null)
                this.state = 6;
            else if (dis[0] != null && act[0] == null)
                this.state = 8;
        }
        else if (dis_count == 0 && act_count == 1)
        {
            if (act[0] == null)
                this.state = 3;
            else
                this.state = 9;
        }
        else if (dis_count == 1 && act_count == 0)
        {
            if (dis[0] == null)
                this.state = 4;
            else
                this.state = 7;
        }
        else if (dis_count == 1 && !act_have_null)
        {
            if (dis[0] == null)
                this.state = 6;
            else
                this.state = 5;
        }
        else if (!dis_have_null && !act_have_null)
        {
            this.state = 5;
        }
        else if (dis_have_null == error_code || act_have_null == error_code)
        {
            this.state = 10;
        }

        // A mismatch is only logged; the switch still runs.
        if (values.want_data.Count != act_count)
        {
            Debug.LogError("want data length is not same with panel_act,from ");
        }
    }
    //
    private bool checkNull(List<GameObject> check_arr, string kind)
    {
        bool haveNull = false;
        int i = 0;
        int arrCount = check_arr.Count;
        // Only the first null is logged. The state in the message is the one left by the previous
        // call, because checkState assigns state afterwards.
        if (arrCount >= 2)
        {
            for (i = 0; i < arrCount; i++)
                if (check_arr[i] == null)
                {
                    haveNull = true;
                    Debug.LogError("state " + this.state + ": " + kind + " " + i + " can't be null");
                    break;
                }
        }
        return haveNull;
    }
}
