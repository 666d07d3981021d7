/*
 * Tests for menu-screen components, each starting from a fresh player through Host.NewPlayer so
 * saves and singletons begin empty. They cover VIP multipliers, the online-reward row's states and
 * claim, notice badges, and the player and weapon previews. Components are driven directly or
 * through vp_GlobalEvent messages. Frames are advanced with EngineHost.Step or Run, after which
 * transforms, active flags and event counts are checked. Host.Count wraps an action and gives the
 * number of times the named event fired inside it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void VipDiscountAndBonusesOnlyForMembers()
    {
        Host.NewPlayer();
        VipManage vip = VipManage.GetInstance();
        Assert.False(vip.GetIsBuyVip());
        // Without VIP the diamond price factor is 1 and every bonus is 0, in the order discount,
        // exp, gold, diamond, score.
        Assert.Equal(new[] {1f, 0f, 0f, 0f, 0f}, new[] {vip.GetDiamondDiscount(), vip.GetExpAdd(), vip.GetGoldAdd(), vip.GetDiamondAdd(), vip.GetScoreAdd()});
        vip.SetIsBuyVip(true);
        // After buying VIP the factor is 0.8, so a 100-diamond price shows as 80 in the shop
        // tests, and the bonuses become 0.5, 0.2, 1 and 0.1.
        Assert.Equal(new[] {0.8f, 0.5f, 0.2f, 1f, 0.1f}, new[] {vip.GetDiamondDiscount(), vip.GetExpAdd(), vip.GetGoldAdd(), vip.GetDiamondAdd(), vip.GetScoreAdd()});
    }

    /// <summary>
    /// Shown reads activeSelf, the child's own flag, so a child counts as shown even under a hidden
    /// parent; a wrong path makes Find return null and the call throw.
    /// </summary>
    static bool Shown(Component row, string path)
    {
        return row.transform.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void OnlineRewardRowShowsRewardsStatesAndClaims()
    {
        Host.NewPlayer();
        ActivityItem row = Host.Make<ActivityItem>("row");
        // CreateAward(3) clones awardItem into Grid; the first clone shows the amount "x1000" and
        // icon sprite "1".
        row.CreateAward(3);
        Transform grid = row.transform.Find("Grid");
        Assert.Equal("x1000", grid.Find("awardItem(Clone)/numText").GetComponent<Text>().text);
        Assert.Equal("1", grid.Find("awardItem(Clone)").GetComponent<AwardItem>().transform.Find("icon").GetComponent<Image>().sprite.name);
        // The awardItem template stays hidden after cloning, and the wait button is the row's
        // initial look.
        Assert.True(!Shown(row, "awardItem") && Shown(row, "WaitButton"));

        // The second argument 2 is the row's slot; the claim later saves its state in
        // OnlineStates[2].
        row.UpdateUI((int) EN_ACTIVITYSTATE.Begin, 2);
        Assert.True(Shown(row, "WaitButton") && !Shown(row, "UnGetButton") && !Shown(row, "GetButton"));
        // 125 seconds is 2 minutes 5 seconds, formatted as 02:05 inside a green color tag.
        row.UpdateTime(125);
        Assert.Equal("Remaining Time: <color=#00ff00>02:05</color>", row.transform.Find("WaitButton/TimeText").GetComponent<Text>().text);

        // Entering CanGet raises PLAYERDATACHANGE exactly once and swaps the wait button for the
        // claim button.
        Assert.Equal(1, Host.Count(EventName.PLAYERDATACHANGE, () => row.UpdateUI((int) EN_ACTIVITYSTATE.CanGet, 2)));
        Assert.True(Shown(row, "UnGetButton") && !Shown(row, "WaitButton"));

        Button claim = row.transform.Find("UnGetButton").GetComponent<Button>();
        // One click pays the reward once: gold goes from the new player's 1000 to 2000, diamonds
        // to 20, one item 101, and a popup says it was received.
        Assert.Equal(1, Host.Count(EventName.PLAYERDATACHANGE, () => claim.OnPointerClick(new PointerEventData())));
        Assert.Equal(2000, PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(20, PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(1, ItemManager.instance.GetItemNum(101));
        Assert.True(Shown(row, "GetButton") && !Shown(row, "UnGetButton"));
        Assert.Equal("Successfully Received", PopUiManager.GetInstance().m_popUIs[0].transform.Find("Text").GetComponent<Text>().text);
        // UnBegin brings back the wait button with the not-started text and hides GetButton.
        row.UpdateUI((int) EN_ACTIVITYSTATE.UnBegin, 2);
        Assert.Equal("has not started", row.transform.Find("WaitButton/TimeText").GetComponent<Text>().text);
        Assert.True(!Shown(row, "GetButton") && Shown(row, "WaitButton"));
        // After reloading, slot 2 still holds the claimed state 3 and gold stays 2000, so the
        // UnBegin redraw did not overwrite the saved state.
        Host.Restart();
        Assert.Equal(3, SaveManager.Instance.OnlineStates[2]);
        Assert.Equal(2000, PlayerDataManager.GetInstance().GoldMoney);
    }

    /// <summary>
    /// Builds a notice for an activity that began a day ago and ends daysLeft days from now; a
    /// negative daysLeft makes it already over.
    /// </summary>
    static UINoticeItem Notice(int mark, int daysLeft)
    {
        UINoticeItem item = Host.Make<UINoticeItem>("notice");
        item.Refresh(new UDAct {m_name = "Spring", m_mark = mark, m_startDate = DateTime.Now.AddDays(-1), m_endDate = DateTime.Now.AddDays(daysLeft)});
        return item;
    }

    [Fact]
    public void NoticeShowsOneBadgeByMarkOrTheExpiredOne()
    {
        Host.NewPlayer();
        string[] badges = {"New", "Hot", "Limit", "Return", "Past"};
        // Mark m shows only badges[m-1]: mark 0 shows none, mark 1 "New", mark 4 "Return". "Past"
        // never shows for a live activity.
        for (int mark = 0; mark <= 4; mark++)
        {
            UINoticeItem item = Notice(mark, 3);
            Assert.Equal("Spring", item.transform.Find("NameText").GetComponent<Text>().text);
            for (int i = 0; i < badges.Length; i++)
            {
                Assert.Equal(i == mark - 1, Shown(item, badges[i]));
            }
        }
        // An ended activity shows "Past" in place of its mark badge.
        UINoticeItem past = Notice(2, -1);
        Assert.True(Shown(past, "Past") && !Shown(past, "Hot"));
        // Refresh on the same item clears the old badge and reads the new activity's mark and
        // dates.
        past.Refresh(new UDAct {m_name = "Summer", m_mark = 1, m_startDate = DateTime.Now.AddDays(-1), m_endDate = DateTime.Now.AddDays(1)});
        Assert.True(Shown(past, "New") && !Shown(past, "Past"));

        Assert.False(Shown(past, "Select"));
        past.Select();
        Assert.True(Shown(past, "Select"));
        past.CancelSelect();
        Assert.False(Shown(past, "Select"));
    }

    /// <summary>
    /// Gives the preview object a gun at body/gun with local position (1,2,3) before adding
    /// UIPlayerController, then steps one frame so the controller can set itself up.
    /// </summary>
    static UIPlayerController Player()
    {
        GameObject player = new GameObject("UIPlayer");
        player.transform.localPosition = new Vector3(10, 20, 30);
        player.transform.Find("body/gun").gameObject.AddComponent<PlayerGun>().transform.localPosition = new Vector3(1, 2, 3);
        UIPlayerController controller = player.AddComponent<UIPlayerController>();
        EngineHost.Step(0.1f);
        return controller;
    }

    [Fact]
    public void PlayerPreviewHoldsTheEquippedWeaponAndSwapsIt()
    {
        Host.NewPlayer();
        UIPlayerController player = Player();
        Transform body = player.transform.Find("body");
        // With the new player's M4A1 equipped, the controller parents a clone under body at the
        // gun's position and hides the original gun.
        GameObject gun = GameObject.Find("M4A1(Clone)");
        Assert.Same(body, gun.transform.parent);
        Assert.Equal(new Vector3(1, 2, 3), gun.transform.localPosition);
        Assert.False(body.Find("gun").gameObject.activeSelf);
        // The controller answers the "GetUIPlayer" query with its own object.
        Assert.Same(player.gameObject, vp_GlobalEventReturn<GameObject>.Send("GetUIPlayer"));

        // Equipping weapon data 1003 in slot 0 and sending WEAPONEQUIPCHANGE destroys the old
        // clone within a frame and puts an AWP clone under body.
        PlayerDataManager.GetInstance().m_weaponData[0] = WeaponDataManager.instance.GetWeaponData(1003);
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        EngineHost.Step(0.1f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(gun == null);
        Assert.Same(body, GameObject.Find("AWP(Clone)").transform.parent);
    }

    [Fact]
    public void PlayerPreviewTurnsOnDragTogglesIdleAndAimAndTweensToTheEquipPose()
    {
        Host.NewPlayer();
        UIPlayerController player = Player();
        Animator animator = player.GetComponent<Animator>();
        // Dragging from x 100 to 60 turns the model by the 40-pixel difference around y; the drop
        // leaves it at 80, twice that delta.
        player.OnBeginDrag(new PointerEventData {position = new Vector2(100, 0)});
        player.OnDrag(new PointerEventData {position = new Vector2(60, 0)});
        Assert.Equal(40, player.transform.localEulerAngles.y);
        player.OnDrop(new PointerEventData());
        Assert.Equal(80, player.transform.localEulerAngles.y);

        // The first toggle sets State 1 without turning. The second sets State 0 and faces the
        // model to 180, which selecting by ID 0 keeps.
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        Assert.Equal(1, animator.GetInteger("State"));
        Assert.Equal(80, player.transform.localEulerAngles.y);
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        Assert.Equal(0, animator.GetInteger("State"));
        Assert.Equal(180, player.transform.localEulerAngles.y);
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID", 0);
        Assert.Equal(180, player.transform.localEulerAngles.y);
        // GOTOEQUIPUIMODEL tweens toward position (-230,-380,691) and scale 360: partway at 0.3 s,
        // arrived after 1.1 s. EXITEQUIPMODEL returns to (10,20,30) and scale 1 within 0.6 s.
        vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
        EngineHost.Run(0.3f);
        Assert.InRange(player.transform.localScale.x, 1.5f, 359f);
        EngineHost.Run(0.8f);
        Assert.Equal(new Vector3(-230, -380, 691), player.transform.localPosition);
        Assert.Equal(new Vector3(360, 360, 360), player.transform.localScale);
        Assert.Equal(180, player.transform.localEulerAngles.y);
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
        EngineHost.Run(0.6f);
        Assert.Equal(new Vector3(10, 20, 30), player.transform.localPosition);
        Assert.Equal(Vector3.one, player.transform.localScale);
    }

    [Fact]
    public void WeaponPreviewSpinsUntilDraggedAndIsScaledPerWeapon()
    {
        Host.NewPlayer();
        // On creation the weapon preview sets x to -12 and scale to 9, and answers "GetUIWeapon".
        UIWeaponController weapon = Host.Make<UIWeaponController>("UIWeapon");
        Assert.Equal(-12, weapon.transform.localPosition.x);
        Assert.Equal(new Vector3(9, 9, 9), weapon.transform.localScale);
        Assert.Same(weapon.gameObject, vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon"));
        // One idle frame already spins the weapon to a positive y angle.
        EngineHost.Step(0.1f);
        float spun = weapon.transform.localEulerAngles.y;
        Assert.True(spun > 0);

        // Dragging from 50 to 20 tilts z by the 30-pixel difference and halts the spin, so y holds
        // while dragging.
        weapon.OnBeginDrag(new PointerEventData {position = new Vector2(50, 0)});
        weapon.OnDrag(new PointerEventData {position = new Vector2(20, 0)});
        EngineHost.Step(0.1f);
        Assert.Equal(spun, weapon.transform.localEulerAngles.y);
        Assert.Equal(30, weapon.transform.localEulerAngles.z);
        // Ending the drag resumes the spin.
        weapon.OnEndDrag(new PointerEventData());
        EngineHost.Step(0.1f);
        Assert.True(weapon.transform.localEulerAngles.y > spun);

        // Data indices 5 and 12 both rescale the model to 6 on WEAPONUIREFRESH.
        WeaponDataManager.instance.m_currentDataIndex = 5;
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        Assert.Equal(new Vector3(6, 6, 6), weapon.transform.localScale);
        WeaponDataManager.instance.m_currentDataIndex = 12;
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        Assert.Equal(new Vector3(6, 6, 6), weapon.transform.localScale);

        // Once inactive, the preview no longer answers, so the query returns null.
        weapon.gameObject.SetActive(false);
        Assert.Null(vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon"));
    }
}
