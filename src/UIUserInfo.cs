/*
 * Drives the main screen's user bar: name, avatar, cash, level, remaining red-pack count, red dots
 * and navigation buttons. Start publishes the instance through _ins, fills in user info and sets
 * both red dots. It also takes the seconds elapsed since the saved exit time off two wait timers.
 * OnEnable shows or hides the bottom buttons from flags in braleTecCommonData. Update rewrites the
 * cash, count and level labels every frame. After ShowAddTopCash arms a short delay, Update hands
 * the summed pending amount to TopCashUIMgr. Avatars are cached under a file name that
 * NetMgr.GetMD5 derives from their URL, and they are downloaded when absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using InitScriptName;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIUserInfo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it holds nothing until this component's first Start has run.
    /// </summary>
    public static UIUserInfo _ins;
    public Text cashText;
    public Text userName;


    public Text lbLevel;
    public Image user_Head;

    public Text lbRedPack_TimeTips;

    public GameObject signin_RedPoint;

    public GameObject rewardClick_RedPoint;

    public GameObject TopCashUI;
    public GameObject CashIcon;
    public GameObject btnSound;

    List<missonData> dayMisson;


    private void Start()
    {
        _ins = this;
        SetUserInfo();



        // The sound button is hidden here and reMakeSound shows it again 0.5 s later, so it
        // appears only after the first half second.
        btnSound.SetActive(false);

        updataSigninRedPoint();

        updataClickRewardPoint();

        //离开时间
        if (InitScript.DateOfExit != "")
        {
            // Elapsed time is real seconds since the saved exit moment; an exit 90 seconds ago
            // takes 90 off both the fuli and quick red-pack wait timers. The branch is skipped
            // when DateOfExit is empty.
            float time = (float)DateTime.Now.Subtract(DateTime.Parse(InitScript.DateOfExit)).TotalSeconds;
            braleTecFuliData.delFuli_waitTime(time);
            braleTecQuickRedPackData.delQuickRedPack_waitTime(time);
        }
        StartCoroutine(reMakeSound());
    }

    /// <summary>
    /// OnEnable runs before Start and again on every re-enable, so the button flags are re-read
    /// each time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        // isBraletec_WhiteBag hides all four bottom buttons; otherwise each follows its own flag,
        // and btnQuickRedPack is left as it is.
        if (braleTecCommonData.isBraletec_WhiteBag)
        {
            transform.Find("BottomPanel/btnSignin").gameObject.SetActive(false);
            transform.Find("BottomPanel/btnQuickRedPack").gameObject.SetActive(false);
            transform.Find("BottomPanel/btnWorking").gameObject.SetActive(false);
            transform.Find("BottomPanel/btnShare").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("BottomPanel/btnSignin").gameObject.SetActive(braleTecCommonData.open_Signin);
            transform.Find("BottomPanel/btnShare").gameObject.SetActive(braleTecCommonData.open_Share);
            transform.Find("BottomPanel/btnWorking").gameObject.SetActive(braleTecCommonData.open_Qiandao);
        }

    }

    IEnumerator reMakeSound()
    {

        btnSound.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        btnSound.SetActive(true);
    }
    /// <summary>
    /// When headImgUrl is empty, the avatar image is left as it is.
    /// </summary>
    public void SetUserInfo()
    {
        userName.text = braleTecData.myUserInfo().nickName;

        if (braleTecData.myUserInfo().headImgUrl != "")
        {
            GetImage(user_Head, braleTecData.myUserInfo().headImgUrl);
        }
    }

    public void GetImage(Image ImageSprite, string url)
    {
        // The same URL always yields the same file name, and DownloadImage saves under that name
        // plus .png, so a second visit finds the file.
        string fileName = NetMgr.GetMD5(url);
        // A saved avatar is used as it is; otherwise it is downloaded and saved.
        if (File.Exists(Application.dataPath + "/RaccoonRescue/Resources/png/DownloadPng/" + fileName + ".png"))
        {
            // Resources.Load takes a path relative to a Resources folder with no extension, which
            // is why .png is dropped here.
            ImageSprite.sprite = Resources.Load("png/DownloadPng/" + fileName, typeof(Sprite)) as Sprite;
        }
        else
        {
            StartCoroutine(DownloadImage(ImageSprite, url));
        }
    }

    /// <summary>
    /// DownloadHandlerTexture(true) keeps the texture readable, which EncodeToPNG in
    /// SaveTextureToFile needs. On a network or HTTP error the avatar is unchanged and nothing is
    /// saved. The request is disposed in both cases. The sprite pivot (0,0) is the lower-left
    /// corner.
    /// </summary>
    IEnumerator DownloadImage(Image imgHead, string url)
    {
        UnityWebRequest www = UnityWebRequest.Get(url);
        DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
        www.downloadHandler = downloadTexture;
        yield return www.SendWebRequest();
        Texture2D texture = null;
        if (!(www.isNetworkError) && !(www.isHttpError))
        {
            texture = downloadTexture.texture;
            Sprite headSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            imgHead.sprite = headSprite;
            string fileName = NetMgr.GetMD5(url) + ".png";
            SaveTextureToFile(texture, fileName);
        }
        www.Dispose();
    }
    private void SaveTextureToFile(Texture2D texture, string fileName)
    {
        byte[] imageBytes = texture.EncodeToPNG();

        string pngPath = Application.dataPath + "/RaccoonRescue/Resources/png/DownloadPng/";
        if (!Directory.Exists(pngPath))
        {
            Directory.CreateDirectory(pngPath);
        }
        // FileMode.Create makes the file or truncates an existing one, so a new download replaces
        // the saved PNG.
        FileStream fStream = File.Open(pngPath + fileName, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fStream);
        writer.Write(imageBytes);
        fStream.Close();
    }
    /// <summary>
    /// The popup is debounced. Each ShowAddTopCash call resets waitShowCashTime to 0.2 s, so
    /// additions inside that window appear as one summed amount when the timer runs out. Amounts of
    /// 0.1 and 0.3 added 0.1 s apart show 0.4.
    /// </summary>
    void Update()
    {
        upDateUserData();

        updateRedPackTime();
        lbLevel.text = "关卡:第" + braleTecData.showLevel + "关";

        if (IsShowTopCash)
        {
            waitShowCashTime -= Time.deltaTime;
            if (waitShowCashTime <= 0)
            {
                ShowTopCashUI();
            }
        }
    }
    void updateRedPackTime()
    {
        lbRedPack_TimeTips.text = "剩余" + braleTecQuickRedPackData.GetQuickRedPackTime() + "次";
    }

    private void upDateUserData()
    {
        // The label shows getCash() passed through powerUp_Cash, the same conversion
        // WalletDataItem applies to wallet rows.
        cashText.text = braleTecData.powerUp_Cash(braleTecData.getCash()) + "";
    }


    public void updataClickRewardPoint()
    {
        // The dot is lit only while fuli uses remain and the wait time has run out, the same two
        // conditions gotoClickReward checks.
        if (braleTecFuliData.GetFuliTime() > 0 && braleTecFuliData.GetFuli_waitTime() <= 0)
        {
            rewardClick_RedPoint.SetActive(true);
        }
        else
        {
            rewardClick_RedPoint.SetActive(false);
        }
    }
    public void updataSigninRedPoint()
    {
        // The dot is lit while isPass is 0 and signinDay is at most 7. activeSelf is checked
        // first, so SetActive is called only when the state changes.
        if (braleTecData.mySigninData().isPass == 0 && braleTecData.mySigninData().signinDay <= 7)
        {
            if (!signin_RedPoint.activeSelf)
            {
                signin_RedPoint.SetActive(true);
            }
        }
        else
        {
            if (signin_RedPoint.activeSelf)
            {
                signin_RedPoint.SetActive(false);
            }
        }

    }

    public void gotoChooseLevel()
    {
        // Does nothing unless braleTecCommonData.isLocal is true.
        if (braleTecCommonData.isLocal == false)
        {
            return;
        }

        MenuManager.Instance.chooseLevelWindow.SetActive(true);
    }

    public void gotoWallatWindow()
    {
        MenuManager.Instance.WalletWindow.SetActive(true);
    }

    public void gotoSigninWindow()
    {
        MenuManager.Instance.signinWindow.SetActive(true);
    }

    public void gotoNewPalyerWindow()
    {
        if (AsMgr.ins) AsMgr.ins.statisticalYMEvents("haoli_click", "1");
        MenuManager.Instance.NewPlayerGift.SetActive(true);
    }

    public void gotoZhuanPan()
    {
        MenuManager.Instance.turnTableWindow.SetActive(true);
    }

    public void gotoMiniWallet()
    {
        MenuManager.Instance.miniWalletWindow.SetActive(true);
    }

    public void gotoNeidao()
    {
        MenuManager.Instance.NeiDaoWindow.SetActive(true);
    }

    /// <summary>
    /// Runs the same checks as the fuli branch of UIMissonItem.toFisish, but it leaves
    /// NewPlayerGift open.
    /// </summary>
    public void gotoClickReward()
    {
        if (AsMgr.ins) AsMgr.ins.statisticalYMEvents("haoli_click", "1");
        if (braleTecFuliData.GetFuliTime() <= 0)
        {
            MenuManager.Instance.ShowCommonNews("请明天再来");
            return;
        }

        if (braleTecFuliData.GetFuli_waitTime() > 0)
        {
            MenuManager.Instance.ShowCommonNews("活动尚未开始");
            return;
        }

        MenuManager.Instance.ClickRewardWindow.SetActive(true);
    }

    /// <summary>
    /// Unlike the linghongbao branch of UIMissonItem.toFisish, this has no wait-time check. It also
    /// sets the video type fields and isShowFullVideo from isOpenFullVideo(6). The window opens
    /// only when the queue holds just this new entry.
    /// </summary>
    public void gotoQuickRedPack()
    {
        if (braleTecQuickRedPackData.GetQuickRedPackTime() <= 0)
        {
            MenuManager.Instance.ShowCommonNews("请明天再来");
            return;
        }

        if (braleTecCommonData.popoCash == 0)
        {
            braleTecCommonData.popoCash = braleTecData.saveLineCash(braleTecData.calculationCash());
            braleTecCommonData.popoCash *= braleTecData.getCashPower();
        }

        OpenRedPackWindowData openRedPackWindowData = new OpenRedPackWindowData();
        openRedPackWindowData.name = "领红包";
        openRedPackWindowData.isDouble = false;
        braleTecCommonData.myOpenRedPackWindowData.Add(openRedPackWindowData);

        braleTecCommonData.video_Type = "LinHongBao";
        braleTecCommonData.video_Type_cn = "领红包";
        braleTecCommonData.isShowFullVideo = BraleTecADData.isOpenFullVideo(6);
        if (braleTecCommonData.myOpenRedPackWindowData.Count < 2)
        {
            MenuManager.Instance.redPackCashWindow.SetActive(true);
        }

    }

    /// <summary>
    /// Credits num and logs it as a wallet entry stamped with the current time and typed with
    /// QuickRedPackName, then opens cashWindow. It then bumps the linghongbao day counter and
    /// resets popoCash to 0, so the next red pack recomputes it. Last, it calls
    /// userQuickRedPackTime.
    /// </summary>
    private void addCash(float num)
    {
        braleTecData.addCash(num);
        walletData walletData = new walletData();
        walletData.cashNum = num;
        walletData.type = QuickRedPackName;
        System.DateTime dateTime = System.DateTime.Now;
        dateTime = dateTime.ToLocalTime();
        walletData.DataTime = dateTime.ToString();
        braleTecWalletData.addWalletData(walletData);
        braleTecCommonData.interactiveWalletData = walletData;
        MenuManager.Instance.cashWindow.SetActive(true);

        braleTecDayMissonData.addDay_MissonData("linghongbao");
        braleTecCommonData.popoCash = 0;
        braleTecQuickRedPackData.userQuickRedPackTime();
    }

    /// <summary>
    /// IsShowTopCash arms the popup, waitShowCashTime counts down to it, and
    /// braleTecCommonData.addMaxCash holds the sum it will show.
    /// </summary>
    bool IsShowTopCash;
    string QuickRedPackName;
    float waitShowCashTime;
    float waitCash;
    /// <summary>
    /// The cash is credited at once and only the popup waits. The amount is read from
    /// braleTecCommonData.addCash, so that field must hold it before the call.
    /// </summary>
    public void ShowAddTopCash()
    {
        braleTecCommonData.addMaxCash += braleTecCommonData.addCash;
        IsShowTopCash = true;
        waitShowCashTime = 0.2f;
        braleTecData.addCash(braleTecCommonData.addCash);
    }

    public void ShowAddTopCash(float ballValue)
    {
        // ballValue goes into the popup total and into the balance alike.
        braleTecCommonData.addMaxCash += ballValue;
        IsShowTopCash = true;
        waitShowCashTime = 0.2f;
        braleTecData.addCash(ballValue);
    }

    /// <summary>
    /// The pending sum is reset to 0 after it is handed to showItem, so later additions start a new
    /// total.
    /// </summary>
    private void ShowTopCashUI()
    {
        IsShowTopCash = false;
        waitShowCashTime = 1f;
        TopCashUI.transform.GetComponent<TopCashUIMgr>().showItem(braleTecCommonData.addMaxCash);
        braleTecCommonData.addMaxCash = 0;
    }

    /// <summary>
    /// Shows the given amount straight away, without the delay or the pending sum, and credits
    /// nothing.
    /// </summary>
    public void ShowTopCashUI2(float addCash)
    {
        TopCashUI.transform.GetComponent<TopCashUIMgr>().showItem(addCash);
    }
}
