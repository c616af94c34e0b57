/*
 * Holds game-wide settings as public static fields with fixed starting values, plus a setting time
 * kept as JSON in PlayerPrefs under BaiscSetting_dataUrl. isNewplayerUpload compares a given time
 * with the stored one to report a change, storing the new time and calling braleTecData.DataUpdate
 * when they differ. WriteSetData only writes when nothing is stored yet.
 */
using SimpleJson;

using System.Collections.Generic;
using UnityEngine;

public class braleTecCommonData
{
	//基础信息******************************************************************************
	public static bool isLocal = false;// 是否本地测试
	public static string verson = "3.0"; //sy_verson3.0 Sy游戏版本号
	public static string gameId = "YOUR_GAME_ID";
	public static string screct = "YOUR_GAME_SECRET";
	public static bool isSp = false;//审核页面(true屏蔽游戏)
	public static bool isBraletecCheck = false;//2020.12.17全屏审核（true提现页面弹成功）

	public static float addCash = 0.005f;//增加的提现基础额度
	public static float addMaxCash = 0.0f;//增加的额度上限
	public static float interstitialOpenDelayTime = 0.5f; //关闭广告打开弹窗时间
	//广告控制******************************************************************************
	public static bool isBraletec_WhiteBag = false;//白包，不走任何渠道，只走管家服务器，不展示广告
	public static bool isCloseAD = false;
 	//入口控制******************************************************************************
	public static bool open_Signin = true;//sy_是否打开每日签到（true打开）
	public static bool open_NeiDao = true;//sy_是否打开内测（true打开）
	public static bool open_Share = false;//sy_是否打开分享（true打开）
	public static bool open_Haoli = true;//sy_是否打开每日福利（true打开）
	public static bool open_MiniTixian = true;
	public static bool open_Fuli = true;//sy_是否打开每日福利（true打开）
	public static bool open_Qiandao = true;//sy_是否打开每日签到（true打开）
	public static int open_InterstitialAdNum = 4;//sy_开启插屏的次数（当前关卡多少次后开启0实际上是2第一关）
	//福利
	public static bool isNewplayer = false;//sy_是否是新手
	public static bool isOpenNotice = false;//sy_是否自动弹出公告
	public static int maxRedPack = 1;//打开红包封面数量
	public static int maxArraycounter = 1;
	public static bool isShowFullVideo = false;//sy_是否展示插屏视频
	public static string video_Type = "";//sy_插屏的类型
	public static string video_Type_cn = "";
	public static float popoCash = 0f;//sy_首次提现金额
	public static int outBall = 0;//sy_移走小球活动开启提现档位
	public static int outBallMax = 0;
	public static float outRatio = 0.7f;//sy_移走小球活动概率
	public static float showRatio = 0.001f;

	public static string gameType = "";//原生快应用【client自己读取】

	public static int MaxLift = 5;
	public static int addLiftTime_Min = 60;

	public static int missonProgress_Pass1 = 35;
	public static int missonProgress_Pass2 = 100;
	public static bool isLevelComplete = false;//是否等级结算后弹出签到
	public static int touchClose = 0;
	public static int maxPopoRedPack = 5;//sy_首次提现红包封面上限
	public static int maxContinueDay = 10;//sy_连续提现天数
	/// <summary>
	/// These instances are created once when the class loads, so all callers that read these fields
	/// share and change the same objects.
	/// </summary>
	public static walletData interactiveWalletData = new walletData();//互动钱包余额携带数据
	public static PlatformData myPlatformData = new PlatformData();//平台数据

	/// <summary>
	/// Starts empty, and nothing in this class adds entries.
	/// </summary>
	public static List<OpenRedPackWindowData> myOpenRedPackWindowData = new List<OpenRedPackWindowData>();

	public static int useLift = 0;
	public static bool isShowNewPlayerGift = false;

	/// <summary>
	/// This key is separate from the tier data key, so the two JSON strings are stored and deleted
	/// independently.
	/// </summary>
	public static string BaiscSetting_dataUrl = "braleTec_QMPPL_BaiscSettingData";
    /// <summary>
    /// Writes only when the key is absent, so an existing stored time is never overwritten here.
    /// </summary>
    public static void WriteSetData(string setting_Time)
    {
        if (!PlayerPrefs.HasKey(BaiscSetting_dataUrl))
        {
            JsonObject dataJson = new JsonObject();
            dataJson.Add("setting_Time", setting_Time);
            string data = dataJson.ToString();
            PlayerPrefs.SetString(BaiscSetting_dataUrl, data);
		}
	}
	/// <summary>
	/// Returns false on the first call, which only stores the time, and also whenever the stored
	/// time equals the given one or the stored JSON lacks setting_Time, in which case nothing is
	/// written. For example, with "A" stored, passing "A" returns false, while passing "B" stores
	/// "B", calls braleTecData.DataUpdate and returns true.
	/// </summary>
	public static bool isNewplayerUpload(string setting_Time)
	{
		if (!PlayerPrefs.HasKey(BaiscSetting_dataUrl))
		{
			JsonObject dataJson = new JsonObject();
			dataJson.Add("setting_Time", setting_Time);
			string data = dataJson.ToString();
			PlayerPrefs.SetString(BaiscSetting_dataUrl, data);
			return false;
		}
		JsonObject dataJson_2 = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(BaiscSetting_dataUrl));

		if (dataJson_2.ContainsKey("setting_Time"))
		{
			string new_setting_Time = dataJson_2.GetString("setting_Time");
			Debug.Log("@@____"+new_setting_Time+"/"+ setting_Time);
			if (new_setting_Time == null)
			{
				// The key is deleted first because WriteSetData skips writing while the key
				// exists.
				PlayerPrefs.DeleteKey(BaiscSetting_dataUrl);
				WriteSetData(setting_Time);
				return true;
			}
			// A changed time replaces the stored one and calls braleTecData.DataUpdate before
			// returning true, so the next call with the same time returns false.
			if (!new_setting_Time.Equals(setting_Time))
			{
				//消耗
				JsonObject dataJson = new JsonObject();
				dataJson.Add("setting_Time", setting_Time);
				string data = dataJson.ToString();
				PlayerPrefs.SetString(BaiscSetting_dataUrl, data);
				braleTecData.DataUpdate();
				return true;
			}
			return false;
		}
		else
		{
			return false;
		}

	}
}
public class OpenRedPackWindowData
{
	public string name;
	public bool isDouble;
	public float cashNum;

}
public class PlatformData
{
	public int os;
	public string game = "YOUR_GAME_NAME";
	public string channel = "tt";

}
