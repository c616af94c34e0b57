using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The platform-SDK bridge, the rewarded video and the ad pacing.</summary>
public class AdTests : GameTest
{
    static AsMgr Sdk()
    {
        AsMgr sdk = Add<AsMgr>("AsMgr");
        EngineHost.Frame();
        return sdk;
    }

    static string[] Sent(string method) => SdkActivity.Calls.Where(c => c.method == method).Select(c => c.arg).ToArray();

    [Fact]
    public void The_bridge_starts_the_sdk_takes_its_answers_and_passes_each_call_on()
    {
        AsMgr sdk = Sdk();
        Assert.Equal("kxpplhr", braleTecCommonData.myPlatformData.game);
        Assert.True(braleTecCommonData.isOpenNotice);
        Assert.Equal("3.0.1", braleTecCommonData.verson);

        braleTecData.saveUserInfo(new UserInfo { openid = "o1", inviteCode = "ABC" });
        sdk.statisticalYMEvents("level_win", "2");
        sdk.setTrackingEvent("qiandao");
        sdk.setTrackingEvent("custom");
        sdk.showBannerAd();
        sdk.showSplashAd();
        sdk.shareToWx();
        sdk.gamePush("d");
        sdk.startSearchPNAMEIntent();
        sdk.sendEmail();
        sdk.openNotice();
        sdk.UploadforNewplay();
        sdk.showInterstitialAdWaitTime(0.5f);
        Assert.Empty(Sent("showInterstitialAd"));
        EngineHost.Seconds(0.5f);

        Assert.Equal("{\"evenid\":\"level_win\",\"value\":\"2\"}", Sent("statisticalYMEvents").Last());
        Assert.Equal(new[] { "event_7", "custom" }, Sent("setTrackingEvent"));
        Assert.Equal(new[] { "ABC" }, Sent("shareToWx"));
        Assert.Equal(new[] { "d" }, Sent("gamePush"));
        foreach (string m in new[] { "showNativeAd", "showSplashAd", "startSearchPNAMEIntent", "sendEmail", "openNotice", "UploadforNewplay", "showInterstitialAd", "hideNativeAd" })
            Assert.Single(Sent(m));

        int before = SdkActivity.Calls.Count;
        braleTecCommonData.isCloseAD = true;
        sdk.showBannerAd();
        braleTecCommonData.isBraletec_WhiteBag = true;
        sdk.showSplashAd();
        braleTecCommonData.isBraletec_WhiteBag = false;
        braleTecCommonData.isBraletecCheck = true;
        sdk.showSplashAd();
        Assert.Equal(before, SdkActivity.Calls.Count);
    }

