/*
 * Loads every row of the kinds table into a dictionary by id on first use, then sells those kinds.
 * ShopBuy with a unit and price takes gold or diamonds straight away, while ShopBuy with only a
 * kind goes through the store's purchase callback. Both paths end in Grant, which gives the listed
 * objects, records once-only kinds, sets kind-specific flags, saves, shows the success popup and
 * sends the events.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purchases of the kinds table's kinds: with diamonds or gold here, with real money through the store.
/// </summary>
public class BuyManager
{
    public enum EN_KindType
    {
        e_NewBiePre = 1,
        e_BestPre = 2,
        e_ItemPre = 3,
        e_JJPre = 4,
        e_TJPre = 5,
        e_rocketPre = 6,
        e_RocketProfesser = 7,
        e_AntitankPre = 8,
        e_AntitankeProfesser = 9,
        e_VIPPre = 10,
        e_XunZhang = 11,
        e_ZhiZunXunZhang = 12,
        e_SmallXunZhang = 13,
        e_CheapGift = 14,
        e_CureBag = 15,
        e_ELITE = 16,
        e_AWP = 17,
        e_ReBornPre = 18,
        e_BigGOld = 19,
        e_BigDiamond = 20,
        e_CheapReborn = 33,
    }

    public class KindsInfo
    {
        public GameDefine.EN_UnitType goodUnit;
        public int goodPrice;
        public List<GameDefine.ObjectInfo> objList;
        //只能买一次
        public bool once;
    }

    private static BuyManager m_instance;
    private readonly Dictionary<EN_KindType, KindsInfo> m_kinds = new Dictionary<EN_KindType, KindsInfo>();

    public static BuyManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuyManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Private, so the only instance comes from GetInstance. The table rows are read only here, so
    /// the table as it stands at the first call is what stays, and a repeated id keeps its later
    /// row.
    /// </summary>
    private BuyManager()
    {
        for (int i = 0; i < kinds.Instance().num(); i++)
        {
            m_kinds[(EN_KindType) kinds.Instance().getInt(i, "id")] = new KindsInfo
            {
                goodUnit = (GameDefine.EN_UnitType) kinds.Instance().getInt(i, "unit"),
                goodPrice = kinds.Instance().getInt(i, "price"),
                objList = GameDefine.ObjectInfo.ParseList(kinds.Instance().get(i, "objects")),
                once = kinds.Instance().getInt(i, "once") == 1
            };
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an id with no row in the kinds table.
    /// </summary>
    public KindsInfo GetKindsById(EN_KindType kindId)
    {
        return m_kinds[kindId];
    }

    /// <summary>
    /// Reads the flag that Grant writes for once-only kinds; it gives false when the key was never
    /// set.
    /// </summary>
    public bool IsHavedByKindId(EN_KindType kindId)
    {
        return PlayerPrefs.GetInt("KindHave_" + (int) kindId, 0) == 1;
    }

    /// <summary>
    /// Takes the price in diamonds (members pay the discounted price, cut to an int) or gold, then grants.
    /// </summary>
    public void ShopBuy(EN_KindType kindId, GameDefine.EN_UnitType unit, float price)
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        if (unit == GameDefine.EN_UnitType.UnitDiamond)
        {
            // The discounted price is cut toward zero, e.g. price 99 with a returned factor of 0.9
            // takes 89 diamonds.
            player.Diamonds -= (int) (price * VipManage.GetInstance().GetDiamondDiscount());
        }
        else if (unit == GameDefine.EN_UnitType.UnitGold)
        {
            player.GoldMoney -= (int) price;
        }
        Grant(kindId);
    }

    /// <summary>
    /// Real-money purchase through the store; BUYSTATE is sent whether or not it was paid.
    /// </summary>
    public void ShopBuy(EN_KindType kindId)
    {
        // The kind id as a string is the store product id; the callback runs when the store
        // answers.
        Dorderel.IAPManager.Instance.Purchase(((int) kindId).ToString(), paid =>
        {
            if (paid)
            {
                Grant(kindId);
            }
            else
            {
                vp_GlobalEvent.Send(EventName.BUYSTATE);
            }
        });
    }

    private void Grant(EN_KindType kindId)
    {
        // Each object is saved as it is given. Any diamond among them marks the first diamond
        // purchase as done, so CheckFirstBuyDiamond returns false from then on.
        KindsInfo info = GetKindsById(kindId);
        foreach (GameDefine.ObjectInfo obj in info.objList)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(obj);
            if (obj.objectId == GameDefine.ObjectInfo.DIAMOND)
            {
                SaveManager.Instance.SetFirstBuyDiamond();
            }
        }
        if (info.once)
        {
            PlayerPrefs.SetInt("KindHave_" + (int) kindId, 1);
        }
        if (kindId == EN_KindType.e_VIPPre)
        {
            VipManage.GetInstance().SetIsBuyVip(true);
        }
        // Both reborn kinds set m_isReborn on the popup manager; only the cheap one also records
        // GameFirstReBorn.
        if (kindId == EN_KindType.e_ReBornPre || kindId == EN_KindType.e_CheapReborn)
        {
            PopUiManager.GetInstance().m_isReborn = true;
        }
        if (kindId == EN_KindType.e_CheapReborn)
        {
            PlayerPrefs.SetInt("GameFirstReBorn", 1);
        }
        // Saves once more after all objects and flags are set, then notifies listeners. BUYSTATE
        // goes out here on success as well as on an unpaid store purchase.
        PlayerDataManager.GetInstance().SavePlayerData();
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SuccessBuy, false);
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }
}
