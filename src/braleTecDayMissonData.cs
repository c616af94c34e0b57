/*
 * Keeps one counter record per day for five daily task kinds, as a list saved in PlayerPrefs as a
 * JSON array; the last entry is the current day. loading_UserData restores the list or starts it
 * with one empty entry. DataUpdate appends a new entry at each daily rollover, addDay_MissonData
 * raises a counter on the last entry, and GetDay_MissonData reads any day by its list index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class braleTecDayMissonData:MonoBehaviour{
    
    private static List<Day_MissonData> myDayMissonDataList = new List<Day_MissonData>();
    
    private static string dataUrl_DMD="braleTec_QMPPL_UserData_DayMissonData";//玩家数据存放的地方
    
    //导入数据
    public static void loading_UserData(){
        // An empty stored string is treated like a missing key and replaced with a list holding
        // today's entry.
        if (PlayerPrefs.HasKey(dataUrl_DMD)&&PlayerPrefs.GetString(dataUrl_DMD)!=""){
            myDayMissonDataList=readDay_MissonDatas();
        }else{
            myDayMissonDataList=new List<Day_MissonData>();
            myDayMissonDataList.Add(new Day_MissonData());
            writeDay_MissonDatas();
        }
    }
    //读取新
    private static List<Day_MissonData> readDay_MissonDatas(){
        // Entries are restored in their saved order, so a day's list index stays the same across
        // runs.
        List<Day_MissonData> newUserData=new List<Day_MissonData>();
        
        SimpleJson.JsonArray JSONArray = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonArray>(PlayerPrefs.GetString(dataUrl_DMD));
        foreach(object item in JSONArray)
        {
            SimpleJson.JsonObject JSONObject = item as SimpleJson.JsonObject;
            Day_MissonData temp = new Day_MissonData();
            temp.fuli = JSONObject.GetInt("fuli");
            temp.shipin = JSONObject.GetInt("shipin");
            temp.tiaozhan = JSONObject.GetInt("tiaozhan");
            temp.zuanpan = JSONObject.GetInt("zuanpan");
            temp.linghongbao = JSONObject.GetInt ("linghongbao");
            newUserData.Add(temp);
        }


        return newUserData;
    }
    //存储
    private static void writeDay_MissonDatas(){
        SimpleJson.JsonArray JSONArray = new SimpleJson.JsonArray ();
        
        foreach(Day_MissonData item in myDayMissonDataList)
        {
            SimpleJson.JsonObject missonDict = new SimpleJson.JsonObject ();
            missonDict.Add("fuli",item.fuli);
            missonDict.Add("tiaozhan",item.tiaozhan);
            missonDict.Add("shipin",item.shipin);
            missonDict.Add("zuanpan",item.zuanpan);
            missonDict.Add("linghongbao",item.linghongbao);
            JSONArray.Add(missonDict);
        }

        string myJsonString=JSONArray.ToString();
        PlayerPrefs.SetString(dataUrl_DMD,myJsonString);
    }
    
    //第二天时第一次加载新的+1
    public static void DataUpdate(){
        // braleTecData.DataUpdate calls this alongside its missonDay increment, so the new empty
        // entry becomes today's record.
        myDayMissonDataList.Add(new Day_MissonData());
        writeDay_MissonDatas();
    }





    //天数的新增记录
    public static void addDay_MissonData(string type){
        // An empty list gets an entry first, so the last-entry index below is never -1.
        if(myDayMissonDataList.Count==0)
        {
            myDayMissonDataList.Add(new Day_MissonData());
        }
        
        // An unknown type changes nothing, but the list is still saved.
        switch(type){
            case "tiaozhan":
                myDayMissonDataList[myDayMissonDataList.Count-1].tiaozhan++;
                break;
            case "shipin":
                myDayMissonDataList[myDayMissonDataList.Count-1].shipin++;
                break;
            case "zuanpan":
                myDayMissonDataList[myDayMissonDataList.Count-1].zuanpan++;
                break;
            case "fuli":
                myDayMissonDataList[myDayMissonDataList.Count-1].fuli++;
                break;
            case "linghongbao":
                myDayMissonDataList[myDayMissonDataList.Count-1].linghongbao++;
                break;
        }
        writeDay_MissonDatas();
    }
    
    
    
    
    //读取
    public static int GetDay_MissonData(int day,string type){
        // A day past the end of the list reads as 0, as does an unknown type; for example, with
        // three entries, day 3 returns 0.
        if(day<myDayMissonDataList.Count)
        {

            int returnNum=0;
            switch(type){
            case "tiaozhan":
                returnNum =myDayMissonDataList[day].tiaozhan;
                break;
            case "shipin":
                returnNum=myDayMissonDataList[day].shipin;
                break;
            case "zuanpan":
                returnNum=myDayMissonDataList[day].zuanpan;
                break;
            case "fuli":
                returnNum =myDayMissonDataList[day].fuli;
                break;
            case "linghongbao":
                returnNum =myDayMissonDataList[day].linghongbao;
                break;
            }
            return returnNum;
        }
        return 0;
    }

}
