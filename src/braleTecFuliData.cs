/*
 * Tracks a count of fuli uses and a wait timer, saved together as JSON under one PlayerPrefs key.
 * DelFuliTime spends uses, resetFuliWaitTime sets the timer to 600, and delFuli_waitTime counts it
 * down. DataUpdate refills uses at each daily rollover.
 */
using UnityEngine;


//福利时间的相关组建
public class braleTecFuliData:MonoBehaviour{
    
    private static FuliData myFuliData=new FuliData();//福利类数据
    
    private static string dataUrl_FLDD="braleTec_QMPPL_UserData_fuliData";//福利数据存放的地方
    
    //导入数据
    public static void loading_UserData(){
        if (PlayerPrefs.HasKey(dataUrl_FLDD)&&PlayerPrefs.GetString(dataUrl_FLDD)!=""){
            myFuliData=readFuliData();
        }else{
            myFuliData=new FuliData();
            writeFuliData();
        }
    }
    //数据更新
    public static void DataUpdate(){
        // The count is refilled to 3 only when it is below 3, and the timer is cleared at the same
        // time; a count above 3 is kept as it is.
        if(myFuliData.timeNum<3){
            myFuliData.timeNum=3;
            myFuliData.PlayTime = 0f;
        }
        writeFuliData();
        
    }
    //读取数据
    private static FuliData readFuliData(){
        FuliData newFuliData=new FuliData();
        SimpleJson.JsonObject myJson=SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(PlayerPrefs.GetString(dataUrl_FLDD));

		newFuliData.timeNum = myJson.GetInt("timeNum");
		newFuliData.PlayTime = myJson.GetFloat("PlayTime");
        
        return newFuliData;
    }
    //存储数据
    private static void writeFuliData(){
        SimpleJson.JsonObject myJson = new SimpleJson.JsonObject();
        myJson.Add("timeNum",myFuliData.timeNum);
		myJson.Add("PlayTime",myFuliData.PlayTime);

        string myJsonString=myJson.ToString();
        PlayerPrefs.SetString(dataUrl_FLDD,myJsonString);
    }

	//检查福利次数是否够
	public static bool userFuliTime(){
		if(myFuliData.timeNum>0){
			return true;
		}
		return false;
	}
	//使用福利券
	public static void DelFuliTime(){
		// The count never drops below 0, and the data is saved only when a use is actually spent.
		if(myFuliData.timeNum>0){
			myFuliData.timeNum--;
			writeFuliData();
		}
    }
    //获取福利次数
    public static int GetFuliTime(){
        return myFuliData.timeNum;
    }



    public static void resetFuliWaitTime(){
		myFuliData.PlayTime = 600f;
        
        writeFuliData();
    }



    public static void delFuli_waitTime(float delNum){
		myFuliData.PlayTime -= delNum;
		// The timer is clamped at 0; for example, 5 minus 8 stores 0.
		if(myFuliData.PlayTime <0f){
			myFuliData.PlayTime = 0;
		}

        writeFuliData();
    }


    public static float GetFuli_waitTime(){
		return myFuliData.PlayTime;
    }
}
