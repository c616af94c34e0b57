/*
 * Stores the state of 14 cash-out entries, 0 for open and 1 for done, in PlayerPrefs as a JSON
 * array. Each element is an object whose ID key holds the status, not an index. Completing an
 * entry saves the list and refreshes NowPassLevel and NowPassCash from the first of the first six
 * entries still open.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
public class braleTecTixianData : MonoBehaviour 
{
	static List<int> myTixianData = new List<int>();
	static int MaxTixianButtonNum = 14;
	static string dataUrl_TXDD = "braleTec_QMPPL_UserData_TixianDemoData";

	public static int NowPassLevel = 0;
	public static float NowPassCash = 0;//当前通过的提现等级 的提现金额 用于提现页面中的显示

	public static void loading_UserData()
	{
		if(PlayerPrefs.HasKey(dataUrl_TXDD) && PlayerPrefs.GetString(dataUrl_TXDD) != "")
		{//获取UserData
			myTixianData = readTixianData();
		}else{
			myTixianData = new List<int>();
			for(int i=0;i<MaxTixianButtonNum;i++)
			{
				myTixianData.Add (0);
			}
			writeTXD_Data ();
		}
	}
	
	/***********************TixianDemoData数据************************/
	//读UserData数据
	static List<int> readTixianData()
	{//ID	，提现状态 0开启 1关闭
		List<int> newList = new List<int>();
		var jsonArray = SimpleJson.SimpleJson.DeserializeObject<JsonArray> (PlayerPrefs.GetString (dataUrl_TXDD));
		// A saved array of any other length is discarded and replaced with 14 open entries, which
		// also resets myTixianData directly.
		if(jsonArray.Count != MaxTixianButtonNum)
		{
			PlayerPrefs.DeleteKey(dataUrl_TXDD);
			myTixianData = new List<int>();
			for(int i=0;i<MaxTixianButtonNum;i++)
			{
				myTixianData.Add (0);
			}
			writeTXD_Data ();
			newList = myTixianData;
		}else{
			foreach (var item  in jsonArray)
			{
				var jsonObject = item as  JsonObject;
				// Each element must be an object with an ID key, and its value is the status.
				newList.Add (jsonObject.GetInt ("ID"));
			}
		}
		return newList;
	}
	//写UserData数据
	static void writeTXD_Data()
	{
		var jsonArray = new JsonArray ();
		foreach (var item in myTixianData)
		{
			var jsonObject = new SimpleJson.JsonObject ();
			jsonObject.Add("ID",item);
			jsonArray.Add (jsonObject);
		}
		string str  = jsonArray.ToString();
		PlayerPrefs.SetString (dataUrl_TXDD ,str);
	}

	public static void TixianComPlete(int id)//set one
	{
		// Ids at or past the list length are ignored here and return -1 from getMyTixianData.
		if(id >= myTixianData.Count)
		{
			return;
		}
		myTixianData[id] = 1;
		writeTXD_Data ();

		getNowPassLevel ();
	}
	public static int getMyTixianData(int id)
	{
		if(id >= myTixianData.Count)
		{
			return -1;
		}
		return myTixianData[id];
	}

	public static void getNowPassLevel()
	{
		// Finds the first open entry among ids 0 to 5. With 0 and 1 done, i is 2, so the level
		// comes from rule 3 and the cash is 0.5. If all six are done, both statics keep their
		// earlier values.
		for(int i=0;i<6;i++)
		{
			if(getMyTixianData (i) == 0)
			{//没完成
				NowPassLevel = braleTecCashRuleData.GetData(i+1).level;
				switch (i)
				{
				case 0:NowPassCash = 0.3f;break;
				case 1:NowPassCash = 0.3f;break;
				case 2:NowPassCash = 0.5f;break;
				case 3:NowPassCash = 1f;break;
				case 4:NowPassCash = 2f;break;
				case 5:NowPassCash = 15f;break;
				}
				return;
			}
		}
	}
}
