/*
 * Manages VIP time, a countdown in seconds whose nonzero value sets State. State makes begging pay
 * automatically and counts begging in offline earnings. The count drops by one each second, can be
 * reduced by TimeMinus_Num, and is raised by AdsClose and VIPPay. It also keeps a per-device ID,
 * random on first load and stored afterwards. The ID is shown in the pay dialog and compared with
 * fixed IDs for one-time grants: VIPPay adds time and an item, and DataShift overwrites the save
 * with preset values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// VIP界面
public class VIPManage : MonoBehaviour {
    public static VIPManage instance;

    #region 支付项目
    /// <summary>
    /// One-time grant settings: the marker key that records the grant, the ID that qualifies for
    /// it, and the seconds it adds.
    /// </summary>
    private string pay_CDK = "pay_ceshi";
    private string pay_ID = "76692156";
    private long pay_Time = 1500000;
    #endregion
    #region 数据迁移
    /// <summary>
    /// Preset save values that DataShift writes for the matching ID, limited to once by their own
    /// marker key.
    /// </summary>
    private string data_Write_CDK = "data_Write_";
    private string data_Write_ID = "0000";
    private long data_Gold = 200;
    private long data_VIP_Time = 1000;
    private long data_Boss_Blood = 1000000000;
    private long data_Time_Num = 50;
    private long data_Equip_Num = 1;
    private long data_Beg_Rank = 10;
    private long data_Beg_Cost = 100;
    private long data_Pick_Rank = 10;
    private long data_Pick_Cost = 100;
    private long data_Work_Rank = 10;
    private long data_Work_Cost = 100;
    private long data_Shop_Rank = 10;
    private long data_Shop_Cost = 100;
    #endregion
    private Transform m_Transform;
    #region VIP
    private Button m_Button;
    private Text m_Text;
    #endregion    
    // 提示界面
    private string detail;
    private string id;
    private long vip_Time;
    private bool state;
    public bool State { get { return state; } }

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Top/VIP").GetComponent<Transform>();

        m_Button = m_Transform.Find("Name").GetComponent<Button>();
        m_Text = m_Transform.Find("Number").GetComponent<Text>();

        m_Button.onClick.AddListener(ButtonClick);

        // VIP支付
        Invoke("VIPPay", 0.2f);
        // 数据转移
        Invoke("DataShift", 0.2f);
    }

    private void ButtonClick() {
        detail = ShowUIManage.detail_Pay;
        // Appends the device ID wrapped in a rich-text red color tag.
        detail += "\n\n\n本机ID <color=red>" + id + "</color>";
        ShowUIManage.instance.ShowDetail(detail);
    }


    #region 支付功能
    private void VIPPay() {
        // Invoked 0.2 s after Awake, by which time ContentManage.Start has called DataRead and set
        // id. Writing the marker key first limits the grant to once per save.
        if (id == pay_ID && !PlayerPrefs.HasKey(pay_CDK)) {
            DataWriteAndRead.DataWrite(pay_CDK, 1);
            vip_Time += pay_Time;
            // 获得一件装备
            EquipManage.instance.EquipAdd();
            DataSave();
        }
    }


    #region 迁移工具
    private void DataShift() {
        // Uses the same delayed timing as VIPPay. It overwrites every listed key, then
        // ContentManage.DataRead reloads all managers from them.
        if (id == data_Write_ID && !PlayerPrefs.HasKey(data_Write_CDK)) {
            DataWriteAndRead.DataWrite(data_Write_CDK, 1);

            DataWriteAndRead.DataWrite(DataNameManage.name_Gold, data_Gold);
            DataWriteAndRead.DataWrite(DataNameManage.name_VIP_Time, data_VIP_Time);

            DataWriteAndRead.DataWrite(DataNameManage.name_Boss_Blood, data_Boss_Blood);
            DataWriteAndRead.DataWrite(DataNameManage.name_Time, data_Time_Num);
            DataWriteAndRead.DataWrite(DataNameManage.name_Equip, data_Equip_Num);
            DataWriteAndRead.DataWrite(DataNameManage.name_Beg_Rank, data_Beg_Rank);
            DataWriteAndRead.DataWrite(DataNameManage.name_Beg_Cost, data_Beg_Cost);
            DataWriteAndRead.DataWrite(DataNameManage.name_Pick_Rank, data_Pick_Rank);
            DataWriteAndRead.DataWrite(DataNameManage.name_Pick_Cost, data_Pick_Cost);
            DataWriteAndRead.DataWrite(DataNameManage.name_Work_Rank, data_Work_Rank);
            DataWriteAndRead.DataWrite(DataNameManage.name_Work_Cost, data_Work_Cost);
            DataWriteAndRead.DataWrite(DataNameManage.name_Shop_Rank, data_Shop_Rank);
            DataWriteAndRead.DataWrite(DataNameManage.name_Shop_Cost, data_Shop_Cost);

            ContentManage.instance.DataRead();
        }
    }
    #endregion

    #endregion


    #region 对局关系
    public void StartTime() {
        StartCoroutine(TimeMinus());
    }
    public void TimeMinus_Num(long num) {
        // The count stops at 0 instead of going negative, so 500 left minus 800 gives 0.
        if (num >= vip_Time) {
            vip_Time = 0;
        } else {
            vip_Time -= num;
        }
        DataSave();
    }
    private IEnumerator TimeMinus() {
        // The count drops by one each second while positive. DataSave runs every pass, so State
        // and the label follow the count; then the loop restarts itself.
        yield return new WaitForSeconds(1);
        if (vip_Time > 0) {
            vip_Time--;
        }
        DataSave();
        StartCoroutine(TimeMinus());
    }
    #endregion

    #region DataManage
    public void DataRead() {
        // Builds a random 8-digit ID, which may start with zero. It is used only when no ID is
        // stored yet, and DataSave then stores it.
        id = Random.Range(0, 10).ToString();
        for (int i = 0; i < 7; i++) {
            id += Random.Range(0, 10).ToString();
        }
        id = DataWriteAndRead.DataRead(DataNameManage.name_VIP_ID, id);
        vip_Time = DataWriteAndRead.DataRead(DataNameManage.name_VIP_Time, 0);
        // State is set directly here because DataSave, which normally derives it, is not called on
        // load.
        if (vip_Time == 0) {
            state = false;
        } else {
            state = true;
        }
    }

    private void DataSave() {
        // VIP
        if (vip_Time == 0) {
            m_Text.text = "未激活";
            state = false;
        } else {
            m_Text.text = vip_Time.ToString("N0");
            state = true;
        }
        // 数据写入
        DataWriteAndRead.DataWrite(DataNameManage.name_VIP_ID, id);
        DataWriteAndRead.DataWrite(DataNameManage.name_VIP_Time, vip_Time);
    }



    public void AdsClose() {
        // Adds 9,000 seconds only while the count is under 80,000, so ads alone reach at most
        // 88,999. For example, 79,999 becomes 88,999, while 80,000 stays unchanged.
        if (vip_Time < 80000) {
            vip_Time += 9000;
        }

        DataSave();
    }
    #endregion
}
