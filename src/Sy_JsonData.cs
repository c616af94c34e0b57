/*
 * Loads two read-only tables from JSON text assets in Resources into static lists: tasks and
 * turntable rewards. loading_jsonData must run before the getters, which otherwise return empty
 * lists. The getters hand out the stored list itself, so any change a caller makes is seen by
 * every other caller.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class Sy_JsonData : MonoBehaviour
{

    /// <summary>
    /// Resources paths, loaded as TextAsset without a file extension.
    /// </summary>
    static private string MissonJson_Url = "missonData";
    static private string turnTableRewardJson_Url = "turnTableData";
   

    //任务列表
    static private List<missonData> MissonDataList = new List<missonData>();
 
    static private List<turnTableRewardData> turnTableRewardDataList = new List<turnTableRewardData>();


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void loading_jsonData()
    {
        readMissonData();
        readTurntableRewardData();
    }


    static void readMissonData()
    {
        JsonArray objList = DataManagerDeserializeArray(MissonJson_Url);

        List<missonData> missonDataList = new List<missonData>();

        foreach (var item in objList)
        {
            JsonObject data = item as JsonObject;

            missonData missonData = new missonData();
            missonData.day = data.GetInt("day");
            missonData.order = data.GetInt("order");
            // The {num} placeholder in detail is filled from num. Example: the detail Win {num}
            // games with num 3 becomes Win 3 games.
            missonData.detail = data.GetString("detail").Replace("{num}", data.GetInt("num").ToString());
            missonData.type = data.GetString("type");
            missonData.num = data.GetInt("num");
            // The source key is Activity, stored in activty.
            missonData.activty = data.GetInt("Activity");
            missonDataList.Add(missonData);
        }

        // The parsed list is swapped in whole, replacing any earlier load.
        MissonDataList = missonDataList;
    }

    static void readTurntableRewardData()
    {
        JsonArray objList = DataManagerDeserializeArray(turnTableRewardJson_Url);

        List<turnTableRewardData> turnTableDataList = new List<turnTableRewardData>();

        foreach (var item in objList)
        {
            JsonObject data = item as JsonObject;

            turnTableRewardData turnTableReward = new turnTableRewardData();
            turnTableReward.id = data.GetInt("id");
            turnTableReward.num = data.GetInt("num");
            turnTableReward.name = data.GetString("name");
            turnTableReward.weight = data.GetFloat("weight");
            turnTableDataList.Add(turnTableReward);
        }

        turnTableRewardDataList = turnTableDataList;
    }

    //获取任务列表
    public static List<missonData> GetMissonDataList()
    {
        return MissonDataList;
    }

    public static List<turnTableRewardData> GetTurnTableRewardDataList()
    {
        return turnTableRewardDataList;
    }

    //解析配置表
    private static JsonArray DataManagerDeserializeArray(string path)
    {
        TextAsset res = Resources.Load<TextAsset>(path);
        // A missing asset logs an error and returns null rather than throwing.
        if (res == null)
        {
            Debug.LogError("DataError! Path: " + path);
            return null;
        }
        else
        {
            return SimpleJson.SimpleJson.DeserializeObject<JsonArray>(res.text);
        }
    }

    /// <summary>
    /// Uses the same lookup as DataManagerDeserializeArray but parses an object root.
    /// </summary>
    private static JsonObject DataManagerDeserializeObject(string path)
    {
        TextAsset res = Resources.Load<TextAsset>(path);
        if (res == null)
        {
            Debug.LogError("DataError! Path: " + path);
            return null;
        }
        else
        {
            return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res.text);
        }
    }
}
