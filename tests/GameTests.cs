using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    /// <summary>
    /// Root returned by the last Launch. Popups and Hints search only below it.
    /// </summary>
    private GameObject canvas;

    /// <summary>
    /// Begins again, saves the given key, value pairs in PlayerPrefs and loads example/'s scene.
    /// </summary>
    private void Launch(params string[] saved) {
        // Reset comes first because it empties PlayerPrefs and forgets any file, so the seeded
        // values stay in memory only.
        Host.Reset();
        // Arguments come in key, value pairs: saved[0] is a key and saved[1] its value. An odd
        // count would index past the end.
        for (int i = 0; i < saved.Length; i += 2) {
            PlayerPrefs.SetString(saved[i], saved[i + 1]);
        }
        // Loading comes after seeding, so the Awake and OnApplicationPause messages sent inside
        // LoadScene already see the saved values.
        canvas = Program.LoadScene();
    }

    /// <summary>
    /// Steps frames of 0.05 s; false once the game has quit.
    /// </summary>
    private static bool Run(float seconds) {
        bool running = true;
        // The time is rounded to whole frames: 0.6 s gives 12 Steps and 1.1 s gives 22. Host.quit
        // stays set until Reset, so a quit in any of these frames makes the result false.
        for (int i = 0; i < Math.Round(seconds / 0.05f); i++) {
            running = Host.Step(0.05f);
        }
        return running;
    }

    private static string Text(string path) {
        // A missing path makes Find return null, and the GetComponent call then throws instead of
        // returning null.
        return GameObject.Find("Canvas/" + path).GetComponent<Text>().text;
    }

    private static void Click(string path) {
        Host.Click(GameObject.Find("Canvas/" + path).GetComponent<Button>());
    }

    private string[] Popups() {
        // Reads each popup's Info child in depth-first order. Clones under the same parent are
        // appended, so Last() is the newest. Destroy detaches an object, so closed popups drop
        // out.
        return canvas.GetComponentsInChildren<DetailManage>().Select(d => d.transform.Find("Info").GetComponent<Text>().text).ToArray();
    }

    private string[] Hints() {
        return canvas.GetComponentsInChildren<HintManage>().Select(h => h.GetComponent<Text>().text).ToArray();
    }

    private static string N(long value) {
        // Uses the current culture's group separators: 2500 gives "2,500" under an English
        // culture.
        return value.ToString("N0");
    }

    /// <summary>
    /// Rank, then cost, of each job.
    /// </summary>
    private static IEnumerable<string> RanksAndCosts(params string[] jobs) {
        // Gives a flat sequence (rank, cost, rank, cost...) in the order the jobs are given.
        return jobs.SelectMany(job => new[] {
            Text("Content/MakeMoney/" + job + "/Rank/Number"), Text("Content/MakeMoney/" + job + "/Cost/Number") });
    }

    private static string Gold() {
        return Text("Top/Gold/Number");
    }

    [Fact]
    public void LaunchShowsSavedValuesAndTheIntroPopup() {
        Launch("Gold_Num", "1234", "VIP_Time", "100", "Boss_Blood", "5000", "Time_Num", "7", "Equip_Num", "2",
            "Beg_Rank", "3", "Btg_Cost", "200", "Pick_Rank", "4", "Pick_Cost", "2500",
            "Work_Rank", "5", "Work_Cost", "12000", "Shop_Rank", "6", "Shop_Cost", "20000000");
        // Four frames, so every Start and the first Updates have run.
        Run(0.2f);
        Assert.Equal(N(1234), Gold());
        Assert.Equal(N(5000), Text("BossBG/Boss/Blood"));
        Assert.Equal("7", Text("Content/Time/Number"));
        Assert.Equal("2", Text("Content/Equip/Number"));
        // Only the Shop cost is expected in exponent form ("E2"); the others are grouped.
        Assert.Equal(new[] { "3", "200", "4", N(2500), "5", N(12000), "6", 20000000L.ToString("E2") },
            RanksAndCosts("Beg", "Pick", "Work", "Shop"));
        Assert.Equal(new[] { ShowUIManage.detail_GameStart }, Popups());
        Run(1);
        // One more second takes the VIP time from 100 to 99.
        Assert.Equal("99", Text("Top/VIP/Number"));
    }

    [Fact]
    public void BegPaysItsRankOncePerHalfSecondAndBegsByItselfWithVIP() {
        Launch("Beg_Rank", "3");
        Run(0.6f);
        Click("Content/MakeMoney/Beg");
        // The second click comes at the same game time as the first, so it is expected to pay
        // nothing.
        Click("Content/MakeMoney/Beg");
        Assert.Equal("3", Gold());
        Run(0.5f);
        Click("Content/MakeMoney/Beg");
        // Half a second later, a click pays the rank again: 3 + 3 = 6.
        Assert.Equal("6", Gold());

        Launch("Beg_Rank", "3", "VIP_Time", "100");
        Run(0.6f);
        // With VIP time, the rank has been paid after 0.6 s without any click.
        Assert.Equal("3", Gold());
        Click("Content/MakeMoney/Beg");
        Assert.Equal("3", Gold());
        Assert.Equal(new[] { ShowUIManage.hint_Beg_VIP }, Hints());
    }

    [Fact]
    public void PickWorkAndShopPayRankTimesBaseGoldWithTenPercentAnEquip() {
        Launch("Pick_Rank", "2", "Work_Rank", "1", "Shop_Rank", "1", "Equip_Num", "1");
        Run(1.1f);
        // The extra 0.1 s lets the payment due at each whole second run before reading. The Time
        // counter rises by one each second.
        Assert.Equal(("11", "1"), (Gold(), Text("Content/Time/Number")));
        Run(1);
        Assert.Equal(("66", "2"), (Gold(), Text("Content/Time/Number")));
        Run(1);
        Assert.Equal(("407", "3"), (Gold(), Text("Content/Time/Number")));
    }

    [Fact]
    public void UpgradesPayTheCostRaiseTheRankAndNeedTheGold() {
        Launch("Gold_Num", "13000");
        Run(0.1f);
        foreach (var job in new[] { "Pick", "Pick", "Work", "Shop" }) {
            Click("Content/MakeMoney/" + job + "/Upgrade");
        }
        // 13000 gold is exactly the price of these four upgrades, so none is left.
        Assert.Equal("0", Gold());
        Assert.Equal(new[] { "2", N(1000), "1", N(2000), "1", N(10000) },
            RanksAndCosts("Pick", "Work", "Shop"));
        Click("Content/MakeMoney/Pick/Upgrade");
        // With 0 gold, a fifth upgrade leaves the rank at 2.
        Assert.Equal(("0", "2"), (Gold(), Text("Content/MakeMoney/Pick/Rank/Number")));
        Assert.Equal(new[] { ShowUIManage.hint_GoldLack }, Hints());
    }

    [Fact]
    public void AttackSpendsAFifthOfTheGoldOnTheBossAndLevelsBegUp() {
        Launch("Gold_Num", "1000");
        Run(0.1f);
        Click("BossBG/Attack");
        // A fifth of 1000 is 200: gold falls to 800 and the boss's blood to long_Max - 200.
        Assert.Equal("800", Gold());
        Assert.Equal(N(DataNameManage.long_Max - 200), Text("BossBG/Boss/Blood"));
        Assert.Equal(("2", "240"), (Text("Content/MakeMoney/Beg/Rank/Number"), Text("Content/MakeMoney/Beg/Cost/Number")));

        Launch("Gold_Num", "1");
        Run(0.1f);
        Click("BossBG/Attack");
        // Even 1 gold is spent whole, taking 1 from the blood.
        Assert.Equal("0", Gold());
        // At 0 gold the attack only shows the gold-lack hint, and the blood stays at long_Max - 1.
        Click("BossBG/Attack");
        Assert.Equal(N(DataNameManage.long_Max - 1), Text("BossBG/Boss/Blood"));
        Assert.Equal(new[] { ShowUIManage.hint_GoldLack }, Hints());
    }

    [Fact]
    public void KillingTheBossResetsAllButEquipsAndVIPTime() {
        Launch("Gold_Num", "1000", "Boss_Blood", "100", "VIP_Time", "500", "Time_Num", "42", "Equip_Num", "1",
            "Beg_Rank", "5", "Btg_Cost", "900", "Pick_Rank", "3", "Work_Rank", "2", "Shop_Rank", "1");
        Run(0.2f);
        Click("BossBG/Attack");
        // The saved Time_Num of 42 is expected in red in the newest popup.
        Assert.Contains("<color=red>42</color>", Popups().Last());
        Assert.Equal(new[] { "0", N(DataNameManage.long_Max), "0", "2", "1", "80", "0", "0", "0" },
            new[] { "Top/Gold/Number", "BossBG/Boss/Blood", "Content/Time/Number", "Content/Equip/Number",
                "Content/MakeMoney/Beg/Rank/Number", "Content/MakeMoney/Beg/Cost/Number", "Content/MakeMoney/Pick/Rank/Number",
                "Content/MakeMoney/Work/Rank/Number", "Content/MakeMoney/Shop/Rank/Number" }.Select(Text));
        Run(1);
        Assert.Equal("499", Text("Top/VIP/Number"));
    }

    [Fact]
    public void InvestPaysThirtyPercentAndAWinPaysDoubleBack() {
        Launch("Gold_Num", "1000000");
        Run(0.1f);
        var outcomes = new HashSet<string>();
        // The outcome is random, so clicks repeat until both hints have been seen, up to 100
        // tries. Gold is read from PlayerPrefs to get the value without separators.
        for (int i = 0; i < 100 && outcomes.Count < 2; i++) {
            long before = long.Parse(PlayerPrefs.GetString("Gold_Num"));
            Click("Content/MakeMoney/Invest/Upgrade");
            string hint = Hints().Last();
            outcomes.Add(hint);
            // Integer division: 1000000 / 10 * 3 = 300000 is won or lost.
            long paid = before / 10 * 3;
            Assert.Equal(hint == ShowUIManage.hint_Invest_Win ? before + paid : before - paid, long.Parse(PlayerPrefs.GetString("Gold_Num")));
        }
        Assert.Equal(new[] { ShowUIManage.hint_Invest_Win, ShowUIManage.hint_Invest_Lose }.OrderBy(h => h), outcomes.OrderBy(h => h));

        Launch("Gold_Num", "150");
        Run(0.1f);
        Click("Content/MakeMoney/Invest/Upgrade");
        // At 150 gold the expected stake is 100, not 150 / 10 * 3 = 45, giving 250 or 50.
        Assert.Equal(Hints().Last() == ShowUIManage.hint_Invest_Win ? "250" : "50", Gold());

        Launch("Gold_Num", "99");
        Run(0.1f);
        Click("Content/MakeMoney/Invest/Upgrade");
        Assert.Equal(("99", ShowUIManage.hint_GoldLack), (Gold(), Hints().Single()));
    }

    [Fact]
    public void VIPButtonShowsTheDeviceIDAndTheTimeCountsDownWithTheGatesShut() {
        Launch("VIP_Time", "5");
        Run(1.1f);
        Assert.Equal("4", Text("Top/VIP/Number"));
        // Neither key may have been written during a normal launch.
        Assert.False(PlayerPrefs.HasKey("pay_ceshi") || PlayerPrefs.HasKey("data_Write_"));
        Click("Top/VIP/Name");
        Assert.StartsWith(ShowUIManage.detail_Pay, Popups().Last());
        Assert.EndsWith("本机ID <color=red>" + PlayerPrefs.GetString("VIP_ID") + "</color>", Popups().Last());
        Assert.Matches("^[0-9]{8}$", PlayerPrefs.GetString("VIP_ID"));
    }

    [Fact]
    public void OfflineTimePaysHalfUpToThreeHoursOrFullUpToTwelveWithVIP() {
        // Quit_Time is written with the current culture's DateTime format, 100 s in the past.
        Launch("First_Game", "1", "Pick_Rank", "1", "Quit_Time", DateTime.Now.AddSeconds(-100).ToString());
        Run(0.2f);
        string popup = Popups().Single(p => p.StartsWith(ShowUIManage.detail_GameStart));
        long seconds = long.Parse(Regex.Match(popup, "您已离线 <color=red>(.*?)</color>").Groups[1].Value, NumberStyles.AllowThousands);
        // A second may pass between writing Quit_Time and loading, hence the range of 100 to 101.
        Assert.InRange(seconds, 100, 101);
        // With Pick rank 1, the expected gold is seconds * 5 / 2 in integer division: 100 s gives
        // 250.
        Assert.Equal((N(seconds * 5 / 2), N(seconds)), (Gold(), Text("Content/Time/Number")));

        Launch("First_Game", "1", "Pick_Rank", "1", "Quit_Time", DateTime.Now.AddHours(-5).ToString());
        Run(0.2f);
        // Five hours are capped at 10800 s, paying 10800 * 5 / 2 = 27000.
        Assert.Contains(ShowUIManage.detail_GameStart + "\n\n您已离线 <color=red>" + N(10800) + "</color> 秒\n获得金币 <color=red>" + N(27000) + "</color>", Popups());
        Assert.Equal(N(27000), Gold());

        Launch("First_Game", "1", "Pick_Rank", "1", "VIP_Time", "100000", "Quit_Time", DateTime.Now.AddHours(-13).ToString());
        Run(0.2f);
        // With VIP time, 13 hours are capped at 43200 s, paying 43200 * 7 = 302400.
        Assert.Contains(ShowUIManage.detail_GameStart + "\n\n您已离线 <color=red>" + N(43200) + "</color> 秒\n获得金币 <color=red>" + N(302400) + "</color>", Popups());
        // The VIP time drops by the full 13 hours, 46800 s, not the capped time; the extra 1
        // allows for a second of drift.
        Assert.InRange(long.Parse(PlayerPrefs.GetString("VIP_Time")), 100000 - 46801, 100000 - 46800);
    }

    [Fact]
    public void ClockCheckShowsTheErrorPopupAtThreeSecondsAndQuitsThreeLater() {
        Launch();
        // 58 frames take game time to 2.9 s.
        Assert.True(Run(2.9f));
        Assert.DoesNotContain(ShowUIManage.detail_GameBug, Popups());
        Assert.True(Run(0.2f));
        // 3.1 s.
        Assert.Contains(ShowUIManage.detail_GameBug, Popups());
        Assert.True(Run(2.8f));
        // Still running at 5.9 s, then quit by 6.1 s.
        Assert.False(Run(0.2f));
    }

    [Fact]
    public void AClickClosesAPopupAndAHintIsGoneAfterOneAndAHalfSeconds() {
        Launch();
        Run(0.2f);
        Assert.Single(Popups());
        // Instantiate adds "(Clone)" to the copy's name.
        Click("Detail(Clone)");
        Assert.Empty(Popups());
        Click("BossBG/Attack");
        Run(1.4f);
        Assert.Equal(new[] { ShowUIManage.hint_GoldLack }, Hints());
        Run(0.2f);
        // Still showing at 1.4 s, and gone by 1.6 s.
        Assert.Empty(Hints());
    }

    [Fact]
    public void EscapeShowsTheQuitHintAndASecondPressWhileItShowsQuits() {
        Launch();
        Run(0.2f);
        Host.PressKey(KeyCode.Escape);
        // Step clears the key at the end of its frame, so each press is seen in exactly one frame.
        Assert.True(Run(0.05f));
        Assert.Equal(new[] { ShowUIManage.hint_GameQuit }, Hints());
        Run(1.6f);
        // After 1.6 s the first quit hint is expected to be gone, so this press shows it again.
        Host.PressKey(KeyCode.Escape);
        Assert.True(Run(0.05f));
        Host.PressKey(KeyCode.Escape);
        // A second press while the hint shows ends the game.
        Assert.False(Run(0.05f));
    }

    [Fact]
    public void ALoadedAdPlaysAndItsCloseAddsVIPTimeBelowEightyThousand() {
        Launch("VIP_Time", "79999");
        Run(0.1f);
        Assert.Equal("播放广告", Text("Button/Text"));
        Click("Button");
        // Below 80000 a close adds 9000: 79999 + 9000 = 88999.
        Assert.Equal(N(88999), Text("Top/VIP/Number"));
        Click("Button");
        // At 88999, another ad adds nothing.
        Assert.Equal(N(88999), Text("Top/VIP/Number"));
        Assert.Equal("播放广告", Text("Button/Text"));
    }

    [Fact]
    public void WhatAJobChangesIsSavedAndReadBackAtTheNextLaunch() {
        string file = Path.GetTempFileName();
        void LaunchFromFile() {
            Host.Reset();
            // Reset forgets the file name, so the file is named after it.
            Host.UsePlayerPrefsFile(file);
            Program.LoadScene();
        }
        LaunchFromFile();
        Run(0.6f);
        Click("Content/MakeMoney/Beg");
        // SetString rewrites the whole file on each call, so the first beg is already on disk.
        Assert.Contains("Gold_Num=1", File.ReadAllLines(file));

        LaunchFromFile();
        Run(0.05f);
        // Open reads the file back at the next launch.
        Assert.Equal("1", Gold());
        File.Delete(file);
    }
}
