/*
 * Owns the gold balance. Income goes through GoldAdd, which applies the equipment bonus and caps
 * at long_Max. Purchases go through GoldMinus, which deducts only when the balance covers the
 * amount. Each change refreshes the label, shows a floating amount and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldManage : MonoBehaviour {
    public static GoldManage instance;

    private long gold_Num;
    public long Gold_Num { get { return gold_Num; } }
    #region Destroy Gold
    private Transform m_Transform;
    private Text gold_Text;

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Top/Gold/Number").GetComponent<Transform>();
        gold_Text = m_Transform.GetComponent<Text>();
    }


    /// <summary>
    /// The balance gains num plus its equipment bonus, and num is raised by the same bonus so the
    /// hint shows the total. With 2 items, adding 100 raises the balance by 120 and shows 120.
    /// </summary>
    public void GoldAdd(long num) {
        gold_Num += num;

        // 装备增益
        gold_Num += EquipManage.instance.EquipEffect(num);
        num += EquipManage.instance.EquipEffect(num);

        // 上限检测
        if (num > DataNameManage.long_Max || num < 0) {
            num = DataNameManage.long_Max;
        }
        if (gold_Num > DataNameManage.long_Max || gold_Num < 0) {
            gold_Num = DataNameManage.long_Max;
        }
        ShowUIManage.instance.ShowNumHint(num.ToString("N0"), Color.black);
        DataSave();
    }

    /// <summary>
    /// On a shortfall nothing changes: a gold-lack hint is shown and false is returned, so callers
    /// skip the purchase.
    /// </summary>
    public bool GoldMinus(long num) {
        if (num <= gold_Num) {
            gold_Num -= num;
            ShowUIManage.instance.ShowNumHint(num.ToString("N0"), Color.red);
            DataSave();
            return true;
        } else {
            ShowUIManage.instance.ShowHint(ShowUIManage.hint_GoldLack);
            return false;
        }
    }
    #endregion


    public void DataReset() {
        gold_Num = 0;
        DataSave();
    }

    public void DataRead() {
        gold_Num = DataWriteAndRead.DataRead(DataNameManage.name_Gold, 0);
        gold_Text.text = gold_Num.ToString("N0");
    }

    private void DataSave() {
        gold_Text.text = gold_Num.ToString("N0");
        DataWriteAndRead.DataWrite(DataNameManage.name_Gold, gold_Num);
    }
}
