/*
 * Coordinates the manager singletons. On Start it loads every saved value and then starts the
 * timed income and countdown coroutines. It also performs the full reset when the boss dies and
 * totals offline earnings. It relies on each manager's Awake having set its static instance, which
 * Unity finishes for scene objects before any Start runs.
 */
using UnityEngine;

public class ContentManage : MonoBehaviour {
    public static ContentManage instance;

    private void Awake() {
        instance = this;
    }

    private void Start() {
        // 读取数据
        DataRead();
        // 开始游戏
        StartGold();
    }
    /// <summary>
    /// 读取数据（页面开始、数据重置）
    /// </summary>
    public void DataRead() {
        // VIPManage.DataShift also calls this to reload every manager after it overwrites the
        // saved values.
        GoldManage.instance.DataRead();
        VIPManage.instance.DataRead();

        BossManage.instance.DataRead();
        TimeManage.instance.DataRead();
        EquipManage.instance.DataRead();
        BegManage.instance.DataRead();
        PickManage.instance.DataRead();
        WorkManage.instance.DataRead();
        ShopManage.instance.DataRead();
    }
    /// <summary>
    /// 数据重置（BOSS死亡、VIP数据修改）
    /// </summary>
    public void DataReset() {
        // Gold, boss, time and the four income sources return to their starting values. Equipment
        // instead gains one item, and VIP time is not touched, so both carry over between runs.
        ShowUIManage.instance.ShowDetail_BossDie();

        GoldManage.instance.DataReset();

        BossManage.instance.DataReset();
        EquipManage.instance.EquipAdd();
        TimeManage.instance.DataReset();
        BegManage.instance.DataReset();
        PickManage.instance.DataReset();
        WorkManage.instance.DataReset();
        ShopManage.instance.DataReset();
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    private void StartGold() {
        VIPManage.instance.StartTime();
        TimeManage.instance.StartTime();
        PickManage.instance.StartEffect();
        WorkManage.instance.StartEffect();
        ShopManage.instance.StartEffect();
    }

    /// <summary>
    /// 获取离线效果的一些参数
    /// </summary>
    /// <returns></returns>
    public long GameQuitTime(long time) {
        // The offline seconds are added to play time first, then each source's offline gold is
        // summed. Begging counts only while VIP is active.
        long goldValue = 0;
        // 时间统计
        TimeManage.instance.TimeAdd_Num(time);
        // 乞讨效果
        if (VIPManage.instance.State) {
            goldValue += BegManage.instance.GameQuitTime(time);
        }
        // 采集资源
        goldValue += PickManage.instance.GameQuitTime(time);
        goldValue += WorkManage.instance.GameQuitTime(time);
        goldValue += ShopManage.instance.GameQuitTime(time);

        // A total above long_Max or below zero becomes long_Max.
        if (goldValue > DataNameManage.long_Max || goldValue < 0) {
            goldValue = DataNameManage.long_Max;
        }
        return goldValue;
    }
}
