/*
 * Tests for the main screen: the level-complete window, the queue of red-packet requests, the
 * header bar, the daily task list and the new-player packet. Each test builds the scene objects it
 * needs with the helpers declared here, drives the windows by calling their handlers or invoking
 * button clicks, and steps simulated time through EngineHost. Results are read from the window
 * labels, the save data, the engine log and the recorded SDK calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Level complete, the red-packet queue, the header, the daily tasks and the new-player packet.</summary>
public class MainScreenTests : GameTest
{
    /// <summary>
    /// Counts the recorded SdkActivity calls whose method name matches, so a test can check how
    /// many ads or uploads a flow requested.
    /// </summary>
    static int Sent(string method) => SdkActivity.Calls.Count(c => c.method == method);

    /// <summary>
    /// Builds the objects a finished level needs: a SoundBase with an AudioSource and clips named
    /// hit and click, so the log entries read "PlayOneShot hit" or "PlayOneShot click", plus a
    /// mainscript holding the star count and an AsMgr.
    /// </summary>
    static void Core(int stars)
    {
        SoundBase sound = Add<SoundBase>("SoundBase");
        sound.gameObject.AddComponent<AudioSource>();
        sound.hit = new AudioClip { name = "hit" };
        sound.click = new AudioClip { name = "click" };
        Add<mainscript>("mainscript").stars = stars;
        Add<AsMgr>("AsMgr");
    }

    /// <summary>
    /// The level-complete window starts hidden and gets three star objects under it in display
    /// order.
    /// </summary>
    static GameWinWindow Win() => Window<GameWinWindow>(false, w => w.stars = new[] { Obj("star1", w.transform), Obj("star2", w.transform), Obj("star3", w.transform) });

    [Fact]
    public void Level_complete_shows_the_reward_a_star_per_hit_and_doubles_through_a_video()
    {
        MenuManager menu = Menu();
        Core(2);
        GameWinWindow win = Win();
        win.gameObject.SetActive(true);

        // The slice drops the 7-character prefix and the trailing unit, so a tip of "领取后可获得:0.85元"
        // gives 0.85.
        float reward = float.Parse(win.lbTips.text[7..^1]);
        Assert.InRange(reward, 0.7f, 1f);
        // The double-cash label shows the reward times 10000 with no decimals, so 0.85 is shown as
        // "8500".
        Assert.Equal((reward * 10000).ToString("0"), win.lbDoubleCash.text);
        Assert.Equal(1, braleTecDayMissonData.GetDay_MissonData(0, "tiaozhan"));
        Assert.False(win.btnClose.activeSelf);
        // The close button stays hidden until 3 seconds of simulated time have passed.
        EngineHost.Seconds(3f);
        Assert.True(win.btnClose.activeSelf);

        // Stars start hidden after the animation ends; after 1.1 seconds the first two of three
        // are lit for stars = 2, each with its own hit sound.
        win.OnAnimationFinished();
        Assert.False(win.stars[0].activeSelf);
        EngineHost.Seconds(1.1f);
        Assert.Equal(new[] { true, true, false }, win.stars.Select(s => s.activeSelf));
        Assert.Equal(2, EngineHost.Log.Count(l => l == "AudioSource.PlayOneShot hit"));
        Assert.Equal(225f, win.redPackBG.transform.localPosition.y);

        win.doubleGetCash();
        // Two frames pass before the credited cash is checked.
        EngineHost.Frames(2);
        // The amount credited equals the reward shown in the tip, compared to 3 decimal places.
        Assert.Equal(reward, braleTecData.getCash(), 3);
        Assert.Equal("闯关红包", braleTecWalletData.myWalleData().Last().type);
        Assert.True(menu.cashWindow.activeSelf);
        Assert.False(win.gameObject.activeSelf);
        // Showing and hiding the window four times must give at least one tip other than exactly 1
        // yuan.
        Assert.Contains(Enumerable.Range(0, 4).Select(_ => { win.gameObject.SetActive(true); win.gameObject.SetActive(false); return win.lbTips.text; }).ToList(), t => t != "领取后可获得:1元");
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Taking_the_base_reward_or_a_white_bag_goes_back_to_the_map_one_level_on(bool whiteBag)
    {
        MenuManager menu = Menu();
        Core(3);
        GameWinWindow win = Win();
        // With the white-bag flag set, simply showing the window is expected to finish the level,
        // so the base handler is only called when the flag is off.
        braleTecCommonData.isBraletec_WhiteBag = whiteBag;
        win.gameObject.SetActive(true);
        if (!whiteBag) win.baseGetCash();

        Assert.Contains("AudioSource.PlayOneShot click", EngineHost.Log);
        Assert.True(menu.Loading.activeSelf);
        // Level 1 advances to 2 both in memory and in the saved QMPPL_ShowLevel key.
        Assert.Equal(2, braleTecData.showLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("QMPPL_ShowLevel"));
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Each_queued_red_packet_pays_through_its_own_ad_rule()
    {
        MenuManager menu = Menu();
        Add<AsMgr>("AsMgr");
        GetRedPackCash red = Window<GetRedPackCash>();
        menu.redPackCashWindow = red.gameObject;
        // The first request has a cashNum of 0 but is expected to pay popoCash, which the opening
        // tip shows as 0.50.
        braleTecCommonData.popoCash = 0.5f;
        braleTecData.addPopoRedPack(1);
        foreach (var (name, cash) in new[] { ("领红包", 0f), ("泡泡红包", 0.3f), ("评分_GOOD", 0.2f), ("评分_GREAT", 0.1f) })
            braleTecCommonData.myOpenRedPackWindowData.Add(new OpenRedPackWindowData { name = name, cashNum = cash });

        red.gameObject.SetActive(true);
        Assert.Equal("领取后可获得:0.50元", red.lbTips.text);
        // The window closes after each payout and must be shown again for the next queued request;
        // RunUntil returns false if it never closes.
        for (int i = 0; i < 4; i++)
        {
            if (i > 0) red.gameObject.SetActive(true);
            red.doubleGetCash();
            Assert.True(EngineHost.RunUntil(() => !red.gameObject.activeSelf));
        }
        EngineHost.Seconds(1f);

        // The total is 0.5 + 0.3 + 0.2 + 0.1 = 1.1, one payment per request in queue order.
        Assert.Equal(1.1f, braleTecData.getCash(), 3);
        Assert.Equal(new[] { "领红包", "泡泡红包", "评分_GOOD", "评分_GREAT" }, braleTecWalletData.myWalleData().Select(w => w.type));
        // Across the four requests only one rewarded video and two interstitials are expected.
        Assert.Equal(1, Sent("showVideoAd"));
        Assert.Equal(2, Sent("showInterstitialAd"));
        Assert.Equal(4, braleTecQuickRedPackData.GetQuickRedPackTime());
        // The one bubble packet added earlier is used up by the payout.
        Assert.Equal(0, braleTecData.GetPopoRedPack());
        Assert.True(menu.cashWindow.activeSelf);
    }

    [Theory]
    [InlineData("pass")]
    [InlineData("Fail")]
    public void Closing_opens_the_next_request_then_the_level_end_window(string gameType)
    {
        MenuManager menu = Menu();
        GameEvent events = Add<GameEvent>("GameEvent");
        events.winWindow = Obj("GameWinWindow", null, false);
        events.failWindow = Obj("MenuFailed", null, false);
        GetRedPackCash red = Window<GetRedPackCash>();
        menu.redPackCashWindow = red.gameObject;
        // gameType is compared case-sensitively: "pass" leads to the win window and "Fail" to the
        // failure window.
        braleTecCommonData.gameType = gameType;
        braleTecCommonData.myOpenRedPackWindowData.Add(new OpenRedPackWindowData { name = "评分_GOOD", cashNum = 0.2f });
        braleTecCommonData.myOpenRedPackWindowData.Add(new OpenRedPackWindowData { name = "评分_GREAT", cashNum = 0.3f });

        red.gameObject.SetActive(true);
        // Taking the first request keeps the window open and moves on to the second, whose 0.30
        // reward is shown.
        red.baseGetCash();
        Assert.True(red.gameObject.activeSelf);
        Assert.Equal("领取后可获得:0.30元", red.lbTips.text);
        // With the queue empty, closing hides the window and opens the level-end window for
        // gameType.
        red.baseGetCash();
        Assert.False(red.gameObject.activeSelf);
        Assert.Equal(gameType == "pass", events.winWindow.activeSelf);
        Assert.Equal(gameType == "Fail", events.failWindow.activeSelf);
    }

    /// <summary>
    /// The header is built shown, with the bottom-panel buttons placed where the test looks them up
    /// by path, and a TopCashUIMgr whose gain item starts hidden and carries its own Text label.
    /// </summary>
    static UIUserInfo Header() => Window<UIUserInfo>(true, u =>
    {
        GameObject panel = Obj("BottomPanel", u.transform);
        foreach (string b in new[] { "btnSignin", "btnQuickRedPack", "btnWorking", "btnShare" }) Obj(b, panel.transform);
        TopCashUIMgr top = u.TopCashUI.AddComponent<TopCashUIMgr>();
        top.item = Obj("item", u.TopCashUI.transform, false);
        top.lbCash = top.item.AddComponent<Text>();
    });

    [Fact]
    public void The_header_shows_the_player_downloads_and_keeps_the_avatar_and_takes_the_offline_time()
    {
        // A local PNG copy serves as the avatar URL; its cached copy is named by the MD5 of the
        // URL and deleted first, so finding it later proves a download.
        string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        File.Copy(Path.Combine(Application.dataPath, "Resources/png/missonItem/misson_tips1.png"), png);
        string url = new Uri(png).AbsoluteUri;
        string saved = Application.dataPath + "/RaccoonRescue/Resources/png/DownloadPng/" + NetMgr.GetMD5(url) + ".png";
        if (File.Exists(saved)) File.Delete(saved);
        braleTecData.saveUserInfo(new UserInfo { openid = "o1", nickName = "小明", headImgUrl = url });
        braleTecData.addCash(0.25f);
        braleTecFuliData.resetFuliWaitTime();
        // An exit time 100 seconds ago is expected to come off the bonus wait, leaving between 499
        // and 501 seconds.
        PlayerPrefs.SetString("DateOfExit", DateTime.Now.AddSeconds(-100).ToString());
        Menu();

        UIUserInfo header = Header();
        EngineHost.Frame();
        Assert.Equal("小明", header.userName.text);
        // Cash of 0.25 is shown times 10000 as "2500".
        Assert.Equal("2500", header.cashText.text);
        Assert.Equal("关卡:第1关", header.lbLevel.text);
        Assert.Equal("剩余5次", header.lbRedPack_TimeTips.text);
        Assert.True(header.signin_RedPoint.activeSelf);
        Assert.False(header.rewardClick_RedPoint.activeSelf);
        Assert.InRange(braleTecFuliData.GetFuli_waitTime(), 499f, 501f);
        Assert.False(header.btnSound.activeSelf);
        Assert.False(header.transform.Find("BottomPanel/btnShare").gameObject.activeSelf);
        Assert.True(header.transform.Find("BottomPanel/btnSignin").gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => header.user_Head.sprite != null));
        Assert.True(File.Exists(saved));
        // The sound button appears only after half a second.
        EngineHost.Seconds(0.5f);
        Assert.True(header.btnSound.activeSelf);

        // With the sprite cleared, SetUserInfo must set a sprite again straight away, unlike the
        // first load, which needed RunUntil.
        header.user_Head.sprite = null;
        header.SetUserInfo();
        Assert.Equal(1, header.user_Head.sprite.texture.width);
        File.Delete(png);
    }

    [Fact]
    public void Each_header_button_opens_its_window_or_tips_why_not()
    {
        MenuManager menu = Menu();
        UIUserInfo header = Header();
        header.gotoWallatWindow();
        header.gotoSigninWindow();
        header.gotoNewPalyerWindow();
        header.gotoZhuanPan();
        header.gotoMiniWallet();
        header.gotoNeidao();
        header.gotoChooseLevel();
        header.gotoClickReward();
        foreach (GameObject w in new[] { menu.WalletWindow, menu.signinWindow, menu.NewPlayerGift, menu.turnTableWindow, menu.miniWalletWindow, menu.NeiDaoWindow, menu.ClickRewardWindow })
            Assert.True(w.activeSelf);
        // The level chooser is expected to stay hidden after gotoChooseLevel, unlike the other
        // seven windows.
        Assert.False(menu.chooseLevelWindow.activeSelf);

        braleTecFuliData.resetFuliWaitTime();
        header.gotoClickReward();
        Assert.Equal("活动尚未开始", menu.Tip());
        // After the wait is reset the bonus is not yet open; after three uses it is closed until
        // the next day.
        for (int i = 0; i < 3; i++) braleTecFuliData.DelFuliTime();
        header.gotoClickReward();
        Assert.Equal("请明天再来", menu.Tip());

        // The quick red packet goes through the red-packet window as a single queued request whose
        // popoCash falls between 0.7 and 1.
        header.gotoQuickRedPack();
        Assert.True(menu.redPackCashWindow.activeSelf);
        Assert.Equal("领红包", braleTecCommonData.myOpenRedPackWindowData.Single().name);
        Assert.InRange(braleTecCommonData.popoCash, 0.7f, 1f);
    }

    [Fact]
    public void Gains_are_added_and_shown_together_after_the_last()
    {
        Menu();
        UIUserInfo header = Header();
        EngineHost.Frame();
        // The second gain comes 3 frames after the first; the shared item stays hidden until 0.25
        // seconds after the last gain and then shows both together, 0.02 times 10000 as "+200".
        header.ShowAddTopCash(0.01f);
        EngineHost.Frames(3);
        header.ShowAddTopCash(0.01f);
        Assert.False(header.TopCashUI.GetComponent<TopCashUIMgr>().item.activeSelf);
        EngineHost.Seconds(0.25f);
        Assert.Equal("+200", header.TopCashUI.GetComponent<TopCashUIMgr>().lbCash.text);
        Assert.True(header.TopCashUI.GetComponent<TopCashUIMgr>().item.activeSelf);
        Assert.Equal(0.02f, braleTecData.getCash());
    }

    /// <summary>
    /// The task window gets seven day tabs, each with a Button and an isChoose marker, plus a
    /// LevelsMap with three levels for the pass-level task to count.
    /// </summary>
    static NewPlayerGift Tasks() => Window<NewPlayerGift>(true, g =>
    {
        g.btnDayList = new System.Collections.Generic.List<btnDay>();
        for (int i = 0; i < 7; i++)
        {
            btnDay tab = Add<btnDay>("day" + (i + 1), g.transform);
            tab.gameObject.AddComponent<Button>();
            tab.isChoose = Obj("isChoose", tab.transform);
            g.btnDayList.Add(tab);
        }
        LevelsMap map = Add<LevelsMap>("LevelsMap");
        for (int i = 1; i <= 3; i++) Add<MapLevel>("Level" + i, map.transform);
    });

    /// <summary>
    /// Returns the task row at position i in the list's content.
    /// </summary>
    static UIMissonItem Row(NewPlayerGift tasks, int i) => tasks.MissonView_Contect.GetChild(i).GetComponent<UIMissonItem>();

    [Fact]
    public void Today_tasks_are_listed_from_the_prefab_with_tabs_that_do_not_open_tomorrow()
    {
        MenuManager menu = Menu();
        // Three stars on level 1 make the pass-three-levels task read "1/3".
        PlayerPrefs.SetInt("Level.001.StarsCount", 3);
        NewPlayerGift tasks = Tasks();
        EngineHost.Frame();

        Assert.Equal(3, tasks.MissonView_Contect.childCount);
        Assert.Equal("通关3关", Row(tasks, 0).lbTips.text);
        Assert.Equal("1/3", Row(tasks, 0).lbSbr.text);
        Assert.Equal("3/5", Row(tasks, 1).lbSbr.text);
        Assert.True(Row(tasks, 2).btnVideo.gameObject.activeSelf);
        Assert.True(tasks.btnDayList[0].isChoose.activeSelf);

        // The second tab is tomorrow, so clicking it only shows a tip, and moving left from day 0
        // stays on day 0.
        tasks.btnDayList[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("活动未开始", menu.Tip());
        tasks.switchDayMissonData_LR(false);
        Assert.Equal(0, tasks.day);

        // 35 points of progress are shown in the label and fill 0.38 of the bar.
        braleTecData.addMissonSpeed(35);
        EngineHost.Frame();
        Assert.Equal("提现进度：35", tasks.lbProgress.text);
        Assert.Equal(0.38f, tasks.missonProgress.fillAmount, 3);
        Assert.Equal(1, braleTecData.getMissonPass(1));
    }

    [Fact]
    public void A_video_task_counts_each_video_is_claimed_once_and_expires_the_next_day()
    {
        MenuManager menu = Menu();
        menu.NewPlayerGift = Tasks().gameObject;
        Add<AsMgr>("AsMgr");
        EngineHost.Frame();
        NewPlayerGift tasks = menu.NewPlayerGift.GetComponent<NewPlayerGift>();
        UIMissonItem video = Row(tasks, 2);
        video.btnVideo.onClick.Invoke();
        EngineHost.Frame();
        Assert.Equal("1/2", video.lbSbr.text);
        // A gap of 1.1 seconds comes before the second video, after which the two-video task can
        // be claimed.
        EngineHost.Seconds(1.1f);
        video.btnVideo.onClick.Invoke();
        EngineHost.Frame();
        Assert.True(video.btnGetMisson.gameObject.activeSelf);

        video.btnGetMisson.onClick.Invoke();
        Assert.Equal("任务完成", menu.Tip());
        Assert.Equal(10, braleTecData.getMissonSpeed());
        Assert.True(video.btnStop.gameObject.activeSelf);
        Assert.True(braleTecData.isMissonPass(1, 3));

        // DataUpdate moves to the next day, so the first day's video task is then expired.
        braleTecData.DataUpdate();
        tasks.btnDayList[0].GetComponent<Button>().onClick.Invoke();
        video.btnVideo.onClick.Invoke();
        Assert.Equal("活动已过期", menu.Tip());
    }

    [Fact]
    public void Finish_tasks_open_the_wheel_the_bonus_or_a_quick_red_packet_when_their_checks_pass()
    {
        MenuManager menu = Menu();
        // Three DataUpdate calls advance the day, so the first three rows are the wheel, bonus and
        // quick red packet tasks.
        for (int i = 0; i < 3; i++) braleTecData.DataUpdate();
        menu.NewPlayerGift = Tasks().gameObject;
        EngineHost.Frame();
        NewPlayerGift tasks = menu.NewPlayerGift.GetComponent<NewPlayerGift>();
        UIMissonItem wheel = Row(tasks, 0), bonus = Row(tasks, 1), red = Row(tasks, 2);

        wheel.btnFinish.onClick.Invoke();
        Assert.True(menu.turnTableWindow.activeSelf);
        braleTecFuliData.resetFuliWaitTime();
        bonus.btnFinish.onClick.Invoke();
        Assert.Equal("活动尚未开始", menu.Tip());
        braleTecFuliData.delFuli_waitTime(600);
        bonus.btnFinish.onClick.Invoke();
        Assert.True(menu.ClickRewardWindow.activeSelf);
        red.btnFinish.onClick.Invoke();
        Assert.True(menu.redPackCashWindow.activeSelf);
        Assert.Equal("领红包", braleTecCommonData.myOpenRedPackWindowData.Single().name);
        // After five quick red packets the day's allowance is spent.
        for (int i = 0; i < 5; i++) braleTecQuickRedPackData.userQuickRedPackTime();
        red.btnFinish.onClick.Invoke();
        Assert.Equal("请明天再来", menu.Tip());
    }

    [Fact]
    public void The_new_player_packet_pays_66_records_uploads_and_moves_the_guide_on()
    {
        MenuManager menu = Menu();
        Add<AsMgr>("AsMgr");
        newPlayer_RedPackWindow packet = Window<newPlayer_RedPackWindow>();
        packet.gameObject.SetActive(true);
        // The hand hint shows only once the opening animation has finished.
        Assert.False(packet.HandTips.activeSelf);
        packet.OnAnimationFinished();
        Assert.True(packet.HandTips.activeSelf);

        packet.doubleGetCash();
        Assert.Equal(66f, braleTecData.getCash());
        Assert.Equal("新人红包", braleTecWalletData.myWalleData().Last().type);
        Assert.Equal(1, Sent("UploadforNewplay"));
        Assert.True(menu.cashWindow.activeSelf);
        // Claiming the packet moves the new-player guide to step 9 and uploads once.
        Assert.Equal(9, braleTecData.getNewPlayerGuide());
        Assert.False(packet.gameObject.activeSelf);
    }
}
