/*
 * Drives the work-system clock for the scene. Start hides the work, mission, money and level-up
 * panels and credits the time since InitScript.DateOfExit to BraleTecWorkData's two wait timers.
 * Update then counts those timers down each frame while the app is in the foreground. Awake
 * publishes the instance through _ins before Start runs. The isStartTime flag gates ticking:
 * pausing stops the clock and resuming restarts it. User data is written through
 * BraleTecWorkData.writeUserData on pause and on quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasWorkingMgr : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance to run Awake.
    /// </summary>
    public static CanvasWorkingMgr _ins;
    public GameObject MainWindow;
    public GameObject WorkingWindow;
    public GameObject missonWindow;
    public GameObject getMoneyWindow;
    public GameObject levelUPWindow;

    public GameObject levelUPAni;
    void Awake()
    {
        _ins = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        WorkingWindow.SetActive(false);
        missonWindow.SetActive(false);
        getMoneyWindow.SetActive(false);
        levelUPWindow.SetActive(false);
        levelUPAni.SetActive(false);

        

        // An empty DateOfExit means no exit time is recorded, so no offline time is credited.
        // Example: an exit recorded 90 seconds before now gives EscapeTime 90, which is passed to
        // both wait-time methods.
        if (InitScriptName.InitScript.DateOfExit != "")
        {
            TimeSpan timeSpan = System.DateTime.Now.Subtract(System.DateTime.Parse(InitScriptName.InitScript.DateOfExit));
            float EscapeTime = (float)timeSpan.TotalSeconds;
            BraleTecWorkData.DelFreeAddTime_WaitTime(EscapeTime);
            BraleTecWorkData.DelworkWaitTime(EscapeTime);
        }

        // Enables the per-frame countdown in Update once the offline time has been handed over.
        isStartTime = true;

        BraleTecWorkData.DataUpdate2();
        
    }

    /// <summary>
    /// False until Start finishes and while the app is paused; Update does nothing while it is
    /// false.
    /// </summary>
    private bool isStartTime = false;
    void Update()
    {
        if (isStartTime)
        {
            float deltaTime = Time.deltaTime;
            // OnlineTime grows only while the flag is set, so it counts foreground seconds only.
            BraleTecWorkData.OnlineTime += deltaTime;
            // When AddWaitTime crosses zero during this frame, DelFreeAddTime_WaitTime is called
            // once with the negated frame time. A timer already at or below zero is left
            // untouched.
            if (BraleTecWorkData.AddWaitTime > 0)
            {
                BraleTecWorkData.AddWaitTime -= deltaTime;
                if (BraleTecWorkData.AddWaitTime <= 0)
                {
                    BraleTecWorkData.DelFreeAddTime_WaitTime(-deltaTime);
                }
            }
            if (BraleTecWorkData.workWaitTime >= 0)
            {
                BraleTecWorkData.workWaitTime -= deltaTime;
                if (BraleTecWorkData.workWaitTime <= 0)
                {
                    BraleTecWorkData.DelworkWaitTime(-deltaTime);
                }
                
            }

        }
        

        
    }

    IEnumerator countDown()
    {
        WaitForSeconds time = new WaitForSeconds(1f);
        while (isStartTime)
        {
            float deltaTime = 1f;
            BraleTecWorkData.OnlineTime += deltaTime;
            if (BraleTecWorkData.AddWaitTime > 0)
            {
                BraleTecWorkData.AddWaitTime -= deltaTime;
                if (BraleTecWorkData.AddWaitTime <= 0)
                {
                    BraleTecWorkData.DelFreeAddTime_WaitTime(-1f);
                }
                
            }
            if (BraleTecWorkData.workWaitTime > 0)
            {
                BraleTecWorkData.workWaitTime -= deltaTime;
                if (BraleTecWorkData.workWaitTime <= 0)
                {
                    BraleTecWorkData.DelworkWaitTime(-1f);
                }
            }
            yield return time;
        }
    }

    public void ShowMainWindow()
    {
        // The event report is skipped when AsMgr.ins is not set; the window opens either way.
        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("qianbao_click", "1");
            
        }
        MainWindow.SetActive(true);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        //   退至后台

        if (pauseStatus)
        {
            // Entering the background saves the user data and stops the per-frame clock. Returning
            // sets the flag again without crediting the time spent away.
            BraleTecWorkData.writeUserData();
            isStartTime = false;
        }
        else
        {
            
            isStartTime = true;
        }
    }
    private void OnApplicationQuit()
    {
        // Saves on quit as well as on pause.
        BraleTecWorkData.writeUserData();
    }
}
