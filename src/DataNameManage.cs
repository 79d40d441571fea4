/*
 * Holds shared constants and helpers: PlayerPrefs key names, the long_Max cap, starting upgrade
 * costs, per-rank gold per tick, and the formatting and cost-growth functions used by the income
 * managers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataNameManage : MonoBehaviour {

    /// <summary>
    /// Below 10,000,000 the number shows with grouped digits. From there it switches to two-decimal
    /// exponential form, so 12,345,678 shows as 1.23E+007.
    /// </summary>
    public static void ShowUI(long info, Text text) {
        if (info < 10000000) {
            text.text = info.ToString("N0");
        } else {
            text.text = info.ToString("E2");
        }
    }

    /// <summary>
    /// Adds (rank + 1) × index to the current cost, so the increment grows linearly with rank. For
    /// example, cost 80, rank 1 and index 80 give 240. Results above long_Max or below zero become
    /// long_Max.
    /// </summary>
    public static long CostCalc(long value, long rank, long index) {
        rank += 1;
        value += rank * index;
        if (value > long_Max || value < 0) {
            value = long_Max;
        }
        return value;
    }

    /// <summary>
    /// The new cost is simply (rank + 1) × index, so rank 1 with index 500 gives 1,000. A product
    /// above long_Max or below zero returns long_Max.
    /// </summary>
    public static long CostCalc(long rank, long index) {
        rank += 1;
        if (rank * index > long_Max || rank * index < 0) {
            return long_Max;
        }
        return rank * index;
    }



    // 金币数
    public static string name_Gold = "Gold_Num";
    // VIP剩余秒数
    public static string name_VIP_Time = "VIP_Time";
    public static string name_VIP_ID = "VIP_ID";

    // Boss血量
    public static string name_Boss_Blood = "Boss_Blood";
    // 时间统计
    public static string name_Time = "Time_Num";
    // 装备数量
    public static string name_Equip = "Equip_Num";
    // 乞讨
    public static string name_Beg_Rank = "Beg_Rank";
    public static string name_Beg_Cost = "Btg_Cost";
    // 采矿
    public static string name_Pick_Rank = "Pick_Rank";
    public static string name_Pick_Cost = "Pick_Cost";
    // 工作
    public static string name_Work_Rank = "Work_Rank";
    public static string name_Work_Cost = "Work_Cost";
    // 店铺管理
    public static string name_Shop_Rank = "Shop_Rank";
    public static string name_Shop_Cost = "Shop_Cost";

    // 离线时间
    public static string name_Quit_Time = "Quit_Time";
    // 游戏首次开始
    public static string name_First_Game = "First_Game";

    // 数据库上限值
    public static long long_Max = 9000000000000000000;
    // 初始花费
    public static long cost_Beg_Init = 80;
    /// <summary>
    /// These are the costs at rank 0. The get_ values below are the gold paid per rank on each
    /// tick.
    /// </summary>
    public static long cost_Pick_Init = 500;
    public static long cost_Work_Init = 2000;
    public static long cost_Shop_Init = 10000;
    // 初始获得值
    public static long get_Pick_Gold = 5;
    public static long get_Work_Gold = 40;
    public static long get_Shop_Gold = 300;
}
