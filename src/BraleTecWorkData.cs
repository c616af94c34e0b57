/*
 * Keeps wallet-work progress in one static WorkData and stores it as a single JSON string under
 * one PlayerPrefs key. loading_WorkData must run first, because it replaces the defaults with the
 * save or writes a fresh record. Each method that changes the data writes the whole record back,
 * but the three property setters do not, so their values persist only at the next write, such as
 * DataUpdate2. Levels and task limits come from Sy_WorkJsonData.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

/// <summary>
/// 钱包打工数据：经验、打工任务进度、在线时间和两个等待计时，整体存为一条JSON
/// </summary>
public class BraleTecWorkData : MonoBehaviour
{
    static string dataUrl = "braleTec_QMPPL_WorkData";
    public static bool isOpen = false;//钱包打工开关（true使用SP提现档位）
    static WorkData myData = new WorkData();

    class WorkData
    {
        public int exp = 0;
        public List<int> missonProgress = new List<int>();
        public float OnlineTime = 0f;
        public float AddWaitTime = 0f;
        public float workWaitTime = -1f;//-1没有在打工
    }

    public static float OnlineTime
    {
        get { return myData.OnlineTime; }
        set { myData.OnlineTime = value; }
    }
    public static float AddWaitTime
    {
        get { return myData.AddWaitTime; }
        set { myData.AddWaitTime = value; }
    }
    public static float workWaitTime
    {
        get { return myData.workWaitTime; }
        set { myData.workWaitTime = value; }
    }

    public static void loading_WorkData()
    {
        // An empty stored string counts as no save.
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            myData = readData();
        }
        else
        {
            myData = new WorkData();
            writeUserData();
        }
    }

    static WorkData readData()
    {
        WorkData data = new WorkData();
        JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        data.exp = obj.GetInt("exp");
        data.OnlineTime = obj.GetFloat("OnlineTime");
        data.AddWaitTime = obj.GetFloat("AddWaitTime");
        data.workWaitTime = obj.GetFloat("workWaitTime");
        // Progress is stored as objects with a num key in task order, so entry i is task i's
        // count.
        foreach (var item in obj.GetJsonArray("missonProgress"))
        {
            data.missonProgress.Add((item as JsonObject).GetInt("num"));
        }
        return data;
    }

    public static void writeUserData()
    {
        JsonArray progressJson = new JsonArray();
        foreach (int num in myData.missonProgress)
        {
            progressJson.Add(new JsonObject() { { "num", num } });
        }
        JsonObject obj = new JsonObject();
        obj.Add("exp", myData.exp);
        obj.Add("OnlineTime", myData.OnlineTime);
        obj.Add("AddWaitTime", myData.AddWaitTime);
        obj.Add("workWaitTime", myData.workWaitTime);
        obj.Add("missonProgress", progressJson);
        PlayerPrefs.SetString(dataUrl, obj.ToString());
    }

    public static void clearData()
    {
        PlayerPrefs.DeleteKey(dataUrl);
        // Only the copy in memory is reset and nothing is written, so a later loading_WorkData
        // saves a fresh record.
        myData = new WorkData();
    }

    //新的一天：任务进度和在线时间清零
    public static void DataUpdate()
    {
        // The list keeps its length and only the counts are zeroed; exp and both wait times carry
        // over.
        for (int i = 0; i < myData.missonProgress.Count; i++)
        {
            myData.missonProgress[i] = 0;
        }
        myData.OnlineTime = 0;
        writeUserData();
    }

    public static void DataUpdate2()
    {
        writeUserData();
    }

    //钱包等级：经验达到的最高一级
    public static int getLevel()
    {
        int level = 0;
        // Keeps the level of the last entry whose Exp is met: with thresholds 0, 100, 300 and exp
        // 150 it is the second entry's level, and below every threshold or with no entries it
        // stays 0.
        foreach (walletLevel item in Sy_WorkJsonData.WorkLevelDataList)
        {
            if (myData.exp >= item.Exp)
            {
                level = item.Level;
            }
        }
        return level;
    }

    //打工任务进度，完成时加经验
    public static void AddMissonProgress(int id, int num)
    {
        if (id >= Sy_WorkJsonData.WorkMissonDataList.Count)
        {
            return;
        }
        while (myData.missonProgress.Count <= id)
        {
            myData.missonProgress.Add(0);
        }
        walletMisson misson = Sy_WorkJsonData.WorkMissonDataList[id];
        // Progress is capped at maxTime and exp is added only on the call that reaches it; maxTime
        // 3, progress 2 and num 5 give 3 and one reward.
        if (myData.missonProgress[id] < misson.maxTime)
        {
            myData.missonProgress[id] = System.Math.Min(myData.missonProgress[id] + num, misson.maxTime);
            if (myData.missonProgress[id] == misson.maxTime)
            {
                myData.exp += misson.walletNum;
            }
        }
        writeUserData();
    }

    //免费加速的等待，结束为0
    public static void DelFreeAddTime_WaitTime(float time)
    {
        if (myData.AddWaitTime > 0)
        {
            myData.AddWaitTime -= time;
        }
        if (myData.AddWaitTime < 0)
        {
            myData.AddWaitTime = 0;
        }
        writeUserData();
    }

    //打工的等待，结束为-1
    public static void DelworkWaitTime(float time)
    {
        if (myData.workWaitTime > 0)
        {
            myData.workWaitTime -= time;
        }
        // Reaching or passing 0 ends the work as -1, so 0.5 minus 1 gives -1.
        if (myData.workWaitTime <= 0)
        {
            myData.workWaitTime = -1;
        }
        writeUserData();
    }
}
