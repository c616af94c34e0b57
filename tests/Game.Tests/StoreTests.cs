/*
 * Checks the static save stores that keep the player's data in PlayerPrefs, with no UI involved.
 * One test writes through every store, reloads and reads each value back; others check that the
 * tables load with their num placeholder filled, that a new settings date resets each store's
 * daily counters, how the task day counts, and how server tiers merge into the local tier list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The save stores, the daily reset and the tables.</summary>
public class StoreTests : GameTest
{
    [Fact]
    public void Every_store_survives_a_reload_through_PlayerPrefs()
    {
        // PLAYERPREFS_PATH points the prefs at a temporary file for this test; the finally block
        // clears the variable and deletes the file even when an assertion fails.
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", file);
        try
        {
            // 0.1234 comes back as 0.123 after the reload.
            braleTecData.addCash(0.1234f);
            // Boost slot 1 gets 2; slots 0 and 2 stay at 0.
            braleTecData.addBoostNum(1, 2);
            braleTecData.addPopoRedPack(3);
            braleTecData.add_turnTable_QuanNum();
            braleTecData.turnTable_OtherBoxComplete(7);
            braleTecData.MissonCompelet(1, 2);
            braleTecWalletData.addWalletData(new walletData { cashNum = 0.5f, type = "闯关红包", DataTime = "t" });
            braleTecTixianData.TixianComPlete(2);
            braleTecCashRuleData.initForNet(new List<CashRuleData> { new CashRuleData { id = 1, level = 3, money = 30, sign_day = 0 } });
            // One quick red pack use leaves 4 of the 5 that a new day restores.
            braleTecQuickRedPackData.userQuickRedPackTime();
            // Task progress (3, 5) raises the wallet level to 2, as the wallet tests also rely on.
            BraleTecWorkData.AddMissonProgress(3, 5);
            PlayerPrefs.Save();

            // After Reset and with the rule list emptied, every value asserted below has to come
            // from the reload.
            EngineHost.Reset();
            braleTecCashRuleData.cashRuleList = new List<CashRuleData>();
            braleTecData.loading_UserData();

            Assert.Equal(0.123f, braleTecData.getCash());
            Assert.Equal(new[] { 0, 2, 0 }, new[] { braleTecData.getBoostNum(0), braleTecData.getBoostNum(1), braleTecData.getBoostNum(2) });
            Assert.Equal(3, braleTecData.GetPopoRedPack());
            Assert.Equal(3, braleTecData.turnTable_QuanNum());
            Assert.True(braleTecData.isTurnTable_OtherBoxPass(7));
            Assert.True(braleTecData.isMissonPass(1, 2));
            Assert.Equal("闯关红包", braleTecWalletData.myWalleData()[0].type);
            Assert.Equal(1, braleTecTixianData.getMyTixianData(2));
            Assert.Equal(3, braleTecCashRuleData.GetData(1).level);
            Assert.Equal(4, braleTecQuickRedPackData.GetQuickRedPackTime());
            Assert.Equal(2, BraleTecWorkData.getLevel());
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", null);
            File.Delete(file);
        }
    }

    [Fact]
    public void Tables_are_read_with_num_filled_in()
    {
        // The first task's detail has its num placeholder replaced by 3.
        List<missonData> missons = Sy_JsonData.GetMissonDataList();
        Assert.Equal("通关3关", missons[0].detail);
        Assert.Equal(6, Sy_JsonData.GetTurnTableRewardDataList().Count);
        Assert.Equal(4, Sy_WorkJsonData.WorkMissonDataList.Count);
        Assert.Equal(1, Sy_WorkJsonData.WorkLevelDataList[0].Level);
        Assert.Equal(60f, Sy_WorkJsonData.WorkContentDataList[0].Time);
    }

    [Fact]
    public void A_new_settings_date_resets_the_day_in_every_store()
    {
        // The first call sets the settings date, so the counters that follow belong to that day.
        braleTecCommonData.isNewplayerUpload("2026/12/14");
        braleTecData.ADD_EveryDay_VideoAD();
        braleTecDayMissonData.addDay_MissonData("shipin");
        braleTecSigninData.AddSigninVideoNum();
        braleTecQuickRedPackData.userQuickRedPackTime();
        braleTecQuickRedPackData.userQuickRedPackTime();
        braleTecQuickRedPackData.userQuickRedPackTime();
        BraleTecWorkData.OnlineTime = 50;
        braleTecCashVidoeConditionData.SuccessTixian(88001);
        braleTecCashVidoeConditionData.SuccessTixian(88002);

        // The same date is not a new day, but the next one is.
        Assert.False(braleTecCommonData.isNewplayerUpload("2026/12/14"));
        Assert.True(braleTecCommonData.isNewplayerUpload("2026/12/15"));

        // That reset moves the task day to 1, keeps the day-0 video task count at 1 with day 1 at
        // 0, restores five quick red packs, zeroes OnlineTime and clears today's withdrawal.
        Assert.Equal(1, braleTecData.getMissonDay());
        Assert.Equal(1, braleTecDayMissonData.GetDay_MissonData(0, "shipin"));
        Assert.Equal(0, braleTecDayMissonData.GetDay_MissonData(1, "shipin"));
        Assert.Equal(5, braleTecQuickRedPackData.GetQuickRedPackTime());
        Assert.Equal(0, BraleTecWorkData.OnlineTime);
        Assert.False(braleTecCashVidoeConditionData.isTixian_Today);
        // Reloading the sign-in store shows its video progress back at 0 of 15.
        braleTecSigninData.loading_Data();
        Assert.Equal("0/15", braleTecSigninData.lbProressTips());
    }

    [Fact]
    public void The_task_day_is_zero_based_and_day_one_keeps_its_own_counter_entry()
    {
        // The task day starts at 0 and DataUpdate moves it to 1; a task added after that counts
        // under day 1, and day 0 stays at 0.
        Assert.Equal(0, braleTecData.getMissonDay());
        braleTecData.DataUpdate();
        braleTecDayMissonData.addDay_MissonData("tiaozhan");
        Assert.Equal(1, braleTecData.getMissonDay());
        Assert.Equal(0, braleTecDayMissonData.GetDay_MissonData(0, "tiaozhan"));
        Assert.Equal(1, braleTecDayMissonData.GetDay_MissonData(1, "tiaozhan"));
    }

    [Fact]
    public void Server_tiers_replace_level_video_money_and_goods_id_but_keep_pass()
    {
        // The local tier 88001 is withdrawn first, so its pass of 1 can be seen to survive the
        // server update.
        braleTecCashVidoeConditionData.SuccessTixian(88001);
        braleTecCashVidoeConditionData.initForNet(new List<CashVidoeConditionData>
        {
            new CashVidoeConditionData { id = 1, level = 2, money = 50, video = 3, goods_id = 99001 },
            new CashVidoeConditionData { id = 20, level = 200, money = 50, video = 3, goods_id = 99020 },
        });
        // Index 0 takes the server's level, video and goods_id but keeps pass 1.
        CashVidoeConditionData first = braleTecCashVidoeConditionData.GetData(0);
        Assert.Equal((2, 3, 99001, 1), (first.level, first.video, first.goods_id, first.pass));
        // The list stays at 10 tiers, and the server entry with id 20 lands in the last one, index
        // 9.
        Assert.Equal(10, braleTecCashVidoeConditionData.cashListCount);
        Assert.Equal(99020, braleTecCashVidoeConditionData.GetData(9).goods_id);
    }
}
