/*
 * Shop tests covering goods cards (GoodModel) built from GoodInfor records, buying through cards
 * and BuyManager, the DragEvent pager, ShopManager's back event and the success board. Prices,
 * bonuses and page counts are not set here; each test reads what the cards and pager show for
 * given ids and kinds. Purchases are checked through diamonds and gold on PlayerDataManager,
 * popups queued on PopUiManager, and events counted with Host.Count. Paging positions are asserted
 * after EngineHost.Run has let the tweens finish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static BuyManager;
using static GameDefine;

public class ShopTests
{
    /// <summary>
    /// The card reads sprite arrays from private fields, which Host.SetField fills: two unit
    /// sprites with a null third, and eight empty buy-count sprites.
    /// </summary>
    static GoodModel Card()
    {
        GoodModel card = Host.Make<GoodModel>("good");
        Host.SetField(card, "m_spriteUnit", new[] {new Sprite(), new Sprite(), null});
        Host.SetField(card, "m_spriteBuyNum", new Sprite[8]);
        return card;
    }

    /// <summary>
    /// typeName "-1" and the icon name pattern are fixed for every good; goodLv defaults to 0.
    /// </summary>
    static ShopManager.GoodInfor Good(int id, EN_GoodType type, EN_KindType kind, int lv = 0)
    {
        return new ShopManager.GoodInfor {goodId = id, goodType = type, kindsId = kind, goodLv = lv, goodName = "good" + id, typeName = "-1", goodIcon = "icon" + id};
    }

    static bool Shown(GoodModel card, string path)
    {
        return card.transform.Find(path).gameObject.activeSelf;
    }

    static string Text(Component c, string path)
    {
        return c.transform.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void WeaponCardShowsPriceLevelStarsAndOwnership()
    {
        Host.NewPlayer();
        GoodModel card = Card();
        // An AWP at level 3 shows price 100, a buy button tagged AWP_Buy_Icon, the label Lv3, and
        // stars lit through z_star4 but not z_star5.
        card.CreateGood(Good(12, EN_GoodType.GoodWeapen, EN_KindType.e_AWP, 3));
        Assert.Equal("100", Text(card, "moneyNum"));
        Assert.Equal("AWP_Buy_Icon", card.transform.Find("buy").tag);
        Assert.True(Shown(card, "lvImg"));
        Assert.Equal("Lv3", Text(card, "lvImg/lvText"));
        Assert.True(Shown(card, "starPanel/z_star4") && !Shown(card, "starPanel/z_star5"));
        // A weapon not yet owned hides the owned mark, bonus board and discount, and its buy
        // button works.
        Assert.False(Shown(card, "haveImg") || Shown(card, "songboard") || Shown(card, "discount"));
        Assert.True(card.transform.Find("buy").GetComponent<Button>().interactable);

        // With 100 diamonds ShopBuy buys the AWP. A fresh card for it then shows "Already Owned",
        // a disabled buy button and no level badge.
        PlayerDataManager.GetInstance().Diamonds = 100;
        card.ShopBuy(Good(12, EN_GoodType.GoodWeapen, EN_KindType.e_AWP));
        card = Card();
        card.CreateGood(Good(12, EN_GoodType.GoodWeapen, EN_KindType.e_AWP));
        Assert.True(Shown(card, "haveImg"));
        Assert.Equal("Already Owned", Text(card, "haveImg/haveText"));
        Assert.False(card.transform.Find("buy").GetComponent<Button>().interactable);
        Assert.False(Shown(card, "lvImg"));
    }

    [Fact]
    public void MembersSeeTheDiamondPriceDiscounted()
    {
        Host.NewPlayer();
        VipManage.GetInstance().SetIsBuyVip(true);
        GoodModel card = Card();
        card.CreateGood(Good(12, EN_GoodType.GoodWeapen, EN_KindType.e_AWP));
        // The VIP factor 0.8 turns 100 into 80 in vipmoneyNum, labelled 1 - 0.8 = 20% OFF.
        Assert.Equal("80", Text(card, "vipmoneyNum"));
        Assert.Equal("20% OFF", Text(card, "discount/discountText"));
        Assert.True(Shown(card, "moneyNum/Image") && Shown(card, "discount"));

        card = Card();
        // A good of kind 23 shows neither VIP price nor discount, and its money image is disabled.
        card.CreateGood(Good(11, EN_GoodType.GoodWeapen, (EN_KindType) 23));
        Assert.False(Shown(card, "vipmoneyNum") || Shown(card, "discount"));
        Assert.False(card.transform.Find("money").GetComponent<Image>().enabled);
    }

    [Fact]
    public void GoldAndDiamondCardsShowBonusBoardButBigPacks()
    {
        Host.NewPlayer();
        GoodModel gold = Card();
        // A gold pack of kind 21 shows its bonus of 1888 on songboard and in buyName, with no
        // double badge or stars.
        gold.CreateGood(Good(1, EN_GoodType.GoodGold, (EN_KindType) 21));
        Assert.True(Shown(gold, "songboard"));
        Assert.Equal("1888", Text(gold, "songboard/songnum"));
        Assert.Equal("You get 1888", gold.transform.Find("buyName").GetComponentInChildren<Text>().text);
        Assert.False(Shown(gold, "double") || Shown(gold, "starPanel"));

        GoodModel big = Card();
        // An e_BigGOld pack hides the bonus board.
        big.CreateGood(Good(2, EN_GoodType.GoodGold, EN_KindType.e_BigGOld));
        Assert.False(Shown(big, "songboard"));

        // Registers a store price under "22", which the kind-22 diamond card shows as its price
        // text, along with the double badge and bonus board.
        Dorderel.IAPManager.Instance.RegisterForTest("22", new Dorderel.IAPManager.IAP {localizedPriceString = "$0.99", amount = 60});
        GoodModel diamond = Card();
        diamond.CreateGood(Good(5, EN_GoodType.GoodDiamond, (EN_KindType) 22));
        Assert.Equal("$0.99", Text(diamond, "moneyNum"));
        Assert.True(Shown(diamond, "double") && Shown(diamond, "songboard"));
    }

    [Fact]
    public void NotForSaleCardShowsOnlyItsNote()
    {
        Host.NewPlayer();
        GoodModel card = Card();
        // With kind -1, good 17 shows only the "Coming soon" note and hides buy and money; good 16
        // with the same kind shows no note.
        card.CreateGood(Good(17, EN_GoodType.GoodWeapen, (EN_KindType) (-1)));
        Assert.True(Shown(card, "nosell"));
        Assert.Equal("Coming soon", Text(card, "nosellText"));
        Assert.False(Shown(card, "buy") || Shown(card, "money"));

        card = Card();
        card.CreateGood(Good(16, EN_GoodType.GoodWeapen, (EN_KindType) (-1)));
        Assert.False(Shown(card, "nosell"));
    }

    [Fact]
    public void BuyingWithDiamondsTakesThemGrantsTheKindAndShowsTheBoard()
    {
        Host.NewPlayer();
        GoodModel card = Card();
        card.CreateGood(Good(1, EN_GoodType.GoodGold, (EN_KindType) 21));
        int changes = 0;
        // The inner Count wraps BuyGood and its result goes to changes, while the outer one counts
        // BUYSTATE over the whole buy; each fires once.
        int buys = Host.Count(EventName.BUYSTATE, () => changes = Host.Count(EventName.PLAYERDATACHANGE, card.BuyGood));
        Assert.Equal(1, buys);
        Assert.Equal(1, changes);
        // The buy spends the new player's diamonds down to 0 and adds the 1888 bonus to the
        // starting 1000 gold, then queues the success board.
        Assert.Equal(0, PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(1000 + 1888, PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal("e_SuccessBuy(Clone)", PopUiManager.GetInstance().m_popUIs[0].name);
        // The reloaded gold shows the purchase was saved.
        Host.Restart();
        Assert.Equal(2888, PlayerDataManager.GetInstance().GoldMoney);

        card = Card();
        card.CreateGood(Good(1, EN_GoodType.GoodGold, (EN_KindType) 21));
        // With no diamonds left a second buy changes no gold and opens e_DiamondGift instead,
        // whose text reads "10".
        card.BuyGood();
        Assert.Equal(2888, PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal("e_DiamondGift(Clone)", PopUiManager.GetInstance().m_popUIs[0].name);
        Assert.Equal("10", Text(PopUiManager.GetInstance().m_popUIs[0].transform, "Text"));
    }

    [Fact]
    public void MembersPayTheDiscountCutToAnInt()
    {
        Host.NewPlayer();
        VipManage.GetInstance().SetIsBuyVip(true);
        PlayerDataManager.GetInstance().Diamonds = 80;
        // A VIP pays 100 * 0.8 cut to an int, 80, exactly the balance, leaving 0 and the AWP
        // owned.
        Card().ShopBuy(Good(12, EN_GoodType.GoodWeapen, EN_KindType.e_AWP));
        Assert.Equal(0, PlayerDataManager.GetInstance().Diamonds);
        Assert.True(BuyManager.GetInstance().IsHavedByKindId(EN_KindType.e_AWP));
    }

    [Fact]
    public void RealMoneyGoodGoesToTheStoreWhichAnswersUnpaid()
    {
        Host.NewPlayer();
        GoodModel card = Card();
        card.CreateGood(Good(5, EN_GoodType.GoodDiamond, (EN_KindType) 22));
        // A diamond pack goes to the store and raises BUYSTATE once. The test store answers
        // unpaid, so diamonds stay 10, no popup opens and the first-diamond-buy check still holds.
        Assert.Equal(1, Host.Count(EventName.BUYSTATE, card.BuyGood));
        Assert.Equal(10, PlayerDataManager.GetInstance().Diamonds);
        Assert.Empty(PopUiManager.GetInstance().m_popUIs);
        Assert.True(SaveManager.Instance.CheckFirstBuyDiamond());
    }

    [Fact]
    public void GiftOpensItsPopupPausedUnlessOwned()
    {
        Host.NewPlayer();
        GoodModel card = Card();
        // The e_ItemPre gift opens the e_Item popup and sets timeScale to 0; removing the popup
        // restores 1.
        card.CreateGood(Good(18, EN_GoodType.GoodPresent, EN_KindType.e_ItemPre));
        card.BuyGood();
        GameObject popup = PopUiManager.GetInstance().m_popUIs[0];
        Assert.Equal("e_Item(Clone)", popup.name);
        Assert.Equal(0, Time.timeScale);
        PopUiManager.GetInstance().RemovePopUI(popup);
        Assert.Equal(1, Time.timeScale);

        // After buying the gift directly for 8 diamonds (item 101 count 5), the card's buy opens
        // no further popup.
        BuyManager.GetInstance().ShopBuy(EN_KindType.e_ItemPre, EN_UnitType.UnitDiamond, 8);
        Assert.Equal(5, ItemManager.instance.GetItemNum(101));
        int shown = PopUiManager.GetInstance().m_popUIs.Count;
        card.BuyGood();
        Assert.Equal(shown, PopUiManager.GetInstance().m_popUIs.Count);
    }

    /// <summary>
    /// Builds the pager under a "Shop" parent and wires both arrow buttons by hand to
    /// leftButtonClick and rightButtonClick.
    /// </summary>
    static DragEvent Shop(out Button left, out Button right)
    {
        GameObject shop = new GameObject("Shop");
        DragEvent drag = Host.Make<DragEvent>("DragEvent", shop.transform);
        left = drag.transform.Find("shopLeftButton").GetComponent<Button>();
        right = drag.transform.Find("shopRightButton").GetComponent<Button>();
        left.onClick.AddListener(drag.leftButtonClick);
        right.onClick.AddListener(drag.rightButtonClick);
        return drag;
    }

    [Fact]
    public void ArrowsPageTheWeaponsFourAPage()
    {
        Host.NewPlayer();
        DragEvent drag = Shop(out Button left, out Button right);
        // The weapons span 3 pages; on page 1 only the right arrow is usable.
        Assert.Equal(3, drag.GetCurrentContentMaxPage());
        Assert.True(!left.interactable && right.interactable);

        // A click disables the arrow until the 0.6 s tween ends and moves the content one page of
        // 1280, from 0 to -1280.
        right.OnPointerClick(new PointerEventData());
        Assert.False(right.interactable);
        EngineHost.Run(0.6f);
        Assert.Equal(-1280, drag.GetCurrentContent().localPosition.x);
        Assert.Equal(2, drag.GetCurrentContentPage());
        Assert.True(left.interactable && right.interactable);

        right.OnPointerClick(new PointerEventData());
        EngineHost.Run(0.6f);
        Assert.Equal(3, drag.GetCurrentContentPage());
        Assert.True(left.interactable && !right.interactable);
        // On the last page both the click and rightMove are ignored, so the page stays 3.
        right.OnPointerClick(new PointerEventData());
        drag.rightMove(Vector3.zero);
        Assert.Equal(3, drag.GetCurrentContentPage());

        left.OnPointerClick(new PointerEventData());
        EngineHost.Run(0.6f);
        Assert.Equal(2, drag.GetCurrentContentPage());
        Assert.Equal(-1280, drag.GetCurrentContent().localPosition.x);
    }

    [Fact]
    public void DragsMoveAPageFromTheirStartOrSnapBack()
    {
        Host.NewPlayer();
        DragEvent drag = Shop(out Button left, out Button right);
        Transform content = drag.GetCurrentContent();
        // A move is measured from its given start, not the current position: from -300 mid-drag,
        // rightMove(0) still lands on -1280.
        content.localPosition = new Vector3(-300, 0, 0);
        drag.rightMove(Vector3.zero);
        EngineHost.Run(0.6f);
        Assert.Equal(-1280, content.localPosition.x);
        Assert.Equal(2, drag.GetCurrentContentPage());

        content.localPosition = new Vector3(-1000, 0, 0);
        // resumeOriginalPos tweens the content back to its argument, here -1280, without changing
        // the page.
        drag.resumeOriginalPos(new Vector3(-1280, 0, 0));
        EngineHost.Run(0.3f);
        Assert.Equal(-1280, content.localPosition.x);
        Assert.Equal(2, drag.GetCurrentContentPage());

        // leftMove from -1280 lands on 0, page 1.
        drag.leftMove(new Vector3(-1280, 0, 0));
        EngineHost.Run(0.6f);
        Assert.Equal(0, content.localPosition.x);
        Assert.Equal(1, drag.GetCurrentContentPage());
    }

    [Fact]
    public void CategorySwitchGoesToPageOneAndHidesArrowsOfOnePage()
    {
        Host.NewPlayer();
        DragEvent drag = Shop(out Button left, out Button right);
        right.OnPointerClick(new PointerEventData());
        EngineHost.Run(0.6f);
        // Switching to presents from page 2 resets to page 1 of 2, with the left arrow visible but
        // disabled.
        vp_TargetEvent<EN_GoodType>.Send(drag.transform, EventName.CURRENTSHOPCONTENT, EN_GoodType.GoodPresent);
        Assert.Equal(2, drag.GetCurrentContentMaxPage());
        Assert.Equal(1, drag.GetCurrentContentPage());
        Assert.True(left.gameObject.activeSelf && right.interactable && !left.interactable);

        // Gold fits on one page, so the content rests at (-640,20,0), both arrows hide, and later
        // moves leave page 1.
        vp_TargetEvent<EN_GoodType>.Send(drag.transform, EventName.CURRENTSHOPCONTENT, EN_GoodType.GoodGold);
        Assert.Equal(new Vector3(-640, 20, 0), drag.GetCurrentContent().localPosition);
        Assert.False(left.gameObject.activeSelf || right.gameObject.activeSelf);
        right.OnPointerClick(new PointerEventData());
        drag.leftMove(Vector3.zero);
        Assert.Equal(1, drag.GetCurrentContentPage());
    }

    [Fact]
    public void BackGoesToTheMenuOnlyWhileTheShopIsEnabled()
    {
        Host.NewPlayer();
        ShopManager shop = Host.Make<ShopManager>("Shop");
        // While disabled the back event is ignored and the title scene stays; once enabled it
        // loads MenuScene.
        shop.enabled = false;
        vp_TargetEvent.Send(shop.transform, EventName.MAINMENUBACK);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        shop.enabled = true;
        vp_TargetEvent.Send(shop.transform, EventName.MAINMENUBACK);
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SuccessBoardStepsTheGuideAndClosesItsParent()
    {
        Host.NewPlayer();
        // The board sits in a popup parent. After its first frame the PanelBg animation is on and
        // the guide is at step 40.
        GameObject popup = new GameObject("e_SuccessBuy(Clone)");
        SuccessBuyBorad board = Host.Make<SuccessBuyBorad>("board", popup.transform);
        Assert.True(board.transform.Find("PanelBg").GetComponent<Animation>().enabled);
        EngineHost.Step(0.1f);
        Assert.Equal(40, GuideManager.Instance().GetCurrentID());
        // RemoveSelf destroys the parent and advances the guide to 41; a later GUIDE_START of 33
        // does not move it.
        board.RemoveSelf();
        Assert.True(popup == null);
        Assert.Equal(41, GuideManager.Instance().GetCurrentID());
        vp_GlobalEvent<int>.Send("GUIDE_START", 33);
        Assert.Equal(41, GuideManager.Instance().GetCurrentID());

        // A board made while the game is paused leaves its PanelBg animation disabled.
        PauseGameManager.Instance().PauseGame();
        board = Host.Make<SuccessBuyBorad>("board", new GameObject("popup").transform);
        Assert.False(board.transform.Find("PanelBg").GetComponent<Animation>().enabled);
    }

}
