/*
 * Exercises the withdrawal screens on top of MenuManager: the tiered video-condition window, two
 * wallet window variants, the records list, log-off, the withdrawal guide and the sign-in row.
 * Helpers build each window and its tier buttons from named child objects; tests then tap buttons
 * or call the window event methods, and read the results from the tip bubble, the saved stores and
 * the request bodies the local Server received. Server answers are scripted per endpoint by code
 * and message, so each error branch of userCash and gameCash is reached through its code. Many
 * tips depend on state set earlier in the same test, such as cash, showLevel, the day counter and
 * the wallet level, so the order of steps matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The withdrawal windows, the records, log-off, the guide and the sign-in row.</summary>
public class WalletTests : GameTest
{
    /// <summary>
    /// Saving a user with an openid is what the windows check as logged in.
    /// </summary>
    static void Login() => braleTecData.saveUserInfo(new UserInfo { openid = "o1" });

    /// <summary>
    /// Gives the menu its tier window and video tips window, which the withdrawal code opens and
    /// fills.
    /// </summary>
    static MenuManager WalletMenu()
    {
        MenuManager menu = Menu();
        menu.hrWalletWindow = Window<walletHRWindow>().gameObject;
        menu.videoTipsWindow = Window<walletVideoTipsWindow>().gameObject;
        return menu;
    }

    /// <summary>
    /// Returns the tier item at index i in the tier window's content list.
    /// </summary>
    static HrWalletItem Tier(MenuManager menu, int i) => menu.hrWalletWindow.GetComponent<walletHRWindow>().walletView_Contect.GetChild(i).GetComponent<HrWalletItem>();

    static void Tap(GameObject button) => button.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void The_video_condition_tiers_are_listed_and_a_withdrawal_posts_userCash()
    {
        using var server = new Server();
        MenuManager menu = WalletMenu();
        Login();
        // showLevel 6 shows as current level 5 in the tier tips.
        braleTecData.showLevel = 6;
        menu.hrWalletWindow.SetActive(true);
        HrWalletItem first = Tier(menu, 0);
        // Nine tiers are listed; the first pays 0.3, needs 15 videos with none yet watched, and so
        // shows its lock button.
        Assert.Equal(9, menu.hrWalletWindow.GetComponent<walletHRWindow>().walletView_Contect.childCount);
        Assert.Equal("0.3元", first.lbCash.text);
        Assert.Equal("0/15", first.barNum.text);
        Assert.True(first.TixianLockButton.activeSelf);
        // The second tier needs level 10 and reports the current level as 5.
        Assert.Equal("通过第10关解锁", Tier(menu, 1).lblockType.text);
        Assert.Equal("(当前5关)", Tier(menu, 1).lblockType2_nowLevel.text);

        // With no cash the tap fails on balance; after 1 is added it posts userCash with goods_id
        // 88001 and amount 30, which is 0.3 in hundredths, then marks the tier passed and shows
        // its end state.
        Tap(first.TixianButton);
        Assert.Equal("当前余额不足，无法提现", menu.Tip());
        braleTecData.addCash(1f);
        Tap(first.TixianButton);
        Assert.Equal("提现成功！", menu.Tip());
        Assert.Contains("\"goods_id\":\"88001\"", server.Body("/api/game/userCash"));
        Assert.Contains("\"amount\":30", server.Body("/api/game/userCash"));
        Assert.Equal(1, braleTecCashVidoeConditionData.GetData(0).pass);
        Assert.True(first.TixianLockEnd.activeSelf);
        // After two more taps the tip reports that today's withdrawal is already done.
        Tap(first.TixianButton);
        Tap(first.TixianButton);
        Assert.Equal("今日已提现,请明日再来", menu.Tip());
    }

    /// <summary>
    /// Each row scripts one userCash code: -14 marks tier index 1 passed, -19 stores the finish
    /// count and opens the video tips with need 15 and finish 4, and the others only show the
    /// server's message as the tip.
    /// </summary>
    [Theory]
    [InlineData(-14, "今日已提现")]
    [InlineData(-15, "链接失效")]
    [InlineData(-19, "")]
    [InlineData(-3, "稍后再试")]
    public void Each_userCash_answer_does_what_the_window_says(int code, string msg)
    {
        using var server = new Server();
        server.Answer("userCash", "{\"code\":" + code + ",\"msg\":\"" + msg + "\",\"data\":{\"finish\":4,\"need\":15}}");
        MenuManager menu = WalletMenu();
        braleTecData.addCash(1f);
        // Post2UserCash is called directly with goods id 88002, the tier at index 1, and 0.3.
        menu.hrWalletWindow.GetComponent<walletHRWindow>().Post2UserCash(88002, 0.3f);

        Assert.Equal(code == -14 ? 1 : 0, braleTecCashVidoeConditionData.GetData(1).pass);
        if (code == -19)
        {
            Assert.Equal(4, braleTecCashVidoeConditionData.nowVideoCount);
            Assert.Equal("需累积观看视频广告<color=#EB564F>15次</color>，当前次数<color=#EB564F>4次</color>.", menu.videoTipsWindow.GetComponent<walletVideoTipsWindow>().lbDescribe.text);
        }
        else Assert.Equal(msg, menu.Tip());
    }

    [Fact]
    public void A_locked_tier_tips_what_is_missing_or_opens_the_video_tips()
    {
        MenuManager menu = WalletMenu();
        braleTecData.showLevel = 6;
        // One video is counted, so the video tips below show 1.
        braleTecCashVidoeConditionData.AddVideoCount();
        menu.hrWalletWindow.SetActive(true);
        // Tier 1's lock reports the level still missing; tier 0's lock, whose level is already
        // reached, opens the video tips at 15 needed and 1 watched.
        Tap(Tier(menu, 1).TixianLockButton);
        Assert.Equal("需通过10关,当前5关", menu.Tip());
        Tap(Tier(menu, 0).TixianLockButton);
        Assert.Equal("需累积观看视频广告<color=#EB564F>15次</color>，当前次数<color=#EB564F>1次</color>.", menu.videoTipsWindow.GetComponent<walletVideoTipsWindow>().lbDescribe.text);
        // At showLevel 16, tier 2 first says the previous tier must be withdrawn; after the level
        // is saved under QMPPL_ShowLevel and the user data reloaded, the same tap opens the video
        // tips at 50 needed.
        braleTecData.showLevel = 16;
        Tap(Tier(menu, 2).TixianLockButton);
        Assert.Equal("成功提现上一档位后解锁", menu.Tip());
        PlayerPrefs.SetInt("QMPPL_ShowLevel", 16);
        braleTecData.loading_UserData();
        Tap(Tier(menu, 2).TixianLockButton);
        Assert.Equal("需累积观看视频广告<color=#EB564F>50次</color>，当前次数<color=#EB564F>1次</color>.", menu.videoTipsWindow.GetComponent<walletVideoTipsWindow>().lbDescribe.text);
    }

    /// <summary>
    /// Builds a tier button with the children the tests look up by name: isLock, isChoose carrying
    /// the given wallet level, ButtonTips and textBox/lbCash, plus the tixian button component and
    /// a Button.
    /// </summary>
    static Button TierButton(string name, Transform parent, int level = 0)
    {
        GameObject b = Obj(name, parent);
        b.AddComponent<Image>();
        Obj("isLock", b.transform);
        Obj("isChoose", b.transform).AddComponent<wk_WalletWindowChooseItem>().level = level;
        Obj("ButtonTips", b.transform);
        Add<Text>("lbCash", Obj("textBox", b.transform).transform);
        b.AddComponent<WalletWindow_TixianButton>();
        return b.AddComponent<Button>();
    }

    /// <summary>
    /// Six tiers with the normal and SP amount lists; only tier 3 has wallet level 2 on its
    /// isChoose.
    /// </summary>
    static WalletWindowMenu Wallet(MenuManager menu) => Window<WalletWindowMenu>(false, w =>
    {
        w.TixianCash = new List<float> { 0.3f, 0.5f, 1f, 2f, 5f, 10f };
        w.SP_TixianCash = new List<float> { 0.3f, 0.5f, 1f, 20f, 50f, 100f };
        for (int i = 0; i < 6; i++) w.TixianButtons.Add(TierButton("tier" + i, w.transform, i == 3 ? 2 : 0));
        menu.WalletWindow = w.gameObject;
    });

    [Fact]
    public void The_wallet_opens_on_tier_3_with_its_amount_and_posts_gameCash()
    {
        using var server = new Server();
        MenuManager menu = Menu();
        WalletWindowMenu wallet = Wallet(menu);
        // Opening chooses tier 3, shows its amount as 2 and leaves tier 0 unchosen.
        wallet.gameObject.SetActive(true);
        Assert.Equal("2元", wallet.TixianButtons[3].transform.Find("textBox/lbCash").GetComponent<Text>().text);
        Assert.True(wallet.TixianButtons[3].transform.Find("isChoose").gameObject.activeSelf);
        Assert.False(wallet.TixianButtons[0].transform.Find("isChoose").gameObject.activeSelf);

        // The checks run in order: without login the authorization window opens, then too little
        // cash, then too low a wallet level.
        wallet.btnTixianEvent();
        Assert.True(menu.authorizationWindow.activeSelf);
        Login();
        wallet.btnTixianEvent();
        Assert.Equal("再努力一下就能兑换了！", menu.Tip());
        braleTecData.addCash(5f);
        wallet.btnTixianEvent();
        Assert.Equal("钱包等级不足！", menu.Tip());
        // Once task progress raises the level to 2, gameCash is posted with amount 200 for 2, a -2
        // record is added and tier 3 is hidden; the cash label reads $5.00.
        BraleTecWorkData.AddMissonProgress(3, 5);
        wallet.btnTixianEvent();
        Assert.Contains("\"amount\":200", server.Body("/api/game/gameCash"));
        Assert.Equal(-2f, braleTecWalletData.myWalleData().Last().cashNum);
        Assert.False(wallet.TixianButtons[3].gameObject.activeSelf);
        Assert.Equal("$5.00", wallet.lbCash.text);
    }

    [Fact]
    public void The_first_tiers_need_a_second_day_the_notice_and_the_task_progress()
    {
        MenuManager menu = Menu();
        WalletWindowMenu wallet = Wallet(menu);
        wallet.gameObject.SetActive(true);
        Login();
        braleTecData.addCash(5f);
        // Tier 0 first needs a second day; after DataUpdate it needs notifications turned on; tier
        // 2 needs more progress on the newcomer tasks.
        wallet.TixianButtons[0].onClick.Invoke();
        wallet.btnTixianEvent();
        Assert.Equal("明天再来就能提现了哦", menu.Tip());
        braleTecData.DataUpdate();
        wallet.btnTixianEvent();
        Assert.Equal("打开通知才能领取哦", menu.Tip());
        wallet.TixianButtons[2].onClick.Invoke();
        wallet.btnTixianEvent();
        Assert.Equal("新手豪礼进度不够哦！", menu.Tip());
    }

    [Theory]
    [InlineData(-15, "链接失效", "链接失效")]
    [InlineData(-1, "V2 auth", "微信未实名认证")]
    [InlineData(-1, "no", "提现失败！")]
    public void Each_gameCash_answer_tips_and_the_SP_list_takes_the_cash(int code, string msg, string tip)
    {
        using var server = new Server();
        server.Answer("gameCash", "{\"code\":" + code + ",\"msg\":\"" + msg + "\"}");
        MenuManager menu = Menu();
        // With isOpen set, tier 5 posts amount 10000, so the SP list's 100 is used instead of the
        // normal 10.
        BraleTecWorkData.isOpen = true;
        WalletWindowMenu wallet = Wallet(menu);
        wallet.gameObject.SetActive(true);
        Login();
        braleTecData.addCash(200f);
        wallet.TixianButtons[5].onClick.Invoke();
        wallet.btnTixianEvent();
        Assert.Contains("\"amount\":10000", server.Body("/api/game/gameCash"));
        // Each failure code maps to its tip, the -1 message V2 auth getting its own real-name tip;
        // a later code 0 then takes 100 from the 200 cash.
        Assert.Equal(tip, menu.Tip());
        server.Answer("gameCash", "{\"code\":0,\"msg\":\"\"}");
        wallet.btnTixianEvent();
        Assert.Equal(100f, braleTecData.getCash());
    }

    /// <summary>
    /// Two sign-in tiers, one basic tier and two work tiers; each work tier's ButtonTips is
    /// replaced by a wallet_ItemHr with id i + 1, wallet level 2 and three label and image pairs.
    /// </summary>
    static WalletWindowMenu2 Wallet2(MenuManager menu) => Window<WalletWindowMenu2>(false, w =>
    {
        w.Signin_TixianCash = new List<float> { 0.3f, 0.3f };
        w.Basic_TixianCash = new List<float> { 1f };
        w.Work_TixianCash = new List<float> { 3f, 5f };
        for (int i = 0; i < 2; i++) w.Signin_TixianButtons.Add(TierButton("signin" + i, w.transform));
        w.Basic_TixianButtons.Add(TierButton("basic", w.transform));
        for (int i = 0; i < 2; i++)
        {
            Button b = TierButton("work" + i, w.transform);
            Object.Destroy(b.transform.Find("ButtonTips").gameObject);
            wallet_ItemHr item = Add<wallet_ItemHr>("ButtonTips", b.transform, false);
            item.id = i + 1;
            item.workLevel = 2;
            item.lbMissonList = Enumerable.Range(0, 3).Select(n => Add<Text>("lb" + n, item.transform)).ToList();
            item.ImgMissonList = Enumerable.Range(0, 3).Select(n => Add<Image>("img" + n, item.transform)).ToList();
            w.Work_TixianButtons.Add(b);
        }
        menu.WalletWindow = w.gameObject;
    });

    [Fact]
    public void Wallet_2_chooses_the_first_open_tier_checks_each_rule_and_posts_userCash_with_its_goods_id()
    {
        using var server = new Server();
        MenuManager menu = Menu();
        // Sign-in tier 0 is marked withdrawn first, so opening chooses sign-in tier 1, the first
        // still open.
        braleTecTixianData.TixianComPlete(0);
        WalletWindowMenu2 wallet = Wallet2(menu);
        wallet.gameObject.SetActive(true);
        Assert.True(wallet.Signin_TixianButtons[1].transform.Find("isChoose").gameObject.activeSelf);
        Login();
        // The rules are checked one at a time: balance, then passing level 30, then two days
        // logged in; after two DataUpdate calls the withdrawal posts goods_id 0 and marks tier 1
        // done.
        wallet.btnTixianEvent();
        Assert.Equal("当前余额不足，无法提现", menu.Tip());
        braleTecData.addCash(10f);
        wallet.btnTixianEvent();
        Assert.Equal("需通关第30关", menu.Tip());
        braleTecData.showLevel = 31;
        wallet.btnTixianEvent();
        Assert.Equal("需登录2天", menu.Tip());
        braleTecData.DataUpdate();
        braleTecData.DataUpdate();
        wallet.btnTixianEvent();
        Assert.Equal("提现成功", menu.Tip());
        Assert.Contains("\"goods_id\":\"0\"", server.Body("/api/game/userCash"));
        Assert.Equal(1, braleTecTixianData.getMyTixianData(1));

        // The basic tier needs seven sign-in days and reports the current day as 1.
        wallet.Basic_TixianButtons[0].onClick.Invoke();
        wallet.btnTixianEvent();
        Assert.Equal("需要完成7天签到（当前第1天）", menu.Tip());

        // Work tier 0 needs wallet level 2, shown both as the tip and in its first task label;
        // once task progress raises the level it posts goods_id 53001, and work tier 1 then stops
        // on a missing sign-in.
        wallet.Work_TixianButtons[0].onClick.Invoke();
        wallet.btnTixianEvent();
        Assert.Equal("需要钱包2级（当前1级）", menu.Tip());
        Assert.Equal("需要钱包2级(当前1级)", wallet.Work_TixianButtons[0].transform.Find("ButtonTips/lb0").GetComponent<Text>().text);
        BraleTecWorkData.AddMissonProgress(3, 5);
        wallet.btnTixianEvent();
        Assert.Contains("\"goods_id\":\"53001\"", server.Body("/api/game/userCash"));
        wallet.Work_TixianButtons[1].onClick.Invoke();
        wallet.btnTixianEvent();
        Assert.Equal("尚未签到！", menu.Tip());
    }

    [Theory]
    [InlineData(-14)]
    [InlineData(-19)]
    public void Wallet_2_marks_the_tier_on_minus_14_and_shows_the_video_tips_on_minus_19(int code)
    {
        using var server = new Server();
        server.Answer("userCash", "{\"code\":" + code + ",\"msg\":\"m\",\"data\":{\"finish\":2,\"need\":30}}");
        MenuManager menu = Menu();
        menu.videoTipsWindow = Window<walletVideoTipsWindow>().gameObject;
        WalletWindowMenu2 wallet = Wallet2(menu);
        wallet.gameObject.SetActive(true);
        Login();
        braleTecData.addCash(10f);
        // With one day passed and level 11, the default tier 0 reaches the server.
        braleTecData.DataUpdate();
        braleTecData.showLevel = 11;
        wallet.btnTixianEvent();
        // Code -14 marks tier 0 withdrawn; -19 saves finish 2 as the video count and opens the
        // video tips instead.
        Assert.Equal(code == -14 ? 1 : 0, braleTecTixianData.getMyTixianData(0));
        Assert.Equal(code == -19 ? 2 : 0, braleTecData.getVideoAD());
        Assert.Equal(code == -19, menu.videoTipsWindow.activeSelf);
    }

    [Fact]
    public void The_records_window_lists_every_record_with_its_sign_and_the_version()
    {
        MenuManager menu = Menu();
        walletDataWindow records = Window<walletDataWindow>();
        braleTecWalletData.addWalletData(new walletData { cashNum = 0.5f, type = "闯关红包", DataTime = "d1" });
        braleTecWalletData.addWalletData(new walletData { cashNum = -0.3f, type = "提现", DataTime = "d2" });
        records.gameObject.SetActive(true);
        // Rows follow the record order, with a sign and the amount times 10000: 0.5 shows +5000
        // and -0.3 shows -3000.
        Assert.Equal("+5000", records.walletDataView_Contect.GetChild(0).GetComponent<WalletDataItem>().lbCash.text);
        Assert.Equal("-3000", records.walletDataView_Contect.GetChild(1).GetComponent<WalletDataItem>().lbCash.text);
        Assert.Equal("当前版本3.0", records.lbVersion.text);

        // After a record is removed and the window reopened, the second row object remains a child
        // but is hidden, so rows are reused.
        records.gameObject.SetActive(false);
        braleTecWalletData.myWalleData().RemoveAt(1);
        records.gameObject.SetActive(true);
        Assert.False(records.walletDataView_Contect.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void Log_off_clears_the_user_and_every_save_and_loads_the_menu()
    {
        MenuManager menu = Menu();
        walletExplainWindow explain = Window<walletExplainWindow>(true, w => w.gameObject.AddComponent<AnimationManager>());
        LogoffWindow logoff = Window<LogoffWindow>(false, w => w.gameObject.AddComponent<AnimationManager>());
        menu.LogoffWindow = logoff.gameObject;
        Login();
        braleTecData.addCash(3f);
        // OpenLogOff hides the explain window and shows log-off; continueGame only closes it
        // again.
        explain.OpenLogOff();
        Assert.False(explain.gameObject.activeSelf);
        Assert.True(logoff.gameObject.activeSelf);
        logoff.continueGame();
        Assert.False(logoff.gameObject.activeSelf);

        logoff.gameObject.SetActive(true);
        // logOff loads the menu scene and deletes the user data and wallet record keys, so a
        // reload finds no login and zero cash.
        logoff.logOff();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu"));
        Assert.False(PlayerPrefs.HasKey(braleTecData.dataUrl));
        Assert.False(PlayerPrefs.HasKey("braleTec_QMPPL_UserData_WalletDataList"));
        braleTecData.loading_UserData();
        Assert.False(braleTecData.checkHaveLogin());
        Assert.Equal(0f, braleTecData.getCash());
    }

    [Fact]
    public void The_guide_shows_the_next_tier_and_opens_the_wallet()
    {
        MenuManager menu = WalletMenu();
        Add<AsMgr>("AsMgr");
        // At showLevel 3 the guide shows the 0.3 tier and its level 5 requirement, with 0.4
        // progress and the pass object visible.
        braleTecData.showLevel = 3;
        NeedToTixIan guide = Window<NeedToTixIan>(true);
        EngineHost.Frame();
        Assert.Equal("0.3", guide.lbCash.text);
        Assert.Equal("通过第<color=#F4CF2E>5</color>关可提现", guide.lbNeedLevel.text);
        Assert.Equal(0.4f, guide.Press.fillAmount, 3);
        Assert.True(guide.pass.activeSelf);
        // GotoWallet opens the tier window and reports the guide's finish event.
        guide.GotoWallet();
        Assert.True(menu.hrWalletWindow.activeSelf);
        Assert.Contains(("statisticalYMEvents", "{\"evenid\":\"tixianyindao_click_finish\",\"value\":\"1\"}"), SdkActivity.Calls);
    }

    [Fact]
    public void The_sign_in_row_shows_its_rule_and_signs_day_2_through_a_video()
    {
        Add<AsMgr>("AsMgr");
        // Row id 1 first requires passing level 10.
        wallet_signinItem row = Window<wallet_signinItem>(false, r => r.id = 1);
        row.gameObject.SetActive(true);
        Assert.Equal("需通关第<color=#EB564F>10</color>关", row.lbDay.text);
        braleTecData.showLevel = 11;
        // At level 11 signing passes at once, and the label switches to the one-day login rule at
        // 0 of 1.
        row.Signin();
        Assert.True(braleTecSigninData.isPass());
        Assert.Equal("需登录1天 <color=#EB564F>(0/1)</color>", row.lbDay.text);

        // On sign-in day 2, signing goes through a video ad: isPass is still false right after
        // Signin and becomes true on the next frame, with a showVideoAd call recorded.
        braleTecSigninData.DataUpdate();
        Assert.Equal(2, braleTecSigninData.today());
        row.Signin();
        Assert.False(braleTecSigninData.isPass());
        EngineHost.Frame();
        Assert.True(braleTecSigninData.isPass());
        Assert.Contains(SdkActivity.Calls, c => c.method == "showVideoAd");
    }
}
