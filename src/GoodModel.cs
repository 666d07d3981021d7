/*
 * Fills one shop card from a ShopManager.GoodInfor and routes clicks on it either to a purchase or
 * to a gift popup. Awake caches every child element by path once. CreateGood then restores the
 * for-sale layout with ForSell and hides or fills the price, currency icon, VIP discount,
 * ownership, level, stars and bonus board according to the good's kind, currency and type. Kind -1
 * stops after name and icon, and may switch to the not-for-sale layout. BuyGood sends presents to
 * ShowDetail and everything else to ShopBuy, which takes the store path for real-money items and
 * otherwise checks the player's diamonds or gold first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 商品道具状态
public class GoodModel : MonoBehaviour
{
    //添加商品名字. 价格, 图标
    private Text m_goodName;

    private Text m_typeName;

    private Image m_goodIcon;

    private Image m_money;

    private Text m_moneyNum;

    private Image m_xiexian;

    private Text m_vipMoneyNum;

    private Button m_buy;

    private Button m_buyText;

    //显示是否拥有
    private Image m_haveImg;

    private Text m_haveText;

    //显示等级
    private Image m_lvImg;

    private Text m_lvText;

    //显示是否打折

    private Image m_discountImg;

    private Text m_discountText;

    private GameObject m_starPanel;

    private GameObject m_songboard;
    private Text m_songNum;

    private GameObject m_buyNum;

    private GameObject m_nosell;
    private Text m_nosellText;

    private GameObject m_double;
    /// <summary>
    /// Matches the z_star1 to z_star6 children gathered in Awake; the star loop in CreateGood walks
    /// the same count.
    /// </summary>
    private int m_starmax = 6;

    /// <summary>
    /// Indexed by the numeric value of a kind's currency unit; a null entry hides the currency
    /// icon.
    /// </summary>
    [SerializeField] private Sprite[] m_spriteUnit;

    /// <summary>
    /// Indexed by goodId minus one for gold and diamond goods.
    /// </summary>
    [SerializeField] private Sprite[] m_spriteBuyNum;

    private List<GameObject> objectList;

    /// <summary>
    /// Bonus board texts for gold and diamond goods, picked by goodId minus one, so goodId 1 reads
    /// the first entry.
    /// </summary>
    string[] m_jinsong = {"1888", "8888", "20% discount!", "25% discount!", "8", string.Empty, "16% discount!", "20% discount!"};

    public ShopManager.GoodInfor m_goodInfo;

    public int m_sortId;

    void Awake()
    {
        m_goodName = transform.Find("goodName").GetComponent<Text>();
        m_typeName = transform.Find("typeName").GetComponent<Text>();
        m_goodIcon = transform.Find("goodIcon").GetComponent<Image>();
        m_money = transform.Find("money").GetComponent<Image>();
        m_moneyNum = transform.Find("moneyNum").GetComponent<Text>();
        m_xiexian = transform.Find("moneyNum/Image").GetComponent<Image>();
        m_vipMoneyNum = transform.Find("vipmoneyNum").GetComponent<Text>();
        m_buy = transform.Find("buy").GetComponent<Button>();
        m_buyText = transform.Find("buy/text").GetComponent<Button>();
        m_haveImg = transform.Find("haveImg").GetComponent<Image>();
        m_haveText = m_haveImg.transform.Find("haveText").GetComponent<Text>();
        m_lvImg = transform.Find("lvImg").GetComponent<Image>();
        m_lvText = m_lvImg.transform.Find("lvText").GetComponent<Text>();
        m_discountImg = transform.Find("discount").GetComponent<Image>();
        m_discountText = m_discountImg.transform.Find("discountText").GetComponent<Text>();
        m_songboard = transform.Find("songboard").gameObject;
        m_songNum = transform.Find("songboard/songnum").GetComponent<Text>();
        m_buyNum = transform.Find("buyName").gameObject;
        m_nosell = transform.Find("nosell").gameObject;
        m_nosellText = transform.Find("nosellText").GetComponent<Text>();
        // The not-for-sale overlay starts hidden; only NotForSell shows it.
        m_nosell.SetActive(false);
        m_double = transform.Find("double").gameObject;
        m_starPanel = transform.Find("starPanel").gameObject;
        objectList = new List<GameObject>();
        // Stars are looked up as z_star1 through z_star6 and stored at indexes 0 to 5.
        for (int i = 1; i <= m_starmax; i++)
        {
            GameObject obj = transform.Find("starPanel/z_star" + i).gameObject;
            objectList.Add(obj);
        }
    }

    /// <summary>
    /// Default layout: the sale elements are shown, while the not-for-sale overlay, bonus board and
    /// double badge are hidden; CreateGood later hides whichever parts a good does not use.
    /// </summary>
    public void ForSell()
    {
        m_money.gameObject.SetActive(true);
        m_moneyNum.gameObject.SetActive(true);
        m_vipMoneyNum.gameObject.SetActive(true);
        m_buy.gameObject.SetActive(true);
        m_haveImg.gameObject.SetActive(true);
        m_lvImg.gameObject.SetActive(true);
        m_lvText.gameObject.SetActive(true);
        m_discountImg.gameObject.SetActive(true);
        m_songboard.SetActive(false);
        m_buyNum.SetActive(true);
        m_starPanel.SetActive(true);
        m_nosell.SetActive(false);
        m_nosellText.gameObject.SetActive(false);
        m_double.SetActive(false);
    }

    /// <summary>
    /// Inverse of ForSell: only the not-for-sale overlay and its text stay visible.
    /// </summary>
    public void NotForSell()
    {
        m_money.gameObject.SetActive(false);
        m_moneyNum.gameObject.SetActive(false);
        m_vipMoneyNum.gameObject.SetActive(false);
        m_buy.gameObject.SetActive(false);
        m_haveImg.gameObject.SetActive(false);
        m_lvImg.gameObject.SetActive(false);
        m_lvText.gameObject.SetActive(false);
        m_discountImg.gameObject.SetActive(false);
        m_songboard.SetActive(false);
        m_buyNum.SetActive(false);
        m_starPanel.SetActive(false);
        m_double.SetActive(false);
        m_nosell.SetActive(true);
        m_nosellText.gameObject.SetActive(true);
    }

    public void CreateGood(ShopManager.GoodInfor goodInfor)
    {
        m_goodInfo = goodInfor;
        // Resets the layout first, so a card switched by NotForSell on an earlier call shows its
        // sale elements again.
        ForSell();
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_AWP)
        {
            // The tag marks the AWP buy button; BuyGood also sends a guide event for the same
            // kind.
            m_buy.tag = "AWP_Buy_Icon";
        }
        m_goodName.text = m_goodInfo.goodName;
        // The string "-1" in the data means no type name and is shown as empty text.
        if (m_goodInfo.typeName.Equals("-1"))
        {
            m_typeName.text = string.Empty;
        }
        else
        {
            m_typeName.text = m_goodInfo.typeName;
        }

        m_goodIcon.sprite = IconManager.Instance.GetSpriteByImgName(m_goodInfo.goodIcon);
        m_goodIcon.preserveAspect = true;
        // Kind -1 has no purchasable entry. The shop table's sell_icon decides whether the card
        // becomes a not-for-sale card showing its sell_describe text. Either way, no price,
        // ownership, level or star data is applied, because the method returns here.
        if (m_goodInfo.kindsId == (BuyManager.EN_KindType) (-1))
        {
            if (shop.Instance().getIntById(m_goodInfo.goodId+"", "sell_icon") == 1)
            {
                NotForSell();
                m_nosellText.text = shop.Instance().getById(m_goodInfo.goodId+"", "sell_describe");
            }
            return;
        }

        // The currency unit's enum value is the sprite index; a missing sprite disables the icon
        // rather than showing an empty image.
        m_money.sprite = m_spriteUnit[(int) BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit];
        if (m_money.sprite == null)
        {
            m_money.enabled = false;
        }
        else
        {
            m_money.enabled = true;
            m_money.SetNativeSize();
        }

        BuyManager.KindsInfo kindsInfo = BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId);
        // A store product, keyed by the kind's numeric value as text, takes precedence: its
        // localized price replaces the table price, and its amount goes on the buy-amount badge.
        Dorderel.IAPManager.IAP iap = Dorderel.IAPManager.Instance.GetIAP(((int)m_goodInfo.kindsId).ToString());
        if (iap == null)
        {
            m_moneyNum.text = kindsInfo.goodPrice.ToString();
        }
        else
        {
            m_moneyNum.text = iap.localizedPriceString;
            m_buyNum.GetComponentInChildren<Text>().text = iap.amount.ToString();
        }

        // The strike line, discount badge and second price appear only for VIP players buying with
        // diamonds. If the discount factor is 0.8, a price of 100 shows struck through with 80
        // beside it.
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            if (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit ==
                GameDefine.EN_UnitType.UnitDiamond)
            {
                m_vipMoneyNum.text =
                    (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice *
                     VipManage.GetInstance().GetDiamondDiscount()).ToString();
                m_discountText.text = "20% OFF";
                m_xiexian.gameObject.SetActive(true);
                m_discountImg.gameObject.SetActive(true);
                m_vipMoneyNum.gameObject.SetActive(true);
            }
            else
            {
                m_xiexian.gameObject.SetActive(false);
                m_discountImg.gameObject.SetActive(false);
                m_vipMoneyNum.gameObject.SetActive(false);
            }
        }
        else
        {
            m_xiexian.gameObject.SetActive(false);
            m_discountImg.gameObject.SetActive(false);
            m_vipMoneyNum.gameObject.SetActive(false);
        }

        // Ownership is stored back onto the good info. Owned goods keep the have badge and disable
        // both buy buttons, and unowned goods hide the badge.
        m_goodInfo.goodHaveNum = BuyManager.GetInstance().IsHavedByKindId(m_goodInfo.kindsId);
        if (m_goodInfo.goodHaveNum)
        {
            m_haveText.text = "Already Owned";
            m_buy.interactable = false;
            m_buyText.interactable = false;
        }
        else
        {
            m_buy.interactable = true;
            m_buyText.interactable = true;
            m_haveImg.gameObject.SetActive(false);
        }

        // The level badge appears only for weapons with a level above zero and reads, for example,
        // Lv3.
        if (m_goodInfo.goodLv > 0 && m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
        {
                m_lvImg.gameObject.SetActive(true);
                m_lvText.text = string.Format("{0}{1}", "Lv", m_goodInfo.goodLv);
        }
        else
        {
            m_lvImg.gameObject.SetActive(false);
        }

        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
        {

            // The star level comes from the first object in the kind's list, and stars at indexes
            // at or above it are hidden, so level 4 hides stars 5 and 6.
            int level = WeaponDataManager.instance.getWeaponStarLevel(kindsInfo.objList[0].objectId);
            for(int i=0;i< m_starmax;i++)
            {
                if (i >= level)
                {
                    objectList[i].SetActive(false);
                }
            }

        }
        else
        {
            m_starPanel.SetActive(false);
        }


        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodDiamond)
        {
            // The double badge follows the save data's first-diamond-purchase check.
            if (SaveManager.Instance.CheckFirstBuyDiamond())
            {
                m_double.SetActive(true);

            }
            else
            {
                m_double.SetActive(false);
            }
        }
        
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodGold ||
            m_goodInfo.goodType == GameDefine.EN_GoodType.GoodDiamond)
        {
            // Gold and diamond goods show a bonus text and a buy-amount badge, both indexed by
            // goodId minus one; the big gold and big diamond kinds keep the badge but hide the
            // bonus board.
            m_songNum.text = m_jinsong[m_goodInfo.goodId - 1];

            m_songboard.SetActive(true);
            if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_BigDiamond ||
                m_goodInfo.kindsId == BuyManager.EN_KindType.e_BigGOld)
            {
                m_songboard.SetActive(false);
            }

            m_buyNum.GetComponent<Image>().sprite = m_spriteBuyNum[m_goodInfo.goodId - 1];
            // Replaces any amount set from a store product above with the first object's count
            // from the kind data.
            m_buyNum.GetComponentInChildren<Text>().text = "You get " + kindsInfo.objList[0].objectNum;
        }
        else
        {
            m_songboard.SetActive(false);
            m_buyNum.SetActive(false);
        }
    }

    public void BuyGood()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_AWP)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 32);
        }
        // Presents open a detail popup instead of being bought directly.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodPresent)
        {
            ShowDetail();
        }
        else
        {
            ShopBuy(m_goodInfo);
        }
    }
    //显示详细信息界面
    private void ShowDetail()
    {
        // An already-owned present opens nothing.
        if (BuyManager.GetInstance().IsHavedByKindId(m_goodInfo.kindsId))
        {
            return;
        }

        // Each present kind has its own popup type; kinds not listed here open nothing.
        switch (m_goodInfo.kindsId)
        {
            case BuyManager.EN_KindType.e_NewBiePre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewBie, true);
                break;
            case BuyManager.EN_KindType.e_BestPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                break;
            case BuyManager.EN_KindType.e_ItemPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Item, true);
                break;
            case BuyManager.EN_KindType.e_JJPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_JJGod, true);
                break;
            case BuyManager.EN_KindType.e_TJPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_TJGod, true);
                break;
            case BuyManager.EN_KindType.e_rocketPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Rocket, true);
                break;
            case BuyManager.EN_KindType.e_RocketProfesser:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_RocketProfesser, true);
                break;
            case BuyManager.EN_KindType.e_AntitankPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Antitank, true);
                break;
            case BuyManager.EN_KindType.e_AntitankeProfesser:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AntitankProfesser, true);
                break;
            case BuyManager.EN_KindType.e_VIPPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
                break;
            case BuyManager.EN_KindType.e_XunZhang:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_XunZhang, true);
                break;
            case BuyManager.EN_KindType.e_ZhiZunXunZhang:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ZhiZunXunZhang, true);
                break;
            case BuyManager.EN_KindType.e_SmallXunZhang:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SmallXunZhang, true);
                break;
            case BuyManager.EN_KindType.e_CheapGift:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CheapGift, true);
                break;
            case BuyManager.EN_KindType.e_CureBag:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CureBag, true);
                break;
            case BuyManager.EN_KindType.e_ELITE:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_EliteGift, true);
                break;
        }
    }

    void OnDestroy()
    {
    }

    public bool IsNeedSdk()
    {
        // Real-money goods go through the store purchase path instead of the in-game wallet.
        return BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit == GameDefine.EN_UnitType.UnitRMB;
    }

    /// <summary>
    /// Returns false for real-money goods and for any unit not listed; ShopBuy only calls it for
    /// goods that are not real-money.
    /// </summary>
    private bool IsCanBuy()
    {
        bool buy = false;
        switch (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                float priceDiamond = BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice;
                if (VipManage.GetInstance().GetIsBuyVip())
                {
                    // VIP players pay the discounted diamond price, cut down to a whole number: 99
                    // with a factor of 0.8 gives 79.2, which is compared as 79.
                    priceDiamond = (int) (priceDiamond * VipManage.GetInstance().GetDiamondDiscount());
                }
                buy = PlayerDataManager.GetInstance().Diamonds >= priceDiamond;
                break;
            case GameDefine.EN_UnitType.UnitGold:
                buy = PlayerDataManager.GetInstance().GoldMoney >=
                      BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice;
                break;
        }
        return buy;
    }

    public void ShopBuy(ShopManager.GoodInfor goodInfo)
    {
        Debug.Log("shop buy 2" + goodInfo.kindsId);
        // Stores the passed info so that IsNeedSdk and IsCanBuy read the kind being bought.
        m_goodInfo = goodInfo;
        if (!IsNeedSdk()) //不需要调用sdk
        {
            //计算钱够不够
            if (IsCanBuy())
            {
                // The table price and unit are passed on unchanged; only the affordability check
                // applies the VIP discount. When the player cannot afford the good, the diamond
                // gift popup receives the same table price.
                BuyManager.GetInstance().ShopBuy(goodInfo.kindsId,
                    BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit,
                    BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice);
            }
            else
            {
                // 显示钻石不够界面
                PopUiManager.GetInstance().ShowDiamondGift(
                    BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice);
            }
        }
        else //需要调用sdk
        {
            // Real-money purchases hand only the kind to BuyManager.
            BuyManager.GetInstance().ShopBuy(goodInfo.kindsId);
        }
    }
}
