/*
 * Tracks a day-based check-in: the current day, the videos watched that day and whether the day's
 * reward was claimed, saved to PlayerPrefs as JSON after every change. loading_Data must run
 * before any other use. DataUpdate advances the day, and on days day1, day2 and day3 it also
 * requires the matching cash-out entry in braleTecTixianData to be done.
 */
using UnityEngine;
using SimpleJson;
public class braleTecSigninData : MonoBehaviour 
{
	static string dataUrl = "braleTec_QMPPL_SigninData";
	/// <summary>
	/// MaxVideoNum and MaxDay are never saved, so they always come from these defaults.
	/// </summary>
	class SigninData
	{
		public int Day = 1;//天数
		public int VideoNum = 0;//视频的数量
		public int MaxVideoNum = 15;//达到视频量
		public int MaxDay = 15;//最大天数

		public int IsPass = 0;//0不是  1是
	}
	static SigninData myData = new SigninData();
	public static int day1 = 2;
	public static int day2 = 5;
	public static int day3 = 15;

	public static void loading_Data()
	{
		if(PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
		{//获取signin数据
			myData = readData();
		}else{
			myData = new SigninData();
			writeData();
		}
	}

	/***********************braleTecSigninData数据************************/
	//读UserData数据
	static SigninData readData()
	{
		SigninData data = new SigninData();
		var jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl) );
		// Missing keys keep their defaults, so a saved record without a field still loads.
		if(jsonObject.ContainsKey("Day"))
		{
			data.Day = jsonObject.GetInt("Day");
		}
		if(jsonObject.ContainsKey("VideoNum"))
		{
			data.VideoNum = jsonObject.GetInt("VideoNum");
		}
		if(jsonObject.ContainsKey("IsPass"))
		{
			data.IsPass = jsonObject.GetInt("IsPass");
		}
		return data;
	}
	//写UserData数据
	static void writeData()
	{
		var jsonObject = new JsonObject() { 
			{ "Day", myData.Day  },
			{ "VideoNum", myData.VideoNum  },
			{ "IsPass", myData.IsPass  }
		};
		string str = jsonObject.ToString();
		PlayerPrefs.SetString (dataUrl ,str);
	}

	public static void DataUpdate()
	{
		// The video count resets on every call, even when the day does not advance.
		myData.VideoNum = 0;
		// The day advances only after the reward was claimed and while Day is below MaxDay; for
		// example Day 4 with IsPass 1 becomes Day 5 with IsPass 0.
		if(myData.IsPass == 1)
		{
			if(myData.Day < myData.MaxDay)
			{
				if(myData.Day == day1)
				{
					// A 0 or -1 entry leaves both Day and IsPass unchanged, so the claimed state
					// carries into the next update.
					if(braleTecTixianData.getMyTixianData(0) > 0)
					{//第2天完成了提现 才能升级天数 否则不升级天数并且重置提交状态
						myData.Day++;
						myData.IsPass = 0;
					}
				}else
				if(myData.Day == day2)
				{
					if(braleTecTixianData.getMyTixianData(1) > 0)
					{//第五天完成了 才能升级天数 否则不升级天数并且重置提交状态
						myData.Day++;
						myData.IsPass = 0;
					}
				}else
				if(myData.Day == day3)
				{
					if(braleTecTixianData.getMyTixianData(2) > 0)
					{//第15天完成了 才能升级天数 否则不升级天数并且重置提交状态
						myData.Day++;
						myData.IsPass = 0;
					}
				}else{
					myData.Day++;
					myData.IsPass = 0;
				}
			}
		}
		writeData ();
		Debug.Log ("@@DataUpdate =" + myData.VideoNum);
	}

	public static void AddSigninVideoNum()
	{
		myData.VideoNum++;
		// The count caps at MaxVideoNum; with 15, the 16th call still reports 15.
		if(myData.VideoNum >= myData.MaxVideoNum)
		{
			myData.VideoNum = myData.MaxVideoNum;
		}

		if(AsMgr.ins)
		{
			// The event name carries the day, so day 3 gives daka_day3_rate, with the current
			// count as the value.
			AsMgr.ins.statisticalYMEvents ("daka_day" + myData.Day.ToString () + "_rate" ,myData.VideoNum.ToString());
		}
		writeData ();
	}

	public static int today()
	{
		return myData.Day;
	}
	public static bool showRedPoint()
	{
		if(myData.VideoNum >= myData.MaxVideoNum)
		{
			return true;
		}
		return false;
	}
	public static bool signinCompete()
	{//签到完成后领取奖励
		// Always succeeds and only sets the flag; the day itself moves on in DataUpdate.
		myData.IsPass = 1;
		writeData();
		return true;
	}
	public static bool isPass()
	{
		if(myData.IsPass != 0)
		{
			return true;
		}
		return false;
	}
	public static string lbProressTips()
	{
		return myData.VideoNum.ToString () + "/" + myData.MaxVideoNum;
	}

	public static int signinDay()
	{//当前签到第几天了
		return myData.Day;
	}
}
