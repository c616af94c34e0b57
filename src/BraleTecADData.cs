/*
 * Keeps the ad pacing state in one static PlayAd_Data and mirrors it to PlayerPrefs as a JSON
 * string under a single key. loading_UserData must run first: it restores the saved state, or
 * seeds a fresh record whose strategy list holds just 1; initForNet then overlays the server
 * limits. The counter methods each advance one progress value per call and fire an ad once that
 * value reaches its limit, then reset it to 1, while showVideoID walks the strategy list round
 * robin. Every method that changes myData ends with writeData, so the saved copy matches memory
 * after each call.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class BraleTecADData:MonoBehaviour
{
    static string dataUrl = "braleTec_QMPPL_ADData";
    /// <summary>
    /// Shared state that every static method here reads and writes; loading replaces it wholesale.
    /// </summary>
    public static PlayAd_Data myData = new PlayAd_Data();

    public static void loading_UserData()
    {
        // An empty stored string is treated like a missing key, so a blank save is reseeded rather
        // than parsed.
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            myData = readData();
        }
        else
        {
            myData = new PlayAd_Data();
            myData.Ad_Strategy.Add(1);
			// StrategyLength must equal the list count, because showVideoID wraps on
			// StrategyLength, not on the list itself.
			myData.StrategyLength = myData.Ad_Strategy.Count;
            writeData();
        }
    }

    static PlayAd_Data readData()
    {
        PlayAd_Data record_Data = new PlayAd_Data();

        // The saved form is one JSON object, and each scalar field is read back under the same
        // name writeData uses.
        JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        record_Data.StrategyLength = obj.GetInt("StrategyLength");
        record_Data.StrategyID = obj.GetInt("StrategyID");
        record_Data.ShowWindowProgress = obj.GetInt("ShowWindowProgress");
        record_Data.ShowInterstitialProgress = obj.GetInt("ShowInterstitialProgress");
        record_Data.CloseRadProgress = obj.GetInt("CloseRadProgress");
        record_Data.MaxCloseRadProgress = obj.GetInt("MaxCloseRadProgress");
        record_Data.MaxInterstitialProgress = obj.GetInt("MaxInterstitialProgress");
        record_Data.MaxWindowProgress = obj.GetInt("MaxWindowProgress");
        record_Data.show_shoot_times_fullvideo = obj.GetInt("show_shoot_times_fullvideo");
        record_Data.max_show_shoot_times_fullvideo = obj.GetInt("max_show_shoot_times_fullvideo");

        List<int> Ad_Strategyret = new List<int>();
        // List items are stored as objects with a num field, matching how writeData wraps each
        // int.
        foreach (var item in obj.GetJsonArray("Ad_Strategy"))
        {
            Ad_Strategyret.Add((item as JsonObject).GetInt("num"));
        }
        record_Data.Ad_Strategy = Ad_Strategyret;

        List<int> fullVideoIDListret = new List<int>();
        // Saved data without this key yields an empty list, so isOpenFullVideo then returns false
        // for every id.
        if (obj.ContainsKey("fullVideoIDList"))
        {
            foreach (var item in obj.GetJsonArray("fullVideoIDList"))
            {
                fullVideoIDListret.Add((item as JsonObject).GetInt("num"));
            }
        }
        record_Data.fullVideoIDList = fullVideoIDListret;
        

        return record_Data;
    }

    public static void writeData()
    {
        JsonObject jsonObject = new JsonObject();
        JsonArray Strategyjson = new JsonArray();
        // Each int is written inside its own object under num rather than bare; readData relies on
        // this shape.
        foreach (int item in myData.Ad_Strategy)
        {
            JsonObject json = new JsonObject();
            json.Add("num", item);
            Strategyjson.Add(json);
        }


        JsonArray fullVideoIDListjson = new JsonArray();
        foreach (int item in myData.fullVideoIDList)
        {
            JsonObject json = new JsonObject();
            json.Add("num", item);
            fullVideoIDListjson.Add(json);
        }

        jsonObject.Add("Ad_Strategy", Strategyjson);
        jsonObject.Add("fullVideoIDList", fullVideoIDListjson);
        jsonObject.Add("StrategyLength", myData.StrategyLength);
        jsonObject.Add("StrategyID", myData.StrategyID);
        jsonObject.Add("ShowWindowProgress", myData.ShowWindowProgress);
        jsonObject.Add("ShowInterstitialProgress", myData.ShowInterstitialProgress);
        jsonObject.Add("CloseRadProgress", myData.CloseRadProgress);
        jsonObject.Add("MaxInterstitialProgress", myData.MaxInterstitialProgress);
        jsonObject.Add("MaxWindowProgress", myData.MaxWindowProgress);
        jsonObject.Add("MaxCloseRadProgress", myData.MaxCloseRadProgress);
        jsonObject.Add("show_shoot_times_fullvideo", myData.show_shoot_times_fullvideo);
        jsonObject.Add("max_show_shoot_times_fullvideo", myData.max_show_shoot_times_fullvideo);
        string dataStr = jsonObject.ToString();
        PlayerPrefs.SetString(dataUrl, dataStr);
    }

    public static void DataUpdate()
    {
        // Resets only the count of full videos shown from shooting, which lets shootBalltoWindowAD
        // fire again; the other counters keep their values.
        myData.show_shoot_times_fullvideo = 0;
        writeData();
    }

    //初始化网络配置文件
    public static void initForNet(JsonObject settingData)
    {
        // Server keys map to differently named fields: click_reward sets the interstitial limit,
        // shoot_times_fullvideo the window limit and close_red_fullvideo the close limit. Absent
        // keys leave the current values as they are, and the progress counters are not reset.
        if (settingData.ContainsKey("click_reward"))
        {
            myData.MaxInterstitialProgress = settingData.GetInt("click_reward");
        }

        if (settingData.ContainsKey("shoot_times_fullvideo"))
        {
            myData.MaxWindowProgress = settingData.GetInt("shoot_times_fullvideo"); 
        }

        if (settingData.ContainsKey("close_red_fullvideo"))
        {
            myData.MaxCloseRadProgress = settingData.GetInt("close_red_fullvideo");
        }

        if (settingData.ContainsKey("max_show_shoot_times_fullvideo"))
        {
            myData.max_show_shoot_times_fullvideo = settingData.GetInt("max_show_shoot_times_fullvideo");
        }


        if (settingData.ContainsKey("is_fullvideo"))
        {
            //上墙列表

            List<int> fullvideoList = new List<int>();
            JsonArray fullVideolist = settingData.GetJsonArray("is_fullvideo");
            if (fullVideolist.Count > 0)
            {
                for (int i = 0; i < fullVideolist.Count; i++)
                {
                    // Server arrays hold bare values, unlike the saved form, so each element is
                    // converted through its string form; an empty array keeps the existing list.
                    int id = int.Parse(fullVideolist[i].ToString());
                    fullvideoList.Add(id);
                }
                myData.fullVideoIDList = fullvideoList;
            }
        }

        if (settingData.ContainsKey("video_switch"))
        {
            //视频策略
            List<int> Ad_Strategy = new List<int>();

            JsonArray list = settingData.GetJsonArray("video_switch");
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    int id = int.Parse(list[i].ToString());
                    Ad_Strategy.Add(id);
                }

                myData.Ad_Strategy = Ad_Strategy;

                // StrategyID is reset only when the list length changes; a new list of the same
                // length keeps the current position. Example: the saved length is 2 and the server
                // sends [2,3,4], so the length becomes 3 and the next showVideoID returns 2.
                if (myData.StrategyLength != myData.Ad_Strategy.Count)
                {
                    myData.StrategyLength = myData.Ad_Strategy.Count;
                    myData.StrategyID = 0;
                }
            }
        }

        writeData();
    }

    public static int showVideoID()
    {
        // Wraps before indexing, so the IDs cycle through the list. Example: with [3,7] the calls
        // return 3, then 7; then StrategyID 2 resets to 0 and 3 is returned again.
        if (myData.StrategyID >= myData.StrategyLength)
        {
            myData.StrategyID = 0;
        }
        int AdID = myData.Ad_Strategy[myData.StrategyID];
        myData.StrategyID++;
        writeData();

        return AdID;
    }

    public static void showInterstitialAdForClose()
    {
        // Progress starts at 1, and the ad fires when progress reaches the limit. Example: with a
        // limit of 5, calls one to four raise it to 5; the fifth call shows the interstitial,
        // hides the banner and resets progress to 1, giving one ad per five calls.
        if (myData.ShowInterstitialProgress >= myData.MaxInterstitialProgress)
        {
            myData.ShowInterstitialProgress = 1;
            // The counters still advance and save when AsMgr.ins is absent; only the ad calls are
            // skipped.
            if (AsMgr.ins)
            {
                AsMgr.ins.showInterstitialAd();
                AsMgr.ins.hideBannerAd();
            }  
        }
        else
        {
            myData.ShowInterstitialProgress++;
        }
        writeData();
    }

    public static void shootBalltoWindowAD()
    {
        // Once the shown count reaches its cap the method returns early, touching neither progress
        // nor the save. With the default cap of 99, no window ad fires after the 99th until
        // DataUpdate clears the count.
        if (myData.show_shoot_times_fullvideo >= myData.max_show_shoot_times_fullvideo)//超过配置文件上限
        {
            return;
        }

        if (myData.ShowWindowProgress  >= myData.MaxWindowProgress)
        {
            myData.ShowWindowProgress = 1;
            // The shown count rises only when an ad actually triggers, not on each call.
            myData.show_shoot_times_fullvideo++;
            if (AsMgr.ins)
            {
                AsMgr.ins.showWindowAD(null);
            }
        }
        else
        {
            myData.ShowWindowProgress++;
        }
        writeData();
    }

    public static void showCloseAD()
    {
        // Follows the same cycle as the interstitial counter. With the default limit of 2, the
        // first call raises progress to 2 and every second call opens the window ad.
        if(myData.CloseRadProgress >= myData.MaxCloseRadProgress)
        {
            myData.CloseRadProgress = 1;
            if (AsMgr.ins)
            {
                AsMgr.ins.showWindowAD(null);
            }
            
        }
        else
        {
            myData.CloseRadProgress++;
        }
        writeData();
    }

    public static bool isOpenFullVideo(int id)
    {
        // True only for ids listed by the last non-empty server is_fullvideo array or by the saved
        // copy of it.
        return myData.fullVideoIDList.Contains(id);
    }
}


public class PlayAd_Data
{
    /// <summary>
    /// showVideoID wraps on this count; loading_UserData and initForNet keep it equal to
    /// Ad_Strategy.Count.
    /// </summary>
    public int StrategyLength = 0;
    public int StrategyID = 0;
    public List<int> Ad_Strategy = new List<int>();

    //视频进度
    public int ShowWindowProgress = 1;
    /// <summary>
    /// Progress counters start at 1 because each cycle resets them to 1, and an ad fires when a
    /// counter reaches its matching Max limit.
    /// </summary>
    public int ShowInterstitialProgress = 1;
    //插屏间隔
    public int MaxWindowProgress = 40;
    public int MaxInterstitialProgress = 5;
    //关闭视频间隔
    public int CloseRadProgress = 1;
    public int MaxCloseRadProgress = 2;
    //得分激励视频次数
    public int show_shoot_times_fullvideo = 0;
    /// <summary>
    /// Cap on window ads triggered through shootBalltoWindowAD, checked against
    /// show_shoot_times_fullvideo.
    /// </summary>
    public int max_show_shoot_times_fullvideo = 99;

    //上墙视频
    public List<int> fullVideoIDList = new List<int>();

}
