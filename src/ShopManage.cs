/*
 * Manages the shop income source. Rank starts at 0, and each upgrade is bought with gold. Once
 * rank is positive, a self-restarting coroutine pays rank × 300 gold every three seconds, and the
 * offline payout uses the same rate per whole three-second tick. Rank and cost are saved after
 * every change. ContentManage reloads them, starts the coroutine and resets both on a boss kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManage : MonoBehaviour {
    private Transform m_Transform;
    public static ShopManage instance;
    #region ID
    private long rank;
    private long cost;
    #endregion
    #region InfoUI
    private Text rank_Text;
    private Text cost_Text;
    #endregion
    #region Action
    private Button upgrade_Button;
    #endregion


    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Content/MakeMoney/Shop").GetComponent<Transform>();

        rank_Text = m_Transform.Find("Rank/Number").GetComponent<Text>();
        cost_Text = m_Transform.Find("Cost/Number").GetComponent<Text>();
        upgrade_Button = m_Transform.Find("Upgrade").GetComponent<Button>();

        upgrade_Button.onClick.AddListener(UpgradeClick);
    }
    private void UpgradeClick() {
        // The current cost is charged first. Only on success is the next cost computed from the
        // rank before it increments. At rank 0 the player pays 10,000 and the cost stays 10,000;
        // at rank 1 they pay 10,000 and it becomes 20,000.
        if (GoldManage.instance.GoldMinus(cost)) {
            cost = DataNameManage.CostCalc(rank, DataNameManage.cost_Shop_Init);
            rank++;
            DataSave();
        }
    }



    #region 离线效果计算
    public long GameQuitTime(long time) {
        long goldValue = 0;
        // 执行计算
        if (rank > 0) {
            // Integer division counts whole 3-second ticks before multiplying. For example, 10 s
            // at rank 2 gives 3 × 2 × 300 = 1,800, and the leftover second earns nothing.
            goldValue = time / 3 * rank * DataNameManage.get_Shop_Gold;
            if (goldValue > DataNameManage.long_Max || goldValue < 0) {
                goldValue = DataNameManage.long_Max;
            }
        }
        return goldValue;
    }

    #endregion


    /// <summary>
    ///  开始游戏
    /// </summary>
    public void StartEffect() {
        StartCoroutine(GetGold());
    }
    /// <summary>
    /// 每3秒一次的收益
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetGold() {
        // Each pass waits three seconds, pays if ranked, then starts a new copy of itself to keep
        // the loop going.
        yield return new WaitForSeconds(3);
        if (rank > 0) {
            GoldManage.instance.GoldAdd(rank * DataNameManage.get_Shop_Gold);
        }
        StartCoroutine(GetGold());
    }



    #region DataManage
    public void DataReset() {
        // Rank 0 means no income until the first purchase.
        rank = 0;
        cost = DataNameManage.cost_Shop_Init;
        DataSave();
    }
    public void DataRead() {
        rank = DataWriteAndRead.DataRead(DataNameManage.name_Shop_Rank, 0);
        cost = DataWriteAndRead.DataRead(DataNameManage.name_Shop_Cost, DataNameManage.cost_Shop_Init);
        // UI
        rank_Text.text = rank.ToString("N0");
        DataNameManage.ShowUI(cost, cost_Text);
    }
    private void DataSave() {
        // UI
        rank_Text.text = rank.ToString("N0");
        DataNameManage.ShowUI(cost, cost_Text);

        DataWriteAndRead.DataWrite(DataNameManage.name_Shop_Rank, rank);
        DataWriteAndRead.DataWrite(DataNameManage.name_Shop_Cost, cost);
    }
    #endregion
}
