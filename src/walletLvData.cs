/*
 * Plain data holders that Sy_WorkJsonData fills from the level, mission and work JSON tables.
 */
using UnityEngine;

public class walletLevel
{
    public int Level;
    public int Exp;
    public float tixian;
}

public class walletMisson
{
    public string misson;
    public int maxTime;
    public int walletNum;
}

public class walletWork
{
    public float Time;
    public int walletNum;
}
