/*
 * Keeps a table of cash-withdrawal tiers, each with id, level, money, video count, goods_id and a
 * pass flag, together with a video counter and a withdrawal counter. All of this lives in static
 * fields and is saved as one JSON string in PlayerPrefs. loading_UserData must run first: it reads
 * the stored JSON or seeds nine default tiers. Every method that changes state then rewrites the
 * whole JSON through writeData, which also calls CountNowLevel to refresh the cached current tier
 * from braleTecData.showLevel. Server tiers are merged in by initForNet, matched by id.
 */
using System.Collections.Generic;

using UnityEngine;
using SimpleJson;
using System;
public class braleTecCashVidoeConditionData:MonoBehaviour
{
	static string dataUrl = "braleTec_QMPPL_CashVidoeConditionData";
	static List<CashVidoeConditionData> cashList = new List<CashVidoeConditionData>();
	/// <summary>
	/// Counts withdrawals since the last DataUpdate or ResetTodayPass, and SuccessTixian adds one
	/// each time.
	/// </summary>
	static int isPass_Tixian= 0;

	/// <summary>
	/// Turns true at the second counted withdrawal: one SuccessTixian leaves it false, and a second
	/// makes it true.
	/// </summary>
	public static bool isTixian_Today
    {
        get {
			if (isPass_Tixian >= 2)
            {
				return true;
            }
			return false;
        }
    }
	/// <summary>
	/// passLevel, passCash and NowID hold 99, 0 and 0 until CountNowLevel first runs.
	/// </summary>
	static int passLevel = 99;
	static float passCash = 0f;

	static int videoCount = 0;
    public static int cashListCount
    {
        get {return cashList.Count;}
    }
    public static int NowPassLevel
    {
        get { return passLevel; }
    }
    public static float NowPassCash
    {
        get { return passCash; }
    }

	public static int nowVideoCount
    {
        get { return videoCount; }
	}

	static int NowID = 0;
    public static int nowID
    {
        get { return NowID; }
    }

