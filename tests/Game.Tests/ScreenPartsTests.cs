/*
 * Exercises small UI parts of the game under a simulated engine: the sound switch, the native-ad
 * banner, several menus, the wallet work timer, the wallet level and the circular guidance mask.
 * Each test builds objects through the GameTest helpers and drives them by toggling active state
 * or advancing frames, seconds and pause on EngineHost. It then reads the results back from
 * PlayerPrefs, the static data stores, the EngineHost log and the recorded SdkActivity calls. The
 * static stores keep their values between steps of a test, so the order of steps matters.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>The sound switch, the banner and small menus, the wallet work and the guidance focus.</summary>
public class ScreenPartsTests : GameTest
{
    /// <summary>
    /// Counts the recorded SDK calls with this method name, so a test can tell whether a show or
    /// hide was sent again and not only whether it was sent at all.
    /// </summary>
    static int Sent(string method) => SdkActivity.Calls.Count(c => c.method == method);

    [Fact]
    public void The_sound_switch_applies_the_saved_setting_flips_and_saves_it()
    {
        // The SoundBase gets its own AudioSource and a mixer; the second flip below mutes this
        // source, and the mixer's soundVolume changes appear in the EngineHost log.
        SoundBase sound = Add<SoundBase>("SoundBase");
        sound.gameObject.AddComponent<AudioSource>();
        sound.mixer = new AudioMixer();
        // A separate Music source, whose volume the first flip raises to 1.
        AudioSource music = Add<AudioSource>("Music");
        SoundMgr button = null;
        // The button is built inactive, with Off added before On, so GetChild(0) below finds Off
        // and the saved setting is only applied once the test activates it.
        EngineHost.Build(() =>
        {
            GameObject go = Obj("btnSound", null, false);
            Obj("Off", go.transform);
            button = go.AddComponent<SoundMgr>();
            button.On = Obj("On", go.transform);
        });
        GameObject off = button.transform.GetChild(0).gameObject;
        // With nothing saved, activation shows Off, hides On and sets the mixer's soundVolume to
        // -80.
        button.gameObject.SetActive(true);
        Assert.True(off.activeSelf);
        Assert.False(button.On.activeSelf);
        Assert.Equal("AudioMixer.SetFloat soundVolume -80", EngineHost.Log.Last());

        // Flipping from Off turns music and sound on: On shows, the music volume and the saved
        // Music float become 1, InitScript.music is set and the mixer gets soundVolume 1.
        button.SoundSetting(off);
        Assert.True(button.On.activeSelf);
        Assert.Equal(1f, music.volume);
        Assert.True(InitScriptName.InitScript.music);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal("AudioMixer.SetFloat soundVolume 1", EngineHost.Log.Last());

        // Deactivating and reactivating applies the now-saved setting again, so Off stays hidden
        // this time.
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        Assert.False(off.activeSelf);
        // The second flip turns sound off: the SoundBase source is muted, Sound is saved as 0 and
        // InitScript.sound becomes false.
        button.SoundSetting(off);
        Assert.Equal(0f, sound.GetComponent<AudioSource>().volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(InitScriptName.InitScript.sound);
    }

    [Fact]
    public void The_banner_follows_its_screen_and_the_small_menus_do_their_part()
    {
        Add<AsMgr>("AsMgr");
        // Adding the banner and then deactivating it sends exactly one show and one hide for the
        // native ad.
        GameObject banner = Add<ShowBannerMgr>("banner").gameObject;
        banner.SetActive(false);
        Assert.Equal((1, 1), (Sent("showNativeAd"), Sent("hideNativeAd")));
        // With isCloseAD set, reactivating the banner sends no further show, so the count stays at
        // 1.
        braleTecCommonData.isCloseAD = true;
        banner.SetActive(true);
        Assert.Equal(1, Sent("showNativeAd"));

        // Opening MenuFailed clears a gameType of Fail to the empty string.
        braleTecCommonData.gameType = "Fail";
        Add<MenuFailed>("MenuFailed");
        Assert.Equal("", braleTecCommonData.gameType);

        // With the white-bag flag set, WhiteMgr hides itself on its first frame, and the working
        // screen's tip shows 0.3 as the claimable amount; after TixianComPlete(6) the next frame
        // shows 2 instead.
        btSceneWorking work = Window<btSceneWorking>(true);
        braleTecCommonData.isBraletec_WhiteBag = true;
        GameObject white = Add<WhiteMgr>("WhiteMgr").gameObject;
        EngineHost.Frame();
        Assert.False(white.activeSelf);
        Assert.Equal("可领取0.3元", work.lbTips.text);
        braleTecTixianData.TixianComPlete(6);
        EngineHost.Frame();
        Assert.Equal("可领取2元", work.lbTips.text);

        // MenuHelp loads the user data, so getCash returns the 2.5 written as JSON under dataUrl.
        PlayerPrefs.SetString(braleTecData.dataUrl, "{\"cash\":2.5}");
        Add<MenuHelp>("MenuHelp");
        Assert.Equal(2.5f, braleTecData.getCash());

        // levelTextTips is placed at (3, 4, 0) before activation, and activation moves the
        // positioner to that height, y = 4.
        levelPositioner positioner = Window<levelPositioner>(false, p => p.levelTextTips.position = new Vector3(3, 4, 0));
        positioner.gameObject.SetActive(true);
        Assert.Equal(4f, positioner.transform.position.y);
        // DUIRayIgnore rejects the raycast at (1, 1) with no camera.
        Assert.False(Add<DUIRayIgnore>("ray").IsRaycastLocationValid(new Vector2(1, 1), null));
    }

    [Fact]
    public void The_wallet_work_takes_the_offline_time_counts_down_and_saves_on_pause_and_quit()
    {
        Add<AsMgr>("AsMgr");
        // Both wait times start at 100 and the exit time is saved 30 seconds back, so opening the
        // work screen subtracts the offline time: 100 - 30 = 70, checked with one second of slack
        // either side.
        BraleTecWorkData.AddWaitTime = 100;
        BraleTecWorkData.workWaitTime = 100;
        PlayerPrefs.SetString("DateOfExit", DateTime.Now.AddSeconds(-30).ToString());
        CanvasWorkingMgr work = Window<CanvasWorkingMgr>(true);
        EngineHost.Frame();
        // On its first frame the work canvas shows none of its sub-windows.
        Assert.False(work.WorkingWindow.activeSelf || work.missonWindow.activeSelf || work.getMoneyWindow.activeSelf || work.levelUPWindow.activeSelf || work.levelUPAni.activeSelf);
        Assert.InRange(BraleTecWorkData.AddWaitTime, 69f, 71f);
        Assert.InRange(BraleTecWorkData.workWaitTime, 69f, 71f);

        // After 71 more seconds AddWaitTime stops at 0, workWaitTime ends at -1, and OnlineTime
        // has gathered about 71 seconds.
        EngineHost.Seconds(71f);
        Assert.Equal(0f, BraleTecWorkData.AddWaitTime);
        Assert.Equal(-1f, BraleTecWorkData.workWaitTime);
        Assert.InRange(BraleTecWorkData.OnlineTime, 70f, 72f);

        // While paused, OnlineTime does not advance, and pausing saves it: clearing it and
        // reloading brings back the paused value.
        EngineHost.Pause(true);
        float online = BraleTecWorkData.OnlineTime;
        EngineHost.Seconds(1f);
        Assert.Equal(online, BraleTecWorkData.OnlineTime);
        BraleTecWorkData.OnlineTime = 0;
        BraleTecWorkData.loading_WorkData();
        Assert.Equal(online, BraleTecWorkData.OnlineTime);
        // After unpausing, one more second passes and quitting saves the larger online time, which
        // the reload then shows.
        EngineHost.Pause(false);
        EngineHost.Seconds(1f);
        EngineHost.Quit();
        BraleTecWorkData.loading_WorkData();
        Assert.True(BraleTecWorkData.OnlineTime > online);

        // ShowMainWindow opens the main window and reports the qianbao_click event through the
        // SDK.
        work.ShowMainWindow();
        Assert.True(work.MainWindow.activeSelf);
        Assert.Contains(("statisticalYMEvents", "{\"evenid\":\"qianbao_click\",\"value\":\"1\"}"), SdkActivity.Calls);
    }

    [Fact]
    public void The_wallet_level_rises_with_the_level_wins_and_clears()
    {
        // The win window gets three star objects before it is first activated.
        GameWinWindow win = Window<GameWinWindow>(false, w => w.stars = new[] { Obj("s1", w.transform), Obj("s2", w.transform), Obj("s3", w.transform) });
        // Each activation counts one level win; five wins raise the wallet level from 1 to 2, and
        // a sixth leaves it at 2.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(1, BraleTecWorkData.getLevel());
            win.gameObject.SetActive(true);
            win.gameObject.SetActive(false);
        }
        Assert.Equal(2, BraleTecWorkData.getLevel());
        win.gameObject.SetActive(true);
        Assert.Equal(2, BraleTecWorkData.getLevel());
        // clearData returns the wallet level to 1.
        BraleTecWorkData.clearData();
        Assert.Equal(1, BraleTecWorkData.getLevel());
    }

    /// <summary>
    /// Builds the CanvasMask canvas, a 100 by 50 target at (200, 300), and a guide with a mask
    /// child and a GuidanceEventPenetrate on the same object; the guidance tests read the mask's
    /// size and position.
    /// </summary>
    static (BasicCircleGuidanceController, GuidanceEventPenetrate, RectTransform) Guidance()
    {
        Add<Canvas>("CanvasMask");
        RectTransform target = Obj("target").transform;
        target.position = new Vector3(200, 300, 0);
        target.sizeDelta = new Vector2(100, 50);
        BasicCircleGuidanceController guide = Add<BasicCircleGuidanceController>("guide");
        Obj("mask", guide.transform);
        return (guide, guide.gameObject.AddComponent<GuidanceEventPenetrate>(), target);
    }

    [Fact]
    public void The_focus_shrinks_round_its_target_when_paused_and_lets_taps_through_only_there()
    {
        var (guide, filter, target) = Guidance();
        RectTransform mask = guide.transform.Find("mask").GetComponent<RectTransform>();
        // true selects the paused case with a 0.5 second shrink; the mask is placed on the target
        // at once, so x is already 200.
        guide.SetTarget(target, true, 0.5f);
        Assert.Equal(200f, mask.position.x);
        // One frame in, the mask is still larger than its final 125 width and is shrinking.
        EngineHost.Frame();
        Assert.InRange(mask.sizeDelta.x, 126f, 1250f);
        // Once 0.6 seconds pass, the 0.5 second shrink is complete and the mask ends at 1.25 times
        // the target: 100 × 1.25 = 125 and 50 × 1.25 = 62.5.
        EngineHost.Seconds(0.6f);
        Assert.Equal((125f, 62.5f), (mask.sizeDelta.x, mask.sizeDelta.y));

        // A tap inside the focus is reported as not hitting the filter, so it passes through to
        // the target; a tap at x 400, outside it, is caught.
        Assert.False(filter.IsRaycastLocationValid(new Vector2(210, 310), null));
        Assert.True(filter.IsRaycastLocationValid(new Vector2(400, 310), null));
    }

    [Fact]
    public void The_focus_eases_towards_its_target_when_the_game_runs()
    {
        var (guide, _, target) = Guidance();
        RectTransform mask = guide.transform.Find("mask").GetComponent<RectTransform>();
        // With false the mask eases towards the target instead of finishing in a set time; after
        // five seconds the width is within one unit of 125 and the height is below the first
        // frame's width.
        guide.SetTarget(target, false, 0.5f);
        EngineHost.Frame();
        float first = mask.sizeDelta.x;
        Assert.InRange(first, 126f, 1250f);
        EngineHost.Seconds(5f);
        Assert.InRange(mask.sizeDelta.x, 125f, 126f);
        Assert.True(mask.sizeDelta.y < first);
    }
}
