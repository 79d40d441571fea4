/*
 * Counts total play seconds. A self-restarting coroutine adds one each second and saves.
 * TimeAdd_Num adds offline seconds in a single step, and a boss-kill reset sets the count back to
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeManage : MonoBehaviour {
    private Transform m_Transform;
    public static TimeManage instance;

    private long time_Num;
    public long Time_Num { get { return time_Num; } }
    private Text time_Text;

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Content/Time").GetComponent<Transform>();

        time_Text = m_Transform.Find("Number").GetComponent<Text>();
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StartTime() {
        StartCoroutine(TimeAdd());
    }

    private IEnumerator TimeAdd() {
        yield return new WaitForSeconds(1);
        // The count is saved on every tick, so PlayerPrefs is written once per second.
        time_Num++;
        DataSave();
        StartCoroutine(TimeAdd());
    }


    #region DataManage
    public void DataReset() {
        time_Num = 0;
        DataSave();
    }
    /// <summary>
    /// 离线计算
    /// </summary>
    /// <param name="num"></param>
    public void TimeAdd_Num(long num) {
        // ContentManage.GameQuitTime calls this with the offline seconds before it totals income.
        time_Num += num;
        DataSave();
    }

    public void DataRead() {
        time_Num = DataWriteAndRead.DataRead(DataNameManage.name_Time, 0);
        // UI
        time_Text.text = time_Num.ToString("N0");
    }
    private void DataSave() {
        // UI
        time_Text.text = time_Num.ToString("N0");
        DataWriteAndRead.DataWrite(DataNameManage.name_Time, time_Num);
    }
    #endregion
}
