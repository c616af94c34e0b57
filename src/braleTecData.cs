/*
 * Holds the player's main save record in a static userData, which every getter and setter here
 * works on, and persists it as one JSON string in PlayerPrefs. The record covers cash, level,
 * mission progress, sign-in, turntable, item counts and login info. loading_UserData must run
 * before the other methods: it restores the level from separate PlayerPrefs keys, reads or creates
 * the record, then calls the loaders of the other data modules. DataUpdate performs the daily
 * rollover, first for this record and then for several of those modules. Almost every mutator ends
 * with writeUserData, which rebuilds and rewrites the whole JSON, so the saved copy follows memory
 * after each change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class braleTecData : MonoBehaviour {
    /// <summary>
    /// This key holds the whole main record; clearData deletes it along with every other
    /// PlayerPrefs key.
    /// </summary>
    public static string dataUrl="braleTec_QMPPL_UserData";//玩家数据存放的地方
    //挑战等级
    public static int showLevel=1;
	public static int maxLevel=100;
    private static userData myData = new userData();//当前玩家数据
    private static QuickRedPackData myRedPackData = new QuickRedPackData();//当前红包数据
    /// <summary>
    /// getCashPower reports this value, and every method that assigns it sets it to 1.
    /// </summary>
    private static int cashPower=1;//现金倍数
    private static float saveLife_cash = 119f;//最大了  红包数值最高是119
    /// <summary>
    /// powerUp_Cash multiplies a cash amount by this scale to get a whole-number display value.
    /// </summary>
    private static float CashMagnification = 10000;//放大倍数

    //导入数据
    public static void loading_UserData(){
        // The presence of QMPPL_OpenLevel marks an existing player. A first run starts at level 1
        // and saves both the unlocked level and the shown level.
        if (!PlayerPrefs.HasKey("QMPPL_OpenLevel"))
        {
            showLevel = 1;
            PlayerPrefs.SetInt("QMPPL_OpenLevel", showLevel);//新手解锁关卡
            PlayerPrefs.SetInt("QMPPL_ShowLevel", showLevel);//当前显示着的关卡
        }
        else
        {
            showLevel=PlayerPrefs.GetInt("QMPPL_ShowLevel");
        }


        // An empty saved string counts as no save, so a fresh record is created and written at
        // once.
        if (PlayerPrefs.HasKey(dataUrl)&&PlayerPrefs.GetString(dataUrl)!="")
        {
            myData=readUserData();
        }
        else
        {
            myData=new userData();
            writeUserData();
        }
        // Each module below loads its own PlayerPrefs data. Until this runs, the statics of the
        // modules shown, such as the day-mission list and the fuli data, hold only their field
        // defaults.
        braleTecQuickRedPackData.loading_UserData();          //红包提到数据
        braleTecDayMissonData.loading_UserData();             //导入任务数据
        braleTecWalletData.loading_UserData();                //钱包数据的读取
        braleTecTixianData.loading_UserData();
        braleTecFuliData.loading_UserData();                  //时间数据的获取

        BraleTecWorkData.loading_WorkData();                  //数据的初始化

        braleTecShareData.loading_Data();                     //提到数据

        braleTecSigninData.loading_Data();                    //签到数据

        BraleTecADData.loading_UserData();                    //广告数据~

        BraleTecHrAdData.loading_UserData();

        braleTecCashVidoeConditionData.loading_UserData();

        braleTecCashRuleData.loading_UserData();

    }
    //数据更新
    public static void DataUpdate(){

        // The date is stored as a short date string in the current culture. missonDay here and the
        // day-mission list in braleTecDayMissonData.DataUpdate both grow by one in this call,
        // which keeps missonDay as the index of today's entry.
        myData.NowData = DateTime.Now.ToShortDateString();
        myData.missonDay ++;
        // A sign-in made on the previous day is added to the total, and the flag is cleared for
        // the new day.
        if(myData.mysigninData.isPass!=0){
            myData.mysigninData.signinDay ++;
            myData.mysigninData.isPass =0;
        }
        // A flagged day extends the streak, capped at maxContinueDay. An unflagged day resets the
        // streak to 0 unless it had already reached the cap, in which case it is kept. Example: a
        // streak of 3 with no continued sign-in becomes 0.
        if(myData.mysigninData.isContinuePass!=0)
        {
            myData.mysigninData.continueSigninDay ++;
            myData.mysigninData.isContinuePass =0;
            if(myData.mysigninData.continueSigninDay>=braleTecCommonData.maxContinueDay){
                myData.mysigninData.continueSigninDay = braleTecCommonData.maxContinueDay;
            }
        }
        else //如果有连续签到数据
        {
            //并且没超过    已全部完成天数
            if(myData.mysigninData.continueSigninDay < braleTecCommonData.maxContinueDay)    
            {
                myData.mysigninData.continueSigninDay =0;
            }
            myData.mysigninData.isContinuePass =0;
        }

        //提额数据修改
        if(myData.myTurnTableData.QuanNum < 2){
            myData.myTurnTableData.QuanNum = 2;
        }
        myData.myTurnTableData.AdProcess = 10;

        //每日视频记数
        myData.everyDay_VideoAD =0;
        //日常数据更新
        writeUserData();

        //导入红包数据更新
        braleTecQuickRedPackData.DataUpdate();
        //导入任务数据更新
        braleTecDayMissonData.DataUpdate();
        braleTecFuliData.DataUpdate();//时间数据的更新
        BraleTecWorkData.DataUpdate();        //数据加载回来后


        braleTecSigninData.DataUpdate();      //签到数据更新

        BraleTecADData.DataUpdate();          //广告次数更新
        braleTecCashVidoeConditionData.DataUpdate();      //广告提现数据记录

    }

    //用户信息读取
    public static UserInfo myUserInfo(){
        return myData.myUserInfo;
    }
    //用户数据存档
    public static void saveUserInfo(UserInfo data){
        myData.myUserInfo=data;
        writeUserData();
    }
    //退出登录  测试用

    public static void ClearUserInfo(){
        myData.myUserInfo = new UserInfo();
        writeUserData();
    }

    //检查是否已经有登录
    public static bool checkHaveLogin(){
        
        // Only an empty openid counts as logged out.
        if(myData.myUserInfo.openid==""){
            return false;
        }
        return true;
    }
    //玩家升级
    public static void levelUp(){
        // showLevel keeps growing past maxLevel, while the unlocked level stored wraps within
        // 1..maxLevel. Example: showLevel 101 stores 1, showLevel 200 stores 100.
        showLevel=showLevel+1;
        if(showLevel%maxLevel!=0){
            PlayerPrefs.SetInt("QMPPL_OpenLevel",showLevel%maxLevel);
        }
        else
        {
            PlayerPrefs.SetInt("QMPPL_OpenLevel",maxLevel);
        }
        // The unbounded shown level is saved separately, and it is the value loading_UserData
        // restores.
        PlayerPrefs.SetInt("QMPPL_ShowLevel",showLevel);
    }
    //现金红包系统


    //获取玩家现有多少钱
    public static float getCash(){
        // A null record yields 0 here instead of throwing.
        if( myData == null ){

            return 0f;
        }

        return myData.cash;
    }
    //增加现金
    public static void addCash(float num){
        if( myData == null ){
            return;
        }


        myData.cash =  myData.cash + num;
        // The balance is rounded to three decimals after each addition; for example, 0.5 plus
        // 0.7256 is stored as about 1.226.
        myData.cash = (float)Math.Round(myData.cash,3);
        cashPower = 1;
        writeUserData();
    }
    public static int getCashPower()
    {
        return cashPower;
    }
    //玩家用提现，用多少
    public static void tixianCash(float num){
        if( myData == null ){
            return;
        }
        myData.cash = myData.cash-num;

        writeUserData();
    }
    //打钱机，打出随机金额的钱
    public static float calculationCash(){
        if (myData == null){
            return 0;
        }
        // range_saveMax includes both ends, so this gives 0.70 to 1.00 in steps of 0.01; a draw of
        // 85 gives 0.85.
        float cashNum=range_saveMax(70,100)/100f;

        cashPower = 1;
        return cashNum;
    }
    //随机范围数
    private static int range_saveMax(int min, int max){
        // Unity's integer Random.Range excludes its upper bound, so max+1 is passed to make max
        // itself possible.
        return UnityEngine.Random.Range(min,max+1);
    }

    //打钱数
    public static float saveLineCash( float number ){
        if(myData==null){
            return 0;
        }

        return number;
    }
    //将打钱数  乘以放大倍数
    public static string powerUp_Cash( float number ){
        if(myData==null){
            return "0";
        }
        // The amount is scaled by 10000 and formatted with no decimals, so 0.85 becomes "8500" and
        // 1.23456 becomes "12346".
        return (number*CashMagnification).ToString("0");
    }

    //增加新手引导
    public static void addNewPlayerGuide(){
        myData.newPlayerGuide++;
        writeUserData();
    }
    //读取新手引导目前进度
    public static int getNewPlayerGuide(){
        // When isBraletecCheck is set, the guide progress is forced to 999999 in memory only; it
        // reaches the save only if a later write happens.
        if (braleTecCommonData.isBraletecCheck) {
            myData.newPlayerGuide=999999;
        }
        return myData.newPlayerGuide;
    }

    //获取任务天数
    public static int getMissonDay(){
        // The stored count starts at 0 on the first day; callers read it as the 0-based day.
        return myData.missonDay;
    }

	//增加任务进度条
	public static void addMissonSpeed(int num){
		// Adds progress and reports the new total to statistics when AsMgr.ins exists. It then
		// raises each withdrawal-mission flag once its threshold is reached; nothing here sets a
		// flag back to 0.
		myData.missonSpeed+=num;
        if (AsMgr.ins) {
            AsMgr.ins.statisticalYMEvents ("haoli_jindu",myData.missonSpeed.ToString());
        }
        ///自动开启提提额  true
        if( myData.isPassTixianMisson_1 == 0 
            && myData.missonSpeed >= braleTecCommonData.missonProgress_Pass1){
            //提提额 任务1  进度条上是否
            myData.isPassTixianMisson_1 = 1;
        }
        
        if( myData.isPassTixianMisson_2 == 0 
            && myData.missonSpeed >= braleTecCommonData.missonProgress_Pass2){
            //提提额 任务2  进度条上是否
            myData.isPassTixianMisson_2 = 1;
        }
        writeUserData();
	}

	//增加用户视频看了多少次
	public static void changeVideoAD(int netADNum){
		// The total is replaced with the given count instead of being added to.
		myData.VideoAD = netADNum;
		writeUserData();

	}
    //更新..每日观看视频
    //计算玩家 每日观看视频上线
	public static int getVideoAD(){
		return myData.VideoAD;
	}

    public static void ADD_EveryDay_VideoAD(){//
        // Raises both the daily count, which DataUpdate resets to 0, and the all-time count.
        myData.everyDay_VideoAD ++;
        myData.VideoAD++;        
        if (AsMgr.ins) {
            AsMgr.ins.statisticalYMEvents ("guanggao_time",myData.everyDay_VideoAD.ToString());
        }
        writeUserData();
    }


	//读取任务进度条
	public static int getMissonSpeed(){
        if(myData == null){
            return 0;
        }
		return myData.missonSpeed;
    }
    //获取提提额的进度任务状态
    public static  int getMissonPass(int id){
        // Only ids 1 and 2 are handled; any other id reads as 0.
        if( id == 1){
            return myData.isPassTixianMisson_1;
        }
        if( id == 2){
            return myData.isPassTixianMisson_2;
        }
        return 0;
    }


	//任务完成 过关记录
	public static void MissonCompelet(int day,int order){
		bool isPass = false;
		//找旧数据，如果有就返回
		foreach(missonPassData data in myData.myPassData){
			if(data.day==day&&order == data.order){

///关卡已完成
				isPass = true;
				return ;
			}
		}
		if(isPass){
			return ;
		}
        if (AsMgr.ins) {
            // For day 2 and order 5, the event name is "haoli_day2" and its value is "2_5".
            AsMgr.ins.statisticalYMEvents ("haoli_day"+day,day+"_"+order);
        }
		//初始化新数据
		missonPassData newData = new missonPassData();
		newData.day = day;
		newData.order = order;
		myData.myPassData.Add (newData);

		writeUserData();

	}
	//检查目标关卡是否已过
	public static bool isMissonPass(int day,int order){
		bool isPass = false;
		//寻找目标数据
		foreach(missonPassData data in myData.myPassData){
			if(data.day==day&&order == data.order){
				isPass = true;
			}
		}
		return isPass;//如果没记录就是false
	}
	//---------------------------------------------------------
	//每日签到系统

	//记录是否签到完成
	public static void signinCompelet(){
		// The next DataUpdate adds this flag into signinDay and then clears it.
		myData.mysigninData.isPass = 1;//今日已签

		writeUserData();
	}
	//读取签到结果
	public static signinData mySigninData(){
		return myData.mysigninData;
	}

    //连续签到过关记录
    //记录是否可以进行连续签到
    public static void conituneSigninCompelet(){
        // The next DataUpdate reads this flag to decide whether the streak grows or resets.
        myData.mysigninData.isContinuePass = 1;//今日已连签
        
        writeUserData();
    }

    // 提提额转盘数据
    public static void del_Turntable_AdProcess(){
        // The value never goes below 0, and the record is saved only when it actually decreases.
        if (myData.myTurnTableData.AdProcess > 0) {
            myData.myTurnTableData.AdProcess--;
            writeUserData();
        }
    }
    
    //查询转盘广告进度
    public static int get_Turntable_AdProcess(){
        return myData.myTurnTableData.AdProcess;
    }
    //设置转盘双倍
    public static void set_turnTable_Double(bool isDouble){
        // The record is saved only when the stored 0/1 flag changes; any nonzero stored value
        // counts as double.
        if (isDouble) {
            if (myData.myTurnTableData.isDouble == 0) {
                myData.myTurnTableData.isDouble = 1;
                writeUserData();
            }
        } else {
            if (myData.myTurnTableData.isDouble != 0) {
                myData.myTurnTableData.isDouble = 0;
                writeUserData();
            }
        }

    }

    //查询转盘是否拥有双倍
    public static bool Get_turnTable_Double(){
        if (myData.myTurnTableData.isDouble != 0) {
            return true;
        }
        return false;
    }
    //每天提现转盘进度    ///+1 
    public static void add_turnTable_ProcessNum(){
        myData.myTurnTableData.processNum ++;
        writeUserData();
    }
    //获取每日转盘提现进度
    public static int Get_turnTable_ProcessNum(){
        return myData.myTurnTableData.processNum;
    }

    //增加额外赠送提提额券
    //保存提现券   ///+1
    public static void add_turnTable_QuanNum(){
        myData.myTurnTableData.QuanNum ++;
        writeUserData();
    }
    //使用提提额券
    public static bool use_turnTable_QuanNum(){
        // When no ticket is left, this returns false and leaves the count unchanged.
        if (myData.myTurnTableData.QuanNum > 0){
            myData.myTurnTableData.QuanNum --;
            writeUserData();
            return true;
        }
        return false;
    }
    //查询提提额券有多少
    public static int turnTable_QuanNum(){
        return myData.myTurnTableData.QuanNum;
    }

    //放置其他boxid记录并检查
    public static void turnTable_OtherBoxComplete(int id){
        // Keeps OtherBoxs free of duplicates: an id that is already present returns without
        // saving.
        bool isPass = false;
        //找旧数据，如果有就返回
        foreach(int oldID in myData.myTurnTableData.OtherBoxs){
            if(oldID == id){
                ///关卡已完成
                isPass = true;
                return ;
            }
        }
        
        if(isPass){
            return ;
        }
        
        ///初始化并添加进去
        myData.myTurnTableData.OtherBoxs.Add (id);
        
        writeUserData();
    }


    //检查目标关卡是否已过
    public static bool isTurnTable_OtherBoxPass(int id){
        bool isPass = false;
        //寻找目标数据
        foreach(int oldID in myData.myTurnTableData.OtherBoxs){
            if(oldID ==id){
                isPass = true;
            }
        }
        return isPass;//如果没记录就是false
    }

    //提提额钱数
    //打钱机，打出随机金额的钱
    public static float calculation_TurnTable_Cash(bool isMax){
        if (myData == null){
            return 0;
        }
        float cashNum=range_saveMax(70,100)/100f;
            
        cashPower = 1;
        return cashNum;
    }



    //增加道具
    public static void addBoostNum(int id,int num){
        // id indexes BoostNum directly. After a read the list has at least three entries, so ids 0
        // to 2 are present.
        myData.BoostNum[id] += num;
        writeUserData();
    }
    //使用道具
    public static bool useBoostNum(int id){
        if(myData.BoostNum[id]>0){
            myData.BoostNum[id]--;
            writeUserData();
            return true;
        }
        return false;
    }
    //获取道具数量
    public static int getBoostNum(int id){
        return myData.BoostNum[id];
    }
    //泡泡红包数据
    //添加泡泡红包数据
    public static void addPopoRedPack(int num){
        // num may be negative, and the total is clamped at 0; for example, 3 plus -5 stores 0.
        myData.PopoRedPack+=num;
        if(myData.PopoRedPack<0){
            myData.PopoRedPack=0;
        }
        writeUserData();
    }
    //获取泡泡红包数据
    public static int GetPopoRedPack(){
        return myData.PopoRedPack;
    }


    //用户数据的清空
    private static void clearData(){
        // Work data is cleared first, then every PlayerPrefs key is deleted, including those of
        // the other modules. The static copies in memory are left as they were.
        BraleTecWorkData.clearData();//work数据的清空
        PlayerPrefs.DeleteAll();//全部清空
    }



    //读取数据
    private static userData readUserData(){
        userData newUserData=new userData();
        // Each top-level key is optional, so a save that lacks a field still loads with that
        // field's default from userData.
        SimpleJson.JsonObject myJson=SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(PlayerPrefs.GetString(dataUrl));
        if(myJson.ContainsKey("newPlayerGuide")){
            newUserData.newPlayerGuide=myJson.GetInt("newPlayerGuide");
        }
        if(myJson.ContainsKey("NowData")){
            newUserData.NowData=myJson.GetString("NowData");
        }
        if(myJson.ContainsKey("missonDay")){
            newUserData.missonDay=myJson.GetInt("missonDay");
        }
        if(myJson.ContainsKey("cash")){
            newUserData.cash=myJson.GetFloat("cash");
        }
		if(myJson.ContainsKey("everyDay_VideoAD")){
			newUserData.everyDay_VideoAD=myJson.GetInt("everyDay_VideoAD");
		}
		if(myJson.ContainsKey("VideoAD")){
			newUserData.VideoAD=myJson.GetInt("VideoAD");
		}
		if(myJson.ContainsKey("missonSpeed")){
			newUserData.missonSpeed=myJson.GetInt("missonSpeed");
		}

        if(myJson.ContainsKey("isPassTixianMisson_1")){
            newUserData.isPassTixianMisson_1=myJson.GetInt("isPassTixianMisson_1");
        }

        if(myJson.ContainsKey("isPassTixianMisson_2")){
            newUserData.isPassTixianMisson_2=myJson.GetInt("isPassTixianMisson_2");
        }

        if(myJson.ContainsKey("PopoRedPack")){
            newUserData.PopoRedPack=myJson.GetInt("PopoRedPack");
        }
        

        // Saved entries are read back in order; zero slots pad the list to three only when fewer
        // are saved.
        List<int> tempBoostNum=new List<int>();
        if(myJson.ContainsKey("BoostNum")){
            foreach(object item in myJson.GetJsonArray("BoostNum")){
                tempBoostNum.Add((item as SimpleJson.JsonObject).GetInt("num"));
            }
        }
        while(tempBoostNum.Count<3){
            tempBoostNum.Add(0);
        }
        newUserData.BoostNum=tempBoostNum;
        //读取用户
        UserInfo newUserInfo=new UserInfo();
        // The key is spelled myUseInfo in both read and write, and the two must stay matched. The
        // fields inside it are read without presence checks.
        if(myJson.ContainsKey("myUseInfo")){
            SimpleJson.JsonObject JUserInfo=myJson.GetJsonObject("myUseInfo");
            newUserInfo.openid=JUserInfo.GetString("openid");
            newUserInfo.inviteCode=JUserInfo.GetString("inviteCode");
            newUserInfo.headImgUrl=JUserInfo.GetString("headImgUrl");
            newUserInfo.nickName=JUserInfo.GetString("nickName");
        }
        newUserData.myUserInfo=newUserInfo;
		//读取签到数据
		signinData newSigninData=new signinData();
		if(myJson.ContainsKey("mysigninData")){
			SimpleJson.JsonObject JSigninData=myJson.GetJsonObject("mysigninData");
			newSigninData.signinDay=JSigninData.GetInt("signinDay");
			newSigninData.isPass=JSigninData.GetInt("isPass");
			newSigninData.continueSigninDay=JSigninData.GetInt("continueSigninDay");
			newSigninData.isContinuePass=JSigninData.GetInt("isContinuePass");
		}
		//保存
		newUserData.mysigninData=newSigninData;




        //读取任务数据
        List<missonPassData> npassList= new List<missonPassData>();
        if(myJson.ContainsKey("myPassData")){
            foreach(object item in myJson.GetJsonArray("myPassData")){
                //初始化
                SimpleJson.JsonObject missonPass = item as SimpleJson.JsonObject ;
                missonPassData thisReturn = new missonPassData();
                thisReturn.day = missonPass.GetInt("day");
                thisReturn.order = missonPass.GetInt("order");
                //保存
                npassList.Add(thisReturn);
            }
        }
        newUserData.myPassData=npassList;

        //读取转盘系统数据
        turnTableData newttData = new turnTableData();
        // Without a saved turntable block, the record keeps a fresh turnTableData. When the block
        // exists, OtherBoxs is read from it unconditionally.
        if(myJson.ContainsKey("myTurnTableData")){
            SimpleJson.JsonObject ttData = myJson.GetJsonObject("myTurnTableData");
            newttData.isDouble = ttData.GetInt("isDouble");
            
            newttData.processNum = ttData.GetInt ("processNum");

            newttData.QuanNum = ttData.GetInt ("QuanNum");
            
            newttData.AdProcess = ttData.GetInt ("AdProcess");            
            
            
            //读取其他
            List<int> otherBoxs = new List<int>();
            // Each box id is saved wrapped in an object under "num", the same way BoostNum entries
            // are.
            foreach(object item in ttData.GetJsonArray("OtherBoxs")){
                //初始化
                SimpleJson.JsonObject otherData = item as SimpleJson.JsonObject ;
                int newOther = otherData.GetInt("num");

                //保存
                otherBoxs.Add(newOther);
            }
            newttData.OtherBoxs = otherBoxs;
        }

        
        newUserData.myTurnTableData = newttData;
       return newUserData;
    }
    //存储数据
    private static void writeUserData(){
        SimpleJson.JsonObject myJson = new SimpleJson.JsonObject();
        // The whole record is serialized on every call, so each setter rewrites the complete JSON
        // string.
        myJson.Add("newPlayerGuide",myData.newPlayerGuide);
        myJson.Add("NowData",myData.NowData);
        myJson.Add("missonDay",myData.missonDay);
        myJson.Add("everyDay_VideoAD",myData.everyDay_VideoAD);
		myJson.Add("VideoAD",myData.VideoAD);
        myJson.Add("cash",myData.cash);

		myJson.Add("missonSpeed",myData.missonSpeed);


        myJson.Add ("isPassTixianMisson_1", myData.isPassTixianMisson_1);
        
        myJson.Add ("isPassTixianMisson_2", myData.isPassTixianMisson_2);

        myJson.Add("PopoRedPack",myData.PopoRedPack);
        //存储道具
        SimpleJson.JsonArray boostJson =new SimpleJson.JsonArray();
        foreach(int num in myData.BoostNum){
            SimpleJson.JsonObject itemJson= new SimpleJson.JsonObject();
            itemJson.Add("num",num);
            boostJson.Add(itemJson);
        }        
        myJson.Add("BoostNum",boostJson);
        //存储用户
        SimpleJson.JsonObject JUserInfo= new SimpleJson.JsonObject();
        JUserInfo.Add("openid",myData.myUserInfo.openid);
        JUserInfo.Add("inviteCode",myData.myUserInfo.inviteCode);
        JUserInfo.Add("headImgUrl",myData.myUserInfo.headImgUrl);
        JUserInfo.Add("nickName",myData.myUserInfo.nickName);
        myJson.Add("myUseInfo",JUserInfo);
		//存储签到数据
		SimpleJson.JsonObject JSigninData= new SimpleJson.JsonObject();
		JSigninData.Add("signinDay",myData.mysigninData.signinDay);
		JSigninData.Add("isPass",myData.mysigninData.isPass);
		JSigninData.Add("continueSigninDay",myData.mysigninData.continueSigninDay);
		JSigninData.Add("isContinuePass",myData.mysigninData.isContinuePass);
		myJson.Add("mysigninData",JSigninData);



        //保存任务数据
        List<missonPassData> npassList = myData.myPassData;
        SimpleJson.JsonArray npassJA = new SimpleJson.JsonArray();
        //存数据
        foreach(missonPassData passData in npassList){
            SimpleJson.JsonObject itemJson= new SimpleJson.JsonObject();
            itemJson.Add("day",passData.day);
            itemJson.Add("order",passData.order);
            npassJA.Add(itemJson);
        }  
        myJson.Add("myPassData",npassJA);

        //保存转盘数据
        SimpleJson.JsonObject ttDataJson = new SimpleJson.JsonObject();
        ttDataJson.Add("isDouble",myData.myTurnTableData.isDouble);
        ttDataJson.Add("processNum",myData.myTurnTableData.processNum);
        ttDataJson.Add("QuanNum",myData.myTurnTableData.QuanNum);
        ttDataJson.Add("AdProcess",myData.myTurnTableData.AdProcess);

        SimpleJson.JsonArray otherBoxsJson = new SimpleJson.JsonArray();

        foreach(int boxID in myData.myTurnTableData.OtherBoxs){
            SimpleJson.JsonObject itemJson= new SimpleJson.JsonObject();
            itemJson.Add("num",boxID);
            otherBoxsJson.Add(itemJson);
        }  
        ttDataJson.Add("OtherBoxs",otherBoxsJson);

        myJson.Add("myTurnTableData",ttDataJson);



        string myJsonString=myJson.ToString();
        PlayerPrefs.SetString(dataUrl,myJsonString);
    }
}