    [Fact]
    public void A_rewarded_video_plays_through_the_sdk_rewards_once_and_is_counted()
    {
        using var server = new Server();
        MenuManager menu = Menu();
        AsMgr sdk = Sdk();
        int rewards = 0;
        sdk.showVideoAd(() => rewards++);
        Assert.Single(Sent("showVideoAd"));
        EngineHost.RunUntil(() => rewards > 0);
        EngineHost.Frames(5);

        Assert.Equal(1, rewards);
        Assert.Equal(1, braleTecData.getVideoAD());
        Assert.Equal(1, braleTecCashVidoeConditionData.nowVideoCount);
        Assert.Contains("\"types\":1", server.Body("/api/game/userVideo"));

        sdk.showVideoAd(() => rewards++);
        Assert.Equal("视频准备中，请等待 1s", menu.Tip());
        EngineHost.Seconds(1.1f);
        SdkActivity.SetAnswer("showVideoAd", "AsMgr", "videoFailCallBack", "");
        bool failed = false;
        sdk.showVideoAd(() => rewards++, () => failed = true);
        EngineHost.Frame();
        Assert.True(failed);
        Assert.Equal("广告获取失败，请稍后再试", menu.Tip());
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void Without_network_no_video_plays_and_full_video_strategy_or_check_mode_reward_at_once()
    {
        MenuManager menu = Menu();
        AsMgr sdk = Sdk();
        int rewards = 0;
        EngineHost.Reachable = false;
        sdk.showVideoAd(() => rewards++);
        Assert.Equal("网络连接失败，请检测网络设置", menu.Tip());
        EngineHost.Reachable = true;

        braleTecCommonData.isShowFullVideo = true;
        sdk.showVideoAd(() => rewards++);
        braleTecCommonData.isShowFullVideo = false;
        Assert.Single(Sent("showWindowAD"));

        BraleTecADData.initForNet(SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>("{\"video_switch\":[2]}"));
        sdk.showVideoAd(() => rewards++);
        BraleTecADData.initForNet(SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>("{\"video_switch\":[1]}"));

        braleTecCommonData.isBraletecCheck = true;
        sdk.showVideoAd(() => rewards++);
        Assert.Equal(3, rewards);
        Assert.Empty(Sent("showVideoAd"));
    }

    [Fact]
    public void A_window_ad_closing_counts_the_video_and_runs_its_callback()
    {
        AsMgr sdk = Sdk();
        bool closed = false;
        sdk.showWindowAD(() => closed = true);
        EngineHost.Frame();
        Assert.True(closed);
        Assert.Equal(1, braleTecCashVidoeConditionData.nowVideoCount);
    }

    [Fact]
    public void Ad_pacing_rotates_counts_and_caps_from_the_remote_values_across_a_reload()
    {
        Sdk();
        BraleTecADData.initForNet(SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(
            "{\"video_switch\":[1,2],\"click_reward\":2,\"shoot_times_fullvideo\":2,\"max_show_shoot_times_fullvideo\":1,\"close_red_fullvideo\":2,\"is_fullvideo\":[\"3\",6]}"));
        Assert.Equal(new[] { 1, 2, 1 }, new[] { BraleTecADData.showVideoID(), BraleTecADData.showVideoID(), BraleTecADData.showVideoID() });
        for (int i = 0; i < 4; i++) BraleTecADData.showInterstitialAdForClose();
        Assert.Equal(2, Sent("showInterstitialAd").Length);
        for (int i = 0; i < 6; i++) BraleTecADData.shootBalltoWindowAD();
        Assert.Single(Sent("showWindowAD"));
        for (int i = 0; i < 4; i++) BraleTecADData.showCloseAD();
        Assert.Equal(3, Sent("showWindowAD").Length);
        Assert.True(BraleTecADData.isOpenFullVideo(3) && BraleTecADData.isOpenFullVideo(6) && !BraleTecADData.isOpenFullVideo(1));

        BraleTecADData.myData = new PlayAd_Data();
        BraleTecADData.loading_UserData();
        Assert.Equal(2, BraleTecADData.showVideoID());
        Assert.True(BraleTecADData.isOpenFullVideo(6));
        BraleTecADData.DataUpdate();
        BraleTecADData.shootBalltoWindowAD();
        BraleTecADData.shootBalltoWindowAD();
        Assert.Equal(4, Sent("showWindowAD").Length);
    }

    [Fact]
    public void Rating_and_bubble_packs_show_an_ad_once_their_count_passes_the_threshold()
    {
        BraleTecHrAdData.addShowGoodAD();
        Assert.False(BraleTecHrAdData.isShowGoodAD());
        BraleTecHrAdData.addShowGoodAD();
        Assert.True(BraleTecHrAdData.isShowGoodAD());
        Assert.False(BraleTecHrAdData.isShowGoodAD());
        Assert.True(BraleTecHrAdData.isShowPopo_in_AD());
        Assert.True(BraleTecHrAdData.isShowPopo_in_AD());
        BraleTecHrAdData.loading_UserData();
        Assert.Equal(1, BraleTecHrAdData.myData.now_Popo_in_ADNum);
    }
}
