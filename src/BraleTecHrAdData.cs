/*
 * Keeps persistent counters that decide when an ad may be shown. There are three families, Good,
 * PERFECT and Popo, and all their counters are saved together as one JSON string under a single
 * PlayerPrefs key. loading_UserData must run first, because it either reads the saved counters or
 * creates default limits and saves them. For Good, PERFECT and Popo, an add method raises the
 * counter and a separate is-show check fires once the counter passes its limit; the two "_in_"
 * checks count and test in a single call. When a check fires, the limit is subtracted instead of
 * the counter being zeroed, so any surplus carries into the next round.
 */
using UnityEngine;
using System;

public class BraleTecHrAdData : MonoBehaviour
{
	private static string dataUrl = "braleTec_QMPPL_HrAdData";
	public static PlayHRAd_Data myData = new PlayHRAd_Data ();

	public static void loading_UserData(){
		if (PlayerPrefs.HasKey(dataUrl)&&PlayerPrefs.GetString(dataUrl)!=""){
			myData=readData();
        }
        else
        {
            myData=new PlayHRAd_Data();
			myData.max_Good_ADNum = 2;
			// With equal int bounds, Unity's Random.Range returns that bound, so each of these
			// limits is 1.
			myData.max_PERFECT_ADNum = UnityEngine.Random.Range (1, 1);
			myData.max_Popo_ADNum = UnityEngine.Random.Range (1, 1);

			myData.max_PERFECT_in_ADNum = UnityEngine.Random.Range(1,1);
			myData.max_Popo_in_ADNum = UnityEngine.Random.Range(1,1);
		

			writeData ();
        }
	}
	private static PlayHRAd_Data readData(){
		PlayHRAd_Data temp = new PlayHRAd_Data();
		SimpleJson.JsonObject myJson=SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(PlayerPrefs.GetString(dataUrl));

		// Each key is read without a presence check and must match the name writeData uses for it.
		temp.now_Good_ADNum = myJson.GetInt("now_Good_ADNum");
		temp.max_Good_ADNum = myJson.GetInt("max_Good_ADNum");


		temp.now_PERFECT_ADNum = myJson.GetInt("now_PERFECT_ADNum");
		temp.max_PERFECT_ADNum = myJson.GetInt("max_PERFECT_ADNum");
		temp.now_PERFECT_in_ADNum = myJson.GetInt("now_PERFECT_in_ADNum");
		temp.max_PERFECT_in_ADNum = myJson.GetInt("max_PERFECT_in_ADNum");

		temp.now_Popo_ADNum = myJson.GetInt("now_Popo_ADNum");
		temp.max_Popo_ADNum = myJson.GetInt("max_Popo_ADNum");
		temp.now_Popo_in_ADNum = myJson.GetInt("now_Popo_in_ADNum");
		temp.max_Popo_in_ADNum = myJson.GetInt("max_Popo_in_ADNum");

		return temp;
	}

	public static void writeData(){
		SimpleJson.JsonObject myJson = new SimpleJson.JsonObject();
		myJson.Add("now_Good_ADNum",myData.now_Good_ADNum);
		myJson.Add("max_Good_ADNum",myData.max_Good_ADNum);

		myJson.Add("now_PERFECT_ADNum",myData.now_PERFECT_ADNum);
		myJson.Add("max_PERFECT_ADNum",myData.max_PERFECT_ADNum);

		myJson.Add("now_PERFECT_in_ADNum",myData.now_PERFECT_in_ADNum);
		myJson.Add("max_PERFECT_in_ADNum",myData.max_PERFECT_in_ADNum);

		myJson.Add("now_Popo_ADNum",myData.now_Popo_ADNum);
		myJson.Add("max_Popo_ADNum",myData.max_Popo_ADNum);

		myJson.Add("now_Popo_in_ADNum",myData.now_Popo_in_ADNum);
		myJson.Add("max_Popo_in_ADNum",myData.max_Popo_in_ADNum);

		string myJsonString=myJson.ToString();
		PlayerPrefs.SetString(dataUrl,myJsonString);
	}

	public static void addShowGoodAD(){
		myData.now_Good_ADNum ++;
		writeData ();
	}
	public static bool isShowGoodAD(){
		bool isShow = false;
		// Example: with a limit of 2, three addShowGoodAD calls make the count 3, which exceeds 2,
		// so this returns true and leaves 1. Two more adds are then needed before it fires again.
		if (myData.now_Good_ADNum > myData.max_Good_ADNum) {
			isShow = true;

			myData.now_Good_ADNum -= myData.max_Good_ADNum;
			myData.max_Good_ADNum = 2;
		}
		// This check saves even when no ad is due, while the other checks save only when they
		// fire.
		writeData ();
		return isShow;
	}

	public static void addShowPERFECTAD(){
		myData.now_PERFECT_ADNum ++;
		writeData ();
	}
	public static bool isShowPERFECTAD(){
		bool isShow = false;
		if (myData.now_PERFECT_ADNum > myData.max_PERFECT_ADNum) {
			isShow = true;
			
			myData.now_PERFECT_ADNum -= myData.max_PERFECT_ADNum;
			myData.max_PERFECT_ADNum = UnityEngine.Random.Range(1,1);

			writeData ();
		}
		return isShow;
	}
	public static bool isShowPERFECT_in_AD(){
		bool isShow = false;
		// Counting happens before the test. With a limit of 1 and a count of 0, the first call
		// reaches 1 and returns false. The second call reaches 2, returns true and leaves 1, so
		// every later call also returns true.
		myData.now_PERFECT_in_ADNum ++;
		if (myData.now_PERFECT_in_ADNum > myData.max_PERFECT_in_ADNum) {
			isShow = true;
			
			myData.now_PERFECT_in_ADNum -= myData.max_PERFECT_in_ADNum;
			myData.max_PERFECT_in_ADNum = UnityEngine.Random.Range(1,1);

			writeData ();
		}
		return isShow;
	}

	public static void addShowPopoAD(){
		myData.now_Popo_ADNum ++;
		writeData ();
	}
	public static bool isShowPopoAD(){
		bool isShow = false;
		if (myData.now_Popo_ADNum > myData.max_Popo_ADNum) {
			isShow = true;
			
			myData.now_Popo_ADNum -= myData.max_Popo_ADNum;
			myData.max_Popo_ADNum = UnityEngine.Random.Range(1,1);
			
			writeData ();
		}
		return isShow;
	}
	public static bool isShowPopo_in_AD(){
		bool isShow = false;
		// Counts and tests in one call like isShowPERFECT_in_AD, so each call counts as one chance
		// to show.
		myData.now_Popo_in_ADNum ++;
		if (myData.now_Popo_in_ADNum > myData.max_Popo_in_ADNum) {
			isShow = true;
			
			myData.now_Popo_in_ADNum -= myData.max_Popo_in_ADNum;
			myData.max_Popo_in_ADNum = UnityEngine.Random.Range(1,1);
			
			writeData ();
		}
		return isShow;
	}
}
