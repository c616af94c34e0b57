/*
 * Keeps a quick red pack use counter and countdown in memory and mirrors every change to
 * PlayerPrefs as JSON. loading_UserData must run first to load or create the record. The other
 * methods then use up uses, refill them and tick down the wait.
 */
using UnityEngine;
using SimpleJson;
public class braleTecQuickRedPackData : MonoBehaviour 
{
	static string dataUrl_QRPDD = "braleTec_QMPPL_UserData_QuickRedPackData";
	static QuickRedPackData myRedPackData = new QuickRedPackData();
	
	public static void loading_UserData()
	{
		// A missing or empty key creates default values and saves them right away.
		if(PlayerPrefs.HasKey(dataUrl_QRPDD) && PlayerPrefs.GetString(dataUrl_QRPDD) != "")
		{//获取UserData
			myRedPackData = readQuickRedPackData();
		}else{
			myRedPackData = new QuickRedPackData();
			writeQuickRedPackData();
		}
	}

	/***********************QuickRedPackData数据************************/
	//读UserData数据
	static QuickRedPackData readQuickRedPackData()
	{
		QuickRedPackData data = new QuickRedPackData();
		var jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl_QRPDD) );
		data.timeNum = jsonObject.GetInt("timeNum");
		data.PlayTime = jsonObject.GetFloat("PlayTime");
		return data;
	}
	//写UserData数据
	static void writeQuickRedPackData()
	{
		var jsonObject = new JsonObject() { 
			{ "timeNum", myRedPackData.timeNum  },
			{ "PlayTime", myRedPackData.PlayTime  }
		};
		string str = jsonObject.ToString();
		PlayerPrefs.SetString (dataUrl_QRPDD ,str);
	}

	public static void DataUpdate()
	{
		// Refills only when fewer than 3 uses remain: 2 left becomes 5 with no wait, while 3 or
		// more stay as they are. The record is saved either way.
		if(myRedPackData.timeNum < 3)
		{
			myRedPackData.timeNum = 5;
			myRedPackData.PlayTime = 0;
		}
		writeQuickRedPackData ();
	}
	public static bool userQuickRedPackTime()
	{
		if(myRedPackData.timeNum>0)
		{
			// Using one starts a 180-second wait; the save inside resetQuickRedPackTime and the
			// save after it write the same state.
			myRedPackData.timeNum--;
			resetQuickRedPackTime ();
			writeQuickRedPackData ();
			return true;
		}else{
			return false;
		}
	}
	public static int GetQuickRedPackTime()
	{
		return myRedPackData.timeNum;
	}

	public static void resetQuickRedPackTime()
	{
		myRedPackData.PlayTime = 180;//3 * 60
		writeQuickRedPackData ();
	}
	public static void delQuickRedPack_waitTime(float delNum)
	{
		// Subtracts elapsed seconds and clamps at zero, so 1.5 minus 2 gives 0. It saves on every
		// call, so calling it each frame writes PlayerPrefs each frame.
		myRedPackData.PlayTime -= delNum;
		if(myRedPackData.PlayTime < 0f)
		{
			myRedPackData.PlayTime = 0f;
		}
		writeQuickRedPackData ();
	}
	public static float GetQuickRedPack_waitTime()
	{
		return myRedPackData.PlayTime;
	}
}
