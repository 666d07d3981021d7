/*
 * A lazily created single instance holding one VIP flag. Each getter returns its configured rate
 * only while the flag is set. Otherwise the diamond discount returns the neutral multiplier 1.0
 * and every bonus returns 0. The flag starts false and changes only through SetIsBuyVip.
 */
using UnityEngine;
using LogSystem;

public class VipManage
{
    private  static VipManage m_vipManager = null;
    private  bool m_isBuyVip;

    //折扣
    private float m_diamondDiscount = 0.8f;

    //加成
    private float m_expAdd = 0.5f;
    /// <summary>
    /// Bonus rates are fractions. For example, 0.2 is a twenty percent gold bonus.
    /// </summary>
    private float m_goldAdd = 0.2f;
    private float m_diamondAdd = 1.0f;
    private float m_scoreAdd = 0.1f;

    public VipManage()
    {
    }

    //获取对象
    public static VipManage GetInstance()
    {
        // Created on the first call. Later calls return the same object, so the VIP flag is shared
        // across callers.
        if (m_vipManager == null)
        {
            m_vipManager = new VipManage();
        }
        return m_vipManager;  
    }

    public void SetIsBuyVip(bool isBuy)
    {
        m_isBuyVip = isBuy;
    }

    public bool GetIsBuyVip()
    {
        return m_isBuyVip;
    }

    /// <summary>
    /// A price multiplier. With VIP, a 20-diamond item costs 20 × 0.8 = 16. Without VIP, it stays
    /// at 20.
    /// </summary>
    public float GetDiamondDiscount()
    {
        if (GetIsBuyVip())
        {
            return m_diamondDiscount;
        }
        return 1.0f;
    }

    /// <summary>
    /// Returns the experience bonus rate, 0.5 with VIP or 0 without. How the rate is applied is up
    /// to the caller.
    /// </summary>
    public float GetExpAdd()
    {   
        if (GetIsBuyVip())
        {
            return m_expAdd;
        }
        return 0.0f;
    }

    public float GetGoldAdd()
    {
       if (GetIsBuyVip())
       {
           return m_goldAdd;
       }
       return 0.0f; 
    }

    public float GetDiamondAdd()
    {
       if (GetIsBuyVip())
       {
            return m_diamondAdd;

       }
        return 0.0f;
    }

    public float GetScoreAdd()
    {
        if (GetIsBuyVip())
        {
            return m_scoreAdd;
        }
        return 0.0f;
    }
}
