/*
 * Drives the start-up loading screen built by Start.BuildScene against a local Server and the
 * recorded SdkActivity calls. Tests script the server's answer per endpoint name, run the engine
 * until a condition holds, and then check the applied game settings, the daily reset, the SDK
 * calls made and the active scene. Other tests cover the two outcomes of the login button, the
 * agreement window, the reusable tip bubble on both the loading screen and the menu, and NetMgr's
 * post helpers and their signing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start-up screen, login, agreement, tip bubbles and the server API.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void Start_up_applies_the_server_settings_opens_a_new_day_and_waits_for_login()
    {
        using var server = new Server();
        // The answer sets click_reward 7, an interstitial open delay of 1.5 and one cash tier with
        // goods_id 90001, which the assertions below read back from the stores.
        server.Answer("gameSetting", @"{""code"":0,""data"":{""game_setting"":{""click_reward"":7,""interstitial_open_delay_time"":1.5,
            ""cash_condition_2"":[{""id"":1,""level"":4,""money"":40,""video"":6,""pass"":0,""goods_id"":90001}]},""timestemp"":1765756800000}}");
        // An old settings date makes this start a new day, so the task day moves to 1.
        braleTecCommonData.WriteSetData("1/1/2000");

        loading screen = Start.BuildScene();
        // Loading counts as finished once the progress background hides.
        Assert.True(EngineHost.RunUntil(() => !screen.progressBackground.activeSelf));

        // The engine log is joined into the failure message, so a missing settings request shows
        // what ran instead.
        Assert.True(server.Paths.Contains("/api/game/gameSetting"), string.Join("\n", EngineHost.Log));
        Assert.Equal(7, BraleTecADData.myData.MaxInterstitialProgress);
        Assert.Equal(1.5f, braleTecCommonData.interstitialOpenDelayTime);
        Assert.Equal(90001, braleTecCashVidoeConditionData.GetData(0).goods_id);
        Assert.Equal(1, braleTecData.getMissonDay());
        // Both the splash ad and the new-player upload are sent, the upload with the argument 0.
        Assert.Contains(("showSplashAd", "demo"), SdkActivity.Calls);
        Assert.Contains(("UploadforNewplay", "0"), SdkActivity.Calls);
        Assert.Equal(1f, screen.progress.fillAmount);
        Assert.False(screen.progressBackground.activeSelf);
        // With no saved user the agreement button shows and the game scene is not loaded.
        Assert.True(screen.btnAgreement.activeSelf);
        Assert.NotEqual("game", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(null)]
    [InlineData(@"{""code"":-3,""msg"":""busy""}")]
    public void Without_settings_the_local_date_is_kept_and_a_logged_in_player_goes_straight_in(string answer)
    {
        using var server = new Server();
        // A null answer points the client at a free port with nothing listening, so the request
        // fails; the other row answers with code -3. Either way the saved settings take today's
        // short date.
        if (answer == null) Server.Point("http://127.0.0.1:" + Server.FreePort());
        else server.Answer("gameSetting", answer);
        braleTecData.saveUserInfo(new UserInfo { openid = "o1" });

        loading screen = Start.BuildScene();
        // A saved openid sends the player straight into the game scene without showing
        // Authorization.
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "game"));

        Assert.Contains(System.DateTime.Now.ToShortDateString(), PlayerPrefs.GetString(braleTecCommonData.BaiscSetting_dataUrl));
        Assert.False(screen.Authorization.activeSelf);
    }

    [Fact]
    public void Login_saves_the_user_and_activates_the_game_scene_and_an_empty_answer_tips_failure()
    {
        loading screen = Start.BuildScene();
        EngineHost.RunUntil(() => !screen.progressBackground.activeSelf);
        // The normal wxLogin answer is kept so it can be put back after the first tap is answered
        // with an empty string through AsMgr.LoginCallBack.
        var login = SdkActivity.Answers["wxLogin"];
        SdkActivity.SetAnswer("wxLogin", "AsMgr", "LoginCallBack", "");
        screen.Authorization.GetComponent<Button>().onClick.Invoke();
        EngineHost.Frame();
        // An empty login answer shows the failure tip and saves no user.
        Assert.Equal("登陆失败，请重新登陆", screen.Tip());
        Assert.False(braleTecData.checkHaveLogin());

        SdkActivity.Answers["wxLogin"] = login;
        // Time advances 2.1 seconds before the second tap, the same span after which a tip bubble
        // goes idle.
        EngineHost.Seconds(2.1f);
        screen.Authorization.GetComponent<Button>().onClick.Invoke();
        EngineHost.Frame();
        // The restored answer logs in: the success tip shows, openid and inviteCode are saved, and
        // the game scene is active one frame later.
        Assert.Equal("授权成功", screen.Tip());
        Assert.Equal("o_test_openid", braleTecData.myUserInfo().openid);
        Assert.Equal("INV001", braleTecData.myUserInfo().inviteCode);
        EngineHost.Frame();
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The_agreement_opens_at_the_top_and_closes()
    {
        loading screen = Start.BuildScene();
        // The content is scrolled down first, so opening can be seen to reset its local y to 0.
        screen.agreementContent.localPosition = new Vector3(0, -800, 0);
        screen.OpenAgreementWindow();
        Assert.True(screen.agreementWindow.activeSelf);
        Assert.Equal(0f, screen.agreementContent.localPosition.y);
        screen.CloseAgreementWindow();
        Assert.False(screen.agreementWindow.activeSelf);
    }

    [Fact]
    public void A_tip_bubble_shows_its_text_goes_idle_and_is_reused()
    {
        loading screen = Start.BuildScene();
        MenuManager menu = Menu();
        // The same checks run on the loading screen and on the menu, each holding its bubble as
        // its first child.
        foreach (Transform host in new[] { screen.transform, menu.transform })
        {
            if (host == screen.transform) screen.ShowCommonNews("一"); else menu.ShowCommonNews("一");
            Assert.True(host.GetChild(0).gameObject.activeSelf);
            // After 2.1 seconds the bubble is inactive, and the next message reuses it instead of
            // adding a second child.
            EngineHost.Seconds(2.1f);
            Assert.False(host.GetChild(0).gameObject.activeSelf);
            if (host == screen.transform) screen.ShowCommonNews("二"); else menu.ShowCommonNews("二");
            Assert.Equal(1, host.childCount);
            Assert.Equal("二", host.GetChild(0).GetComponent<commonTips>().lbNews.text);
        }
    }

    [Fact]
    public void NetMgr_posts_and_hands_on_the_reply_or_runs_the_fail_callback()
    {
        using var server = new Server();
        server.Answer("push", @"{""code"":0,""msg"":""推送""}");
        string reply = null;
        bool failed = false;
        // The default userCash answer carries the success text, which reaches the success
        // callback.
        NetMgr.post("userCash", "{}", res => reply = res, () => failed = true);
        Assert.Contains("提现成功", reply);
        string push = null;
        // gamePush posts to /server/public/push/data, outside the /api/game path.
        NetMgr.gamePush(res => push = res);
        Assert.Contains("推送", push);
        Assert.Equal("/server/public/push/data", server.Paths.Last());

        braleTecData.saveUserInfo(new UserInfo { openid = "o1" });
        // Post2actionVideo signs its body with the MD5 of game, openid, os, types and traceid
        // joined as key=value pairs in that order, then the NetKey; the traceid is read back from
        // the body that was sent.
        NetMgr.Post2actionVideo(2);
        var body = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(server.Body("/api/game/userVideo"));
        Assert.Equal(NetMgr.GetMD5("game=YOUR_GAME_NAME&openid=o1&os=0&types=2&traceid=" + body.GetString("traceid") + "&key=" + NetMgr.NetKey), body.GetString("sign"));
        // GetMD5 returns the lowercase hex digest; the expected value is the standard MD5 of abc.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", NetMgr.GetMD5("abc"));

        // With nothing listening on the new port the post fails, so only the fail callback runs.
        Server.Point("http://127.0.0.1:" + Server.FreePort());
        NetMgr.post("userCash", "{}", res => reply = "again", () => failed = true);
        Assert.True(failed);
    }
}
