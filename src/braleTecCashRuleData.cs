/*
 * Holds the cash-out rules and the video count needed per cash item as static state, persisted to
 * PlayerPrefs as one JSON string. loading_UserData restores that string; when it is absent, blank
 * or unparseable, it seeds six default rules and six video counts keyed from 84001 upward and
 * saves them. initForNet and initCashVideoForNet replace either collection wholesale with server
 * data and save at once. GetData and getNeeedCashVideo answer lookups with fallback values rather
 * than failing.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class braleTecCashRuleData:MonoBehaviour
{
    /// <summary>
    /// Base key for cashVideoList; the defaults add 0 to 5 to it, giving keys 84001 to 84006.
    /// </summary>
    static int postCashID = 84001;
    static string dataUrl = "braleTec_QMPPL_CashRuleData";
    //极速兑换规则
    public static List<CashRuleData> cashRuleList = new List<CashRuleData>();

    public static Dictionary<int, int> cashVideoList = new Dictionary<int, int>();

    public static int PostCashID
    {
        get { return postCashID; }
    }

    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            cashRuleList = readData();
        }
        else
        {
            // initData fills both collections itself, so this branch needs no assignment.
            initData();
        }
    }

    static void initData()
    {
        cashRuleList = new List<CashRuleData>();
        CashRuleData firstcashRuleData = new CashRuleData();
        firstcashRuleData.id = 1;
        firstcashRuleData.level = 10;
        firstcashRuleData.money = 30;
        firstcashRuleData.sign_day = 1;
        cashRuleList.Add(firstcashRuleData);

        CashRuleData secondcashRuleData = new CashRuleData();
        secondcashRuleData.id = 2;
        secondcashRuleData.level = 30;
        secondcashRuleData.money = 30;
        secondcashRuleData.sign_day = 2;
        cashRuleList.Add(secondcashRuleData);

        CashRuleData thirdcashRuleData = new CashRuleData();
        thirdcashRuleData.id = 3;
        thirdcashRuleData.level = 80;
        thirdcashRuleData.money = 50;
        thirdcashRuleData.sign_day = 5;
        cashRuleList.Add(thirdcashRuleData);

        CashRuleData fourcashRuleData = new CashRuleData();
        fourcashRuleData.id = 4;
        fourcashRuleData.level = 150;
        fourcashRuleData.money = 100;
        fourcashRuleData.sign_day = 8;
        cashRuleList.Add(fourcashRuleData);

        CashRuleData fifthcashRuleData = new CashRuleData();
        fifthcashRuleData.id = 5;
        fifthcashRuleData.level = 200;
        fifthcashRuleData.money = 200;
        fifthcashRuleData.sign_day = 12;
        cashRuleList.Add(fifthcashRuleData);

        CashRuleData sixthcashRuleData = new CashRuleData();
        sixthcashRuleData.id = 6;
        sixthcashRuleData.level = 500;
        sixthcashRuleData.money = 1500;
        sixthcashRuleData.sign_day = 15;
        cashRuleList.Add(sixthcashRuleData);

        cashVideoList = new Dictionary<int, int>();
        // Dictionary.Add throws on a repeated key; the six keys here are distinct.
        cashVideoList.Add(postCashID, 5);
        cashVideoList.Add(postCashID + 1, 30);
        cashVideoList.Add(postCashID + 2, 80);
        cashVideoList.Add(postCashID + 3, 500);
        cashVideoList.Add(postCashID + 4, 2000);
        cashVideoList.Add(postCashID + 5, 5000);
        writeData();
    }

    static List<CashRuleData> readData()
    {
        List<CashRuleData> record_Data = new List<CashRuleData>();

        JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        // An unreadable save is deleted and replaced by defaults. cashRuleList already holds them,
        // so returning it keeps loading_UserData's assignment consistent.
        if (obj == null)
        {
            PlayerPrefs.DeleteKey(dataUrl);
            initData();
            return cashRuleList;
        }

        if (obj.ContainsKey("cashRuleDataJson"))
        {
            foreach (var item in obj.GetJsonArray("cashRuleDataJson"))
            {
                JsonObject itemJson = item as JsonObject;
                CashRuleData cashRuleData = new CashRuleData();
                cashRuleData.id = itemJson.GetInt("id");
                cashRuleData.level = itemJson.GetInt("level");
                cashRuleData.money = itemJson.GetFloat("money");
                cashRuleData.sign_day = itemJson.GetInt("sign_day");
                record_Data.Add(cashRuleData);
            }
        }
        
        // Without this key, cashVideoList keeps whatever it held before, which starts as an empty
        // dictionary.
        if (obj.ContainsKey("cashVideoJson"))
        {
            Dictionary<int, int> cashvideoData = new Dictionary<int, int>();
            foreach (var item in obj.GetJsonArray("cashVideoJson"))
            {
                JsonObject itemJson = item as JsonObject;

                // Each dictionary pair is saved as one object with Key and Value fields, so keys
                // written by writeData are unique when read here.
                int jsonkey = itemJson.GetInt("Key");
                int jsonvalue = itemJson.GetInt("Value");
                cashvideoData.Add(jsonkey, jsonvalue);
            }
            cashVideoList = cashvideoData;
        }
       

        return record_Data;
    }

    public static void writeData()
    {
        JsonObject jsonObject = new JsonObject();
        JsonArray cashRuleDataJson = new JsonArray();
        foreach (CashRuleData item in cashRuleList)
        {
            JsonObject json = new JsonObject();
            json.Add("id", item.id);
            json.Add("level", item.level);
            json.Add("money", item.money);
            json.Add("sign_day", item.sign_day);
            cashRuleDataJson.Add(json);
        }

        jsonObject.Add("cashRuleDataJson", cashRuleDataJson);

        JsonArray cashVideoJson = new JsonArray();
        foreach (KeyValuePair<int, int> item in cashVideoList)
        {
            JsonObject json = new JsonObject();
            json.Add("Key", item.Key);
            json.Add("Value", item.Value);
            cashVideoJson.Add(json);
        }
        jsonObject.Add("cashVideoJson", cashVideoJson);
      

        string dataStr = jsonObject.ToString();
        PlayerPrefs.SetString(dataUrl, dataStr);
    }

    /// <summary>
    /// An id with no match yields a new CashRuleData with default values rather than null.
    /// </summary>
    public static CashRuleData GetData(int id)
    {
        CashRuleData cashRuleRetData = cashRuleList.Find((cashRule) =>
        {
            return cashRule.id == id;
        });
        if (cashRuleRetData == null)
        {
            cashRuleRetData = new CashRuleData();
        }
        return cashRuleRetData;
    }

    public static int getNeeedCashVideo(int key)
    {
        // Unknown keys return 99999. Example: with the defaults, 84003 returns 80 and 90000
        // returns 99999.
        if (cashVideoList.ContainsKey(key))
        {
            return cashVideoList[key];
        }

        return 99999;
    }

    public static  void initForNet(List<CashRuleData> netData)
    {
        // The caller's list object becomes the stored one, so later changes to it show up here and
        // in the next save.
        cashRuleList = netData;
        writeData();
    }

    public static void initCashVideoForNet(Dictionary<int,int> netData)
    {
        cashVideoList = netData;
        writeData();
    }
}

public class CashRuleData
{
    /// <summary>
    /// A fresh instance, which GetData also returns for an unknown id, has id, level and sign_day
    /// set to 99 and money set to 10.
    /// </summary>
    public int id = 99;
    public int level = 99;
    public float money = 10;
    public int sign_day = 99;
}

public class cashVideoCondition
{
    public int id;
    public int videoNum = 1;
}
