/*
 * Decides whether an activity is open by comparing the local clock with its start and end, both
 * ends included. Also adds counts to per-type totals saved in PlayerPrefs.
 */
using System;
using UnityEngine;

public enum EN_CDTYPE
{
    KillEnemy,
    HeadShoot,
    Grenade,
    CureBag,
}

public enum EN_ACTIVITYSTATE
{
    UnBegin = 0,
    Begin = 1,
    CanGet = 2,
    GetOver = 3,
}

/// <summary>
/// Activities: which can open today, and the saved totals they count.
/// </summary>
public class UDActMgr
{
    private static UDActMgr m_instance;

    public static UDActMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UDActMgr();
            }
            return m_instance;
        }
    }

    public bool CanOpenAct(UDAct act)
    {
        return DateTime.Now >= act.m_startDate && DateTime.Now <= act.m_endDate;
    }

    public void StatisticsData(EN_CDTYPE type, int count)
    {
        // The key is the enum name, e.g. UDAct_KillEnemy; totals only grow and are never reset
        // here.
        PlayerPrefs.SetInt("UDAct_" + type, PlayerPrefs.GetInt("UDAct_" + type) + count);
        PlayerPrefs.Save();
    }
}
