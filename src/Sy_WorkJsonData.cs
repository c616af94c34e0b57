/*
 * Loads three JSON tables from Resources (wallet levels, missions and work items) into static
 * lists. loading_jsonData reads them in a fixed order. Each reader builds a fresh list from a JSON
 * array, mapping named keys to fields, then assigns the whole list at once. Anyone holding a list
 * reference therefore sees either the old list or the complete new one.
 */
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Sy_WorkJsonData : MonoBehaviour
{

    /// <summary>
    /// Paths are relative to a Resources folder and omit the file extension, as Resources.Load
    /// expects.
    /// </summary>
    private static string WorkLevel_Url = "WorkSys/json/walletLevel";
    private static string WorkMisson_Url = "WorkSys/json/walletMisson";
    private static string WorkContent_Url = "WorkSys/json/walletWork";

    /// <summary>
    /// These start empty and are replaced, not appended to, on each load.
    /// </summary>
    public static List<walletMisson> WorkMissonDataList = new List<walletMisson>();
    public static List<walletWork> WorkContentDataList = new List<walletWork>();

    public static List<walletLevel> WorkLevelDataList = new List<walletLevel>();

    public static void loading_jsonData()
    {
        readLevelData();
        readMissonData();
        readContentData();
    }

    static void readLevelData()
    {
        SimpleJson.JsonArray jsonArray = DataManagerDeserializeArray(WorkLevel_Url);
        List<walletLevel> mydatalist = new List<walletLevel>();

        // Each element is cast with as. Key lookups are case-sensitive, so the level table must
        // use lowercase level, exp and tixian.
        foreach (object obj in jsonArray)
        {
            SimpleJson.JsonObject jsonObject = obj as SimpleJson.JsonObject;
            walletLevel topicdata = new walletLevel();
            topicdata.Level = jsonObject.GetInt("level");
            topicdata.Exp = jsonObject.GetInt("exp");
            topicdata.tixian = jsonObject.GetFloat("tixian");

            mydatalist.Add(topicdata);

        }

        WorkLevelDataList = mydatalist;
    }


    static void readMissonData()
    {

        SimpleJson.JsonArray jsonArray = DataManagerDeserializeArray(WorkMisson_Url);
        List<walletMisson> mydatalist = new List<walletMisson>();

        foreach (object obj in jsonArray)
        {
            SimpleJson.JsonObject jsonObject = obj as SimpleJson.JsonObject;
            walletMisson topicdata = new walletMisson();
            // The JSON key is mission while the field is misson, and MaxTime is capitalised; keys
            // must match the resource text exactly.
            topicdata.misson = jsonObject.GetString("mission");
            topicdata.maxTime = jsonObject.GetInt("MaxTime");
            topicdata.walletNum = jsonObject.GetInt("walletNum");
            mydatalist.Add(topicdata);
        }
        WorkMissonDataList = mydatalist;
    }

    static void readContentData()
    {

        SimpleJson.JsonArray jsonArray = DataManagerDeserializeArray(WorkContent_Url);
        List<walletWork> mydatalist = new List<walletWork>();

        foreach (object obj in jsonArray)
        {
            SimpleJson.JsonObject jsonObject = obj as SimpleJson.JsonObject;
            walletWork topicdata = new walletWork();
            topicdata.Time = jsonObject.GetFloat("Time");
            topicdata.walletNum = jsonObject.GetInt("walletNum");
            mydatalist.Add(topicdata);
        }
        WorkContentDataList = mydatalist;
    }

    /// <summary>
    /// Logs the path and returns null when the asset is missing; otherwise it parses the whole text
    /// as one JSON array.
    /// </summary>
    static JsonArray DataManagerDeserializeArray(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
        {
            Debug.LogError("DataError! Path: " + path);
            return null;
        }

        return SimpleJson.SimpleJson.DeserializeObject<JsonArray>(textAsset.text);
    }
}
