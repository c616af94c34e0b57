/*
 * Keeps a list of cash records, each with an amount, a type and a time string. The list is saved
 * to PlayerPrefs as a JSON array of objects, and loading_UserData rebuilds it from there.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
public class braleTecWalletData : MonoBehaviour 
{
	static List<walletData> myWalletData = new List<walletData>();
	static string dataUrl_WDL = "braleTec_QMPPL_UserData_WalletDataList";
	
	public static void loading_UserData()
	{
		if(PlayerPrefs.HasKey(dataUrl_WDL) && PlayerPrefs.GetString(dataUrl_WDL) != "")
		{//获取UserData
			myWalletData = readWalletData();
		}else{
			myWalletData = new List<walletData>();
			writeWalletData();
		}
	}
	
	/***********************WalletData数据************************/
	//读UserData数据
	static List<walletData> readWalletData()
	{
		List<walletData> walletDataList = new List<walletData>();
		var jsonArray = SimpleJson.SimpleJson.DeserializeObject<JsonArray>(PlayerPrefs.GetString(dataUrl_WDL));
		// Each element must be an object with cashNum, type and DataTime keys.
		foreach (var item in jsonArray)
		{
			var item2 = item as JsonObject;
			walletData newData = new walletData ();

			newData.cashNum = item2.GetFloat ("cashNum");
			newData.type = item2.GetString ("type");
			newData.DataTime = item2.GetString ("DataTime");
			
			walletDataList.Add (newData);
		}
		return walletDataList;
	}
	//写UserData数据
	static void writeWalletData()
	{
		var jsonArray = new JsonArray ();
		foreach (var item in  myWalletData)
		{
			var jsonObject = new SimpleJson.JsonObject ();
			
			jsonObject.Add ("cashNum" , item.cashNum);
			jsonObject.Add ("type" , item.type);
			jsonObject.Add ("DataTime" , item.DataTime);
			
			jsonArray.Add (jsonObject);
		}
		string str = jsonArray.ToString();
		PlayerPrefs.SetString (dataUrl_WDL ,str);
	}

	//记录普通提金币的数据
	public static void addWalletData(walletData newData)
	{
		// Appends the record and rewrites the whole array, so each save grows with the number of
		// records.
		myWalletData.Add (newData);
		writeWalletData ();
	}

	public static List<walletData> myWalleData()
	{
		// Returns the live list rather than a copy; changes made through it are not saved until
		// the next addWalletData.
		return myWalletData;
	}
}
