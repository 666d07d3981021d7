/*
 * UGoodData pairs a sort key with one ShopManager.GoodInfor record. ShopManager itself only
 * listens, while enabled, for MAINMENUBACK sent to its own transform, and answers it by calling
 * MainFunc.back.
 */
using UnityEngine;
using LogSystem;


public class UGoodData
{
    public int sortID;
    public ShopManager.GoodInfor data;
};


public class ShopManager : MonoBehaviour
{

    public struct GoodInfor
    {
        public int goodId;
        public GameDefine.EN_GoodType goodType;
        public string goodName;
        public string goodDescribe;
        public string goodIcon;
        public int goodDiscount;
        public bool goodHaveNum;
        public int goodLv;
        public int starLv;
        public BuyManager.EN_KindType kindsId;
        public string typeName;
    };

    GoodInfor m_goodInfo;

    void Awake()
    {
    }
    void Start()
    {  
    }

    void OnEnable()
    {
        // Registering in OnEnable and unregistering in OnDisable ties the back handler to the
        // shop's active state, so a hidden shop ignores MAINMENUBACK.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromShop);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromShop);
    }

    void backFromShop()
    {
        MainFunc.back();
    }

    void OnDestroy()
    {
        
    }
}
