/*
 * Plain save-data records: userData gathers the player's counters, cash, user info, sign-in, pass
 * list and turntable state, and its field defaults form a new player's save. The other classes are
 * small records held by it or used on their own.
 */
using System.Collections.Generic;

//玩家存档数据，默认值即新玩家
public class userData
{
    public int newPlayerGuide = 0;
    public string NowData = "";
    public int missonDay = 0;
    public float cash = 0f;
    public int everyDay_VideoAD = 0;
    public int VideoAD = 0;
    public int missonSpeed = 0;
    public int isPassTixianMisson_1 = 0;
    public int isPassTixianMisson_2 = 0;
    public int PopoRedPack = 0;
    /// <summary>
    /// Starts with three zeros, so indexes 0 to 2 can be read on a new save without growing the
    /// list.
    /// </summary>
    public List<int> BoostNum = new List<int>() { 0, 0, 0 };
    public UserInfo myUserInfo = new UserInfo();
    public signinData mysigninData = new signinData();
    public List<missonPassData> myPassData = new List<missonPassData>();
    public turnTableData myTurnTableData = new turnTableData();
}

//用户信息，openid为空即未登录
public class UserInfo
{
    public string openid = "";
    public string inviteCode = "";
    public string headImgUrl = "";
    public string nickName = "";
}

public class signinData
{
    /// <summary>
    /// Sign-in days count from 1 on a new save, while the streak starts at 0.
    /// </summary>
    public int signinDay = 1;
    public int isPass = 0;
    public int continueSigninDay = 0;
    public int isContinuePass = 0;
}

public class missonPassData
{
    public int day;
    public int order;
}

public class turnTableData
{
    public int isDouble = 0;
    public int processNum = 0;
    public int QuanNum = 2;
    public int AdProcess = 10;
    public List<int> OtherBoxs = new List<int>();
}

public class QuickRedPackData
{
    public int timeNum = 5;
    public float PlayTime = 0f;
}

public class FuliData
{
    public int timeNum = 3;
    public float PlayTime = 0f;
}

public class walletData
{
    public float cashNum;
    public string type;
    public string DataTime;
}

public class Day_MissonData
{
    public int fuli;
    public int shipin;
    public int tiaozhan;
    public int zuanpan;
    public int linghongbao;
}
