/*
 * Tracks the equipment count, which adds a 10% gold bonus per item. ContentManage adds one item on
 * each boss kill instead of clearing the count, so it persists across runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipManage : MonoBehaviour {
    private Transform m_Transform;
    public static EquipManage instance;

    private long equip_Num;
    private Text equip_Text;

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Content/Equip").GetComponent<Transform>();
        equip_Text = m_Transform.Find("Number").GetComponent<Text>();
    }

    /// <summary>
    /// 获取金币增益
    /// </summary>
    /// <param name="gold"></param>
    /// <returns></returns>
    public long EquipEffect(long gold) {
        // The bonus is gold × 0.1 × count, computed in float and truncated. For example, 100 gold
        // with 3 items gives 30, and no items give 0.
        if (equip_Num > 0) {
            return (long)(gold * 0.1f * equip_Num);
        }
        return 0;
    }

    #region Action
    public void EquipAdd() {
        equip_Num++;
        DataSave();
    }
    #endregion

    #region DataManage
    public void DataRead() {
        equip_Num = DataWriteAndRead.DataRead(DataNameManage.name_Equip, 0);
        // UI
        equip_Text.text = equip_Num.ToString("N0");
    }
    private void DataSave() {
        // UI
        equip_Text.text = equip_Num.ToString("N0");
        DataWriteAndRead.DataWrite(DataNameManage.name_Equip, equip_Num);
    }
    #endregion
}
