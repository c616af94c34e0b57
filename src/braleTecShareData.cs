/*
 * Loads the share count from a JSON string under one PlayerPrefs key and writes a zero count when
 * the key is missing or empty; nothing here changes the count afterwards.
 */
using UnityEngine;
using SimpleJson;
public class braleTecShareData : MonoBehaviour
{
	static string dataUrl = "braleTec_QMPPL_ShareData";
	static int shareNum = 0;//分享次数

	public static void loading_Data()
	{
		if(PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
		{//获取分享数据
			var jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
			shareNum = jsonObject.GetInt("shareNum");
		}else{
			shareNum = 0;
			writeData();
		}
	}

	static void writeData()
	{
		var jsonObject = new JsonObject() {
			{ "shareNum", shareNum }
		};
		PlayerPrefs.SetString(dataUrl, jsonObject.ToString());
	}
}
