/*
 * Grants offline gold from the device clock and stops the game when the clock fails its checks.
 * Every 3 seconds DataSave stores the current time as the quit time, and LastCheck compares the
 * clock with a fixed earliest date, with update_Time and with the time counted since Awake. On
 * resume, OffTime_Logic reads the stored quit time. It turns the seconds away into capped gold
 * through VIPManage, ContentManage and GoldManage, then reports them in a detail popup. A failed
 * check calls ShowUIManage.ShowDetail_GameBUG, which quits 3 seconds later.
 */
using System;
using UnityEngine;

public class GameQuitTimeManage : MonoBehaviour
{
    public static GameQuitTimeManage instance;

    //离开游戏时间
    private DateTime time_Over;
    //进入游戏时间
    private DateTime time_Start;
    //游戏更新时间
    private DateTime update_Time = new DateTime(2021, 4, 1, 0, 0, 0);
    //LastTime
    private DateTime time_Check;
    //LastTime Test
    private long time_Test;

    private void Awake()
    {
        instance = this;
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        time_Check = DateTime.Now;
        // Both repeat every 3 seconds, starting 3 seconds after Awake; the counter in LastCheck
        // assumes this 3-second period.
        InvokeRepeating("DataSave", 3, 3);
        InvokeRepeating("LastCheck", 3, 3);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            // Only a resume runs the offline reward; a pause does nothing here, because the
            // periodic DataSave has already stored the quit time.
            Invoke("OffTime_Logic", 0.1f);
            return;
        }
    }

    //LastTime
    private void LastCheck()
    {
        // Adds the repeat period, so after n calls time_Test is 3n seconds counted since Awake.
        time_Test += 3;
        DateTime timeCheck = DateTime.Now;
        TimeSpan tsTimeNew = new TimeSpan(time_Check.Ticks);
        TimeSpan tsTimeCheck = new TimeSpan(timeCheck.Ticks);
        // Wall-clock seconds since Awake, truncated to a whole number.
        long temp = (long)tsTimeCheck.Subtract(tsTimeNew).TotalSeconds;
        // Fails when the clock is before the earliest valid date, after update_Time, or shows less
        // time passed than counted, with 3 seconds of slack: after 10 calls time_Test is 30, so a
        // clock gap of 20 s (below 27) fails.
        if (timeCheck < dateTime)
        {
            ShowUIManage.instance.ShowDetail_GameBUG();
            return;
        }
        else if (timeCheck > update_Time)
        {
            ShowUIManage.instance.ShowDetail_GameBUG();
            return;
        }
        else if (temp < time_Test - 3)
        {
            ShowUIManage.instance.ShowDetail_GameBUG();
            return;
        }
    }

    //DataJudge
    private bool DataJudge()
    {
        // The flag key exists only after the first call, so the first launch writes it and skips
        // the offline reward.
        if (PlayerPrefs.HasKey(DataNameManage.name_First_Game))
        {
            return true;
        }
        else
        {
            DataWriteAndRead.DataWrite(DataNameManage.name_First_Game, 1);
            time_Over = dateTime;
            return false;
        }
    }

    //Time_Logic
    public void OffTime_Logic()
    {
        if (DataJudge())
        {
            time_Start = System.DateTime.Now;
            DataRead();
            //判定今天时间
            if (time_Start < time_Over)
            {
                ShowUIManage.instance.ShowDetail_GameBUG();
            }
            else if (time_Start < dateTime)
            {
                ShowUIManage.instance.ShowDetail_GameBUG();
            }
            else if (time_Start > update_Time)
            {
                ShowUIManage.instance.ShowDetail_GameBUG();
            }
            TimeSpan ts1 = new TimeSpan(time_Over.Ticks);
            TimeSpan ts2 = new TimeSpan(time_Start.Ticks);
            // Whole seconds between the stored quit time and now; zero or a negative value skips
            // the reward and the popup.
            long temp = (long)ts2.Subtract(ts1).TotalSeconds;
            Debug.Log(temp);
            if (temp > 0)
            {
                // Receives the uncapped seconds, before the cap below.
                VIPManage.instance.TimeMinus_Num(temp);

                //金币量计算
                if (VIPManage.instance.State)
                {
                    // Caps the offline seconds at 43200 (12 hours) with VIP active and at 10800 (3
                    // hours) otherwise; 5 hours away without VIP gives 18000, capped to 10800.
                    if (temp > 43200)
                    {
                        temp = 43200;
                    }
                }
                else
                {
                    if (temp > 10800)
                    {
                        temp = 10800;
                    }
                }



                long temp_G = ContentManage.instance.GameQuitTime(temp);
                // Without VIP the gold is halved by integer division, dropping an odd unit.
                if (!VIPManage.instance.State)
                {
                    temp_G /= 2;
                }
                GoldManage.instance.GoldAdd(temp_G);
                // Stores now as the quit time at once, without waiting for the next periodic save.
                DataSave();
                GameStart_Info(true, temp, temp_G);
                return;
            }
        }
        else
        {
            GameStart_Info(false, 0, 0);
        }
    }

    //GameStart_Info
    private void GameStart_Info(bool showOffline, long interval, long gold)
    {
        // N0 adds group separators and no decimals, so 10800 becomes 10,800 in a culture that
        // groups with commas.
        string intervalText = interval.ToString("N0");
        string goldText = gold.ToString("N0");
        if (showOffline)
        {
            string str = ShowUIManage.detail_GameStart + "\n\n您已离线 <color=red>" + intervalText + "</color> 秒\n获得金币 <color=red>" + goldText + "</color>";
            ShowUIManage.instance.ShowDetail(str);
        }
        else
        {
            ShowUIManage.instance.ShowDetail(ShowUIManage.detail_GameStart);
        }
    }

    /// <summary>
    /// 数据保存
    /// </summary>
    public void DataSave()
    {
        Debug.Log(time_Over.ToString());
        // Writes only when the in-memory quit time lies in the past.
        if (time_Over < DateTime.Now)
        {
            DataWriteAndRead.DataWrite(DataNameManage.name_Quit_Time, DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// 数据读取
    /// </summary>
    private void DataRead()
    {
        // Falls back to the current time when nothing is stored, which gives an absence of about
        // zero seconds; the string round-trips through the current culture's date format used by
        // DateTime.ToString.
        time_Over = System.Convert.ToDateTime(DataWriteAndRead.DataRead(DataNameManage.name_Quit_Time, DateTime.Now.ToString()));
    }

    //有效时间判定（最后更新时间）
    DateTime dateTime = new System.DateTime(2021, 3, 20, 0, 0, 0);
}
