/*
 * Runs the begging income source. Without VIP, a click adds gold equal to the rank, at most once
 * per half second. With VIP active, clicks only show a hint, and ClickReset pays the rank every
 * half second instead. Rank and cost are saved with DataWriteAndRead, and upgrades are bought only
 * when BossManage calls UpgradeBeg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 乞讨值
public class BegManage : MonoBehaviour {
    private Transform m_Transform;
    public static BegManage instance;

    private Button m_Button;
    /// <summary>
    /// Set by ClickReset every 0.5 s and cleared by a paid click, so clicks in between do nothing.
    /// </summary>
    private bool click_Bool;
    private long rank;
    private long cost;
    #region InfoUI
    private Text rank_Text;
    private Text cost_Text;
    #endregion

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Content/MakeMoney/Beg").GetComponent<Transform>();

        m_Button = m_Transform.GetComponent<Button>();
        rank_Text = m_Transform.Find("Rank/Number").GetComponent<Text>();
        cost_Text = m_Transform.Find("Cost/Number").GetComponent<Text>();
        // 按钮事件
        m_Button.onClick.AddListener(ButtonClick);
    }

    private void Start() {
        StartCoroutine(ClickReset());
    }

    private void ButtonClick() {
        if (click_Bool) {
            // 按钮点击
            if (!VIPManage.instance.State) {
                GoldManage.instance.GoldAdd(rank);
                click_Bool = false;
            } else {
                ShowUIManage.instance.ShowHint(ShowUIManage.hint_Beg_VIP);
            }
        }
    }

    /// <summary>
    ///  离线效果计算
    /// </summary>
    /// <returns></returns>
    public long GameQuitTime(long time) {
        // 乞讨速度每秒2次
        return time * 2 * rank;
    }

    #region DataManage
    public void DataRead() {
        rank = DataWriteAndRead.DataRead(DataNameManage.name_Beg_Rank, 1);
        cost = DataWriteAndRead.DataRead(DataNameManage.name_Beg_Cost, DataNameManage.cost_Beg_Init);
        // UI
        rank_Text.text = rank.ToString("N0");
        DataNameManage.ShowUI(cost, cost_Text);
    }
    /// <summary>
    /// Returns false after upgrading and true when value is below cost; BossManage's loop stops on
    /// true. An upgrade raises cost by (rank + 1) × 80 before rank increments. For example, rank 1,
    /// cost 80 and value 100 give cost 240, rank 2 and false.
    /// </summary>
    public bool UpgradeBeg(long value) {
        if (value >= cost) {
            cost = DataNameManage.CostCalc(cost, rank, DataNameManage.cost_Beg_Init);
            rank++;
            DataSave();
            return false;
        } else {
            return true;
        }
    }
    private void DataSave() {
        // UI
        rank_Text.text = rank.ToString("N0");
        DataNameManage.ShowUI(cost, cost_Text);

        DataWriteAndRead.DataWrite(DataNameManage.name_Beg_Rank, rank);
        DataWriteAndRead.DataWrite(DataNameManage.name_Beg_Cost, cost);
    }
    public void DataReset() {
        rank = 1;
        cost = DataNameManage.cost_Beg_Init;
        DataSave();
    }
    #endregion

    /// <summary>
    /// Each pass waits 0.5 s, re-arms the click and pays the rank if VIP is active, then starts a
    /// new copy of itself and ends.
    /// </summary>
    private IEnumerator ClickReset() {
        yield return new WaitForSeconds(0.5f);
        click_Bool = true;
        if (VIPManage.instance.State) {
            GoldManage.instance.GoldAdd(rank);
        }
        StartCoroutine(ClickReset());
    }
}