    /// <summary>
    /// A key that holds an empty string counts as missing, so the defaults are seeded and saved.
    /// </summary>
    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }
        else
        {
            initData();
        }
    }
	public  static void DataUpdate()
    {
		isPass_Tixian = 0;
		writeData();
    }
    static void readData()
    {
        List<CashVidoeConditionData> newList = new List<CashVidoeConditionData>();
        JsonObject dataJson = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
		// Unparsable data is deleted and replaced by the defaults, which initData saves again.
		if (dataJson == null)
		{
			PlayerPrefs.DeleteKey(dataUrl);
			initData();
			return;
        }
		// Missing top-level keys keep the current static values, but tier fields are read without
		// such checks.
		if (dataJson.ContainsKey("isPass_Tixian"))
		{
			isPass_Tixian = dataJson.GetInt("isPass_Tixian");
		}
		if (dataJson.ContainsKey("videoCount"))
		{
			videoCount = dataJson.GetInt("videoCount");
		}
		if (dataJson.ContainsKey("cashList"))
		{
			foreach (var item in dataJson.GetJsonArray("cashList"))
			{
				JsonObject itemJson = item as JsonObject;
				CashVidoeConditionData newData = new CashVidoeConditionData();
				newData.id = itemJson.GetInt("id");
				newData.level = itemJson.GetInt("level");
				newData.money = itemJson.GetFloat("money");
				newData.video = itemJson.GetInt("video");
				newData.goods_id = itemJson.GetInt("goods_id");
				newData.pass = itemJson.GetInt("pass");
				newList.Add(newData);
			}
		}
		// The list is replaced as a whole, so tiers not in the stored JSON are dropped.
		cashList = newList;
		CountNowLevel();
    }
    public static void writeData()
    {
        JsonObject dataJson = new JsonObject();
        JsonArray cashListJsonArray = new JsonArray();
        foreach (var item in cashList)
        {
            JsonObject itemJson = new JsonObject();
            itemJson.Add("id", item.id);
            itemJson.Add("level", item.level);
            itemJson.Add("money", item.money);
            itemJson.Add("video", item.video);
			itemJson.Add("goods_id", item.goods_id);
			itemJson.Add("pass", item.pass);
			cashListJsonArray.Add(itemJson);
        }
		dataJson.Add("cashList", cashListJsonArray);
		dataJson.Add("videoCount", videoCount);
		dataJson.Add("isPass_Tixian", isPass_Tixian);
		string data = dataJson.ToString();
        PlayerPrefs.SetString(dataUrl, data);

		CountNowLevel();
	}
	public static void initForNet(List<CashVidoeConditionData> netData)
    {
		// An empty server list changes nothing and saves nothing.
		if (netData.Count == 0)
		{
            return;
        }
        foreach (var item in netData)
        {
			// Tiers are matched by id. A matched tier gets the server's video, level, money and
			// goods_id, but it keeps its local pass, so a withdrawal already made stays marked.
			CashVidoeConditionData newData = cashList.Find(delegate (CashVidoeConditionData cashData) {
				return (cashData.id == item.id);
			});
			if (newData !=null)
			{
				newData.id = item.id;
				newData.video = item.video;
				newData.level = item.level;
				newData.money = item.money;
				newData.goods_id = item.goods_id;
			}
			else
			{
				cashList.Add(item);
			}
		}
		//排一遍顺序
		cashList.Sort(delegate (CashVidoeConditionData x, CashVidoeConditionData y) {
			return x.id.CompareTo(y.id);
		});
		writeData();
	}
	public static void SuccessTixian(int goods_id)
	{
		// The counter grows even when no tier has this goods_id, and if several tiers share it,
		// only the first one found is marked.
		isPass_Tixian++;
		CashVidoeConditionData newData =cashList.Find(delegate (CashVidoeConditionData cashData) {
			return (cashData.goods_id == goods_id);
		});
		if (newData != null)
		{
			newData.pass = 1;
		}
		writeData();
	}
	public static void ResetTodayPass()
    {
		isPass_Tixian = 0;
		writeData();
	}
	public static void CountNowLevel()
	{
		// Picks the first tier in list order whose level is at least braleTecData.showLevel. With
		// the defaults and showLevel 12, tier 3 (level 15, money 30) is picked, giving passLevel
		// 15, passCash 0.3 and NowID 3. If no tier qualifies, this object's defaults give level
		// 999, passCash 100 and id 99.
		CashVidoeConditionData nowData = new CashVidoeConditionData();
		for (int i = 0; i < cashList.Count; i++)
		{
			if (cashList[i].level >= braleTecData.showLevel)
			{
				nowData = cashList[i];
				break;
			}
		}
		passLevel = nowData.level;
		passCash = (float)Math.Round(nowData.money / 100, 2);
		NowID = nowData.id;
	}
	/// <summary>
	/// The argument is a list index, not a tier id: with the defaults GetData(1) returns the tier
	/// whose id is 2, and an index at or past the count returns a fresh object with default fields.
	/// </summary>
	public static CashVidoeConditionData GetData(int id)
    {
		CashVidoeConditionData nowData = new CashVidoeConditionData();
		if (id < cashList.Count)
		{
			nowData = cashList[id];
		}
        return nowData;
	}
	public static void AddVideoCount()
    {
		videoCount++;
		writeData();
	}
	public static void changeVideoAD(int finishAD)
	{
		// Overwrites the counter with the given total instead of adding to it, then saves.
		videoCount = finishAD;
		writeData();
	}
	static void initData()
    {
		// Seeds nine tiers with ids 1 to 9 and rising levels, and pass is left at 0 so no tier
		// counts as withdrawn.
		cashList = new List<CashVidoeConditionData>();
		CashVidoeConditionData item_0 = new CashVidoeConditionData();
		item_0.id = 1;
		item_0.level = 5;
		item_0.money = 30;
		item_0.video = 15;
		item_0.goods_id = 88001;
		cashList.Add(item_0);

		CashVidoeConditionData item_1 = new CashVidoeConditionData();
		item_1.id = 2;
		item_1.level = 10;
		item_1.money = 30;
		item_1.video = 30;
		item_1.goods_id = 88002;
		cashList.Add(item_1);

		CashVidoeConditionData item_2 = new CashVidoeConditionData();
		item_2.id = 3;
		item_2.level = 15;
		item_2.money = 30;
		item_2.video = 50;
		item_2.goods_id = 88003;
		cashList.Add(item_2);

		CashVidoeConditionData item_3 = new CashVidoeConditionData();
		item_3.id = 4;
		item_3.level = 25;
		item_3.money = 50;
		item_3.video = 100;
		item_3.goods_id = 88004;
		cashList.Add(item_3);

		CashVidoeConditionData item_4 = new CashVidoeConditionData();
		item_4.id = 5;
		item_4.level = 35;
		item_4.money = 50;
		item_4.video = 150;
		item_4.goods_id = 88005;
		cashList.Add(item_4);

		CashVidoeConditionData item_5 = new CashVidoeConditionData();
		item_5.id = 6;
		item_5.level = 45;
		item_5.money = 50;
		item_5.video = 200;
		item_5.goods_id = 88006;
		cashList.Add(item_5);

		CashVidoeConditionData item_6 = new CashVidoeConditionData();
		item_6.id = 7;
		item_6.level = 55;
		item_6.money = 50;
		item_6.video = 250;
		item_6.goods_id = 88007;
		cashList.Add(item_6);

		CashVidoeConditionData item_7 = new CashVidoeConditionData();
		item_7.id = 8;
		item_7.level = 75;
		item_7.money = 100;
		item_7.video = 350;
		item_7.goods_id = 88008;
		cashList.Add(item_7);

		CashVidoeConditionData item_8 = new CashVidoeConditionData();
		item_8.id = 9;
		item_8.level = 100;
		item_8.money = 100;
		item_8.video = 450;
		item_8.goods_id = 88009;
		cashList.Add(item_8);
		writeData();
	}

}
/// <summary>
/// The field defaults mark an entry that matches no real tier, as returned by GetData for an index
/// that is too large and used by CountNowLevel when nothing qualifies.
/// </summary>
public class CashVidoeConditionData
{
	public int pass;//是否已提现
	public int id = 99;
	public int goods_id = -1;//需要对应提现商品id
	public int level = 999;//达到对应关卡
	public float money = 10000;//提现额度
	public int video = 99;//观看视频次数
}
