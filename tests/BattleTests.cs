/*
 * Runs the battle code without the engine through xUnit. Each test starts with Host.NewPlayer,
 * builds what it checks with Host.Make or plain GameObjects, moves time forward with
 * EngineHost.Step or EngineHost.Run, and uses Host.Count to count how many times a global event is
 * sent during an action. The assertions read UI text and button state through fixed child paths,
 * saved values through PlayerPrefs and SaveManager, and pauses through Time.timeScale. Destroyed
 * objects are checked by comparing them with null, which most tests do only after one more step.
 * Static state such as GlobalData mode and level is shared, so a test that changes it sets it back
 * where later checks depend on it.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static BuyManager;
using static GameDefine;

public class BattleTests
{
    /// <summary>
    /// Opens a revive board the way the battle does: an empty popup root named like a cloned
    /// prefab, with the ReBornManager made on its transform. This lets the tests check that the
    /// whole popup is destroyed after a choice.
    /// </summary>
    static ReBornManager Revive(out GameObject popup)
    {
        popup = new GameObject("e_ReBorn(Clone)");
        return Host.Make<ReBornManager>("board", popup.transform);
    }

    /// <summary>
    /// Both helpers read the board's fixed child paths under PanelBg/ImageBg, so they depend on
    /// that layout.
    /// </summary>
    static Button Button(Component c, string name)
    {
        return c.transform.Find("PanelBg/ImageBg/" + name).GetComponent<Button>();
    }

    static string Intro(Component c)
    {
        return c.transform.Find("PanelBg/ImageBg/curebag/TextIntro").GetComponent<Text>().text;
    }

    [Fact]
    public void FirstCheapReviveIsBoughtAndRevives()
    {
        Host.NewPlayer();
        ReBornManager revive = Revive(out GameObject popup);
        EngineHost.Step(0.1f);
        // After NewPlayer no revive has been used yet, so only the first-revive button shows, with
        // its 5-diamond price.
        Assert.True(Button(revive, "ButtonFirstReborn").gameObject.activeSelf);
        Assert.False(Button(revive, "ButtonReborn").gameObject.activeSelf);
        Assert.Equal("5 diamonds for the first resurrection!", Intro(revive));
        Assert.False(BattleUIManager.Instance.transform.Find("EventMask_E_commom").gameObject.activeSelf);

        // Paying must leave 5 diamonds and raise the battle UI's event mask at once, while the
        // revive event itself comes during the next step.
        revive.ClickButton(33);
        Assert.Equal(5, PlayerDataManager.GetInstance().Diamonds);
        Assert.True(BattleUIManager.Instance.transform.Find("EventMask_E_commom").gameObject.activeSelf);
        // RESURGENCE is sent once in that step, and by its end the popup is destroyed and the
        // reborn and game-over flags are clear.
        Assert.Equal(1, Host.Count(EventName.RESURGENCE, () => EngineHost.Step(0.1f)));
        Assert.True(popup == null);
        Assert.False(PopUiManager.GetInstance().m_isReborn);
        Assert.False(PlayerDataManager.GetInstance().m_IsGameOver);

        // A second board offers only the regular revive, and since 5 diamonds are below its
        // 20-diamond price, its button is not interactable.
        revive = Revive(out popup);
        EngineHost.Step(0.1f);
        Assert.True(Button(revive, "ButtonReborn").gameObject.activeSelf);
        Assert.False(Button(revive, "ButtonFirstReborn").gameObject.activeSelf);
        Assert.False(Button(revive, "ButtonReborn").interactable);
        Assert.Equal("You don't have enough diamonds for one resurrection.", Intro(revive));
    }

    [Fact]
    public void RegularReviveWhenAffordable()
    {
        Host.NewPlayer();
        // Marking the first revive as used and giving 25 diamonds shows the regular price, and 25
        // - 20 leaves the 5 asserted below.
        PlayerPrefs.SetInt("GameFirstReBorn", 1);
        PlayerDataManager.GetInstance().Diamonds = 25;
        ReBornManager revive = Revive(out GameObject popup);
        Assert.True(Button(revive, "ButtonReborn").interactable);
        Assert.Equal("20 diamonds for resurrection!", Intro(revive));
        revive.ClickButton(18);
        Assert.Equal(5, PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(1, Host.Count(EventName.RESURGENCE, () => EngineHost.Step(0.1f)));
    }

    [Fact]
    public void CountdownRunsOnRealTimeFreezesWhileBuyingAndTimesOutToTheFailBoard()
    {
        Host.NewPlayer();
        int fails = GlobalData.m_totalBattleFaile;
        // With timeScale at 0 the clock still counts down over 3.7 seconds, which shows that the
        // countdown runs on unscaled time.
        Time.timeScale = 0;
        ReBornManager revive = Revive(out GameObject popup);
        Text clock = revive.transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        EngineHost.Run(3.7f, 0.3f);
        Assert.Equal("0 0 : 0 6 Auto Off", clock.text);
        // While m_isBuyIng is set the clock text holds for 3 seconds; a BUYSTATE event clears the
        // flag so the count resumes.
        revive.m_isBuyIng = true;
        EngineHost.Run(3f, 0.3f);
        Assert.Equal("0 0 : 0 6 Auto Off", clock.text);
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        Assert.False(revive.m_isBuyIng);
        int offers = 0;
        // Nested counts. Within 6.5 more seconds the board times out, sending BUYSTATE once (the
        // offer) and POPFAILBOARD once. It also adds one failed battle and destroys the popup.
        Assert.Equal(1, Host.Count(EventName.POPFAILBOARD, () => offers = Host.Count(EventName.BUYSTATE, () => EngineHost.Run(6.5f, 0.3f))));
        Assert.Equal(1, offers);
        Assert.Equal(fails + 1, GlobalData.m_totalBattleFaile);
        Assert.True(popup == null);
    }

    [Fact]
    public void EndlessModeTimesOutToItsBoardAndDeclineEndsTheGame()
    {
        Host.NewPlayer();
        // In endless mode the timeout sends ENDLESS_BOARD instead, and the failed-battle total
        // stays unchanged.
        GlobalData.CurModeType = EN_MODETYPE.E_Infinite;
        int fails = GlobalData.m_totalBattleFaile;
        Revive(out GameObject popup);
        Assert.Equal(1, Host.Count(EventName.ENDLESS_BOARD, () => EngineHost.Run(11.5f, 0.3f)));
        Assert.Equal(fails, GlobalData.m_totalBattleFaile);

        // Back in normal mode, ClickButton(0) sends the fail board during the click itself and
        // sets game over; the popup is gone only after a step.
        GlobalData.CurModeType = EN_MODETYPE.E_Normal;
        ReBornManager revive = Revive(out popup);
        Assert.Equal(1, Host.Count(EventName.POPFAILBOARD, () => revive.ClickButton(0)));
        Assert.True(PlayerDataManager.GetInstance().m_IsGameOver);
        EngineHost.Step(0.1f);
        Assert.True(popup == null);
    }

    [Fact]
    public void MissionTextsAndAwardsComeFromTheLevelTable()
    {
        Host.NewPlayer();
        // These texts and awards come from the level table data, so changing that data changes
        // these expectations.
        Assert.Equal("Kill all enemies", MissionInfo.GetMissionInfo(1, 1));
        Assert.Equal("Headshot 5 enemies", MissionInfo.GetMissionInfo(1, 2));
        Assert.Equal("Complete in 120 seconds", MissionInfo.GetMissionInfo(1, 3));
        Assert.Equal("Headshot 2 medical soldiers", MissionInfo.GetMissionInfo(3, 2));
        Assert.Equal(500f, MissionInfo.GetMissonAward(2, 1));
        Assert.Equal(80.5f, MissionInfo.GetMissonAward(2, 2));
        Assert.Equal(0f, MissionInfo.GetMissonAward(2, 3));
    }

    [Fact]
    public void MissionsFinishByTheirStatistics()
    {
        Host.NewPlayer();
        // Each mission is checked against the current statistics with the second argument as its
        // target, so before any kill is recorded it is unmet.
        Assert.False(MissionInfo.isFinishMission(1, 0));
        GameStatistics.SetKillAllEnemy();
        Assert.True(MissionInfo.isFinishMission(1, 0));
        // Combo target 5: a best combo of 4 fails and 5 passes, so the target is a minimum.
        GameStatistics.setMaxCommboCount(4);
        Assert.False(MissionInfo.isFinishMission(2, 5));
        GameStatistics.setMaxCommboCount(5);
        Assert.True(MissionInfo.isFinishMission(2, 5));
        // Time target 60: with no time set it fails, 61 seconds fails and 60 passes, so the time
        // is a maximum.
        Assert.False(MissionInfo.isFinishMission(8, 60));
        GameStatistics.setCostTime(61);
        Assert.False(MissionInfo.isFinishMission(8, 60));
        GameStatistics.setCostTime(60);
        Assert.True(MissionInfo.isFinishMission(8, 60));
        GameStatistics.setHpPercent(50);
        Assert.True(MissionInfo.isFinishMission(7, 50));
        // Two rocket headshots meet missions 14 and 3 with target 2 but not mission 6 with target
        // 1, and mission id 99 is not finished.
        GameStatistics.addHitHeadCount(2, (int) ConstValue.ENEMY_PROPERTY.ROCKET);
        Assert.True(MissionInfo.isFinishMission(14, 2));
        Assert.False(MissionInfo.isFinishMission(6, 1));
        Assert.True(MissionInfo.isFinishMission(3, 2));
        Assert.False(MissionInfo.isFinishMission(99, 0));
    }

    [Fact]
    public void OnlyWeaponMissionNeedsTheEquippedWeaponType()
    {
        Host.NewPlayer();
        // Mission 12 passes only while the only-weapon flag is on and the target is the player's
        // weapon type, which is the assault rifle here.
        GameStatistics.setOnlyUseWeapon(true);
        Assert.True(MissionInfo.isFinishMission(12, (int) E_WPN_TYPE.ASS_RIF));
        Assert.False(MissionInfo.isFinishMission(12, (int) E_WPN_TYPE.SNI_RIF));
        GameStatistics.setOnlyUseWeapon(false);
        Assert.False(MissionInfo.isFinishMission(12, (int) E_WPN_TYPE.ASS_RIF));
    }

    [Fact]
    public void StatisticsCountSaveDailyAndActivityTotalsAndReset()
    {
        Host.NewPlayer();
        GameStatistics.addKillEnemyCount(11);
        // The guide waits for the twelfth kill: 11 kills start none, and one more starts guide 15.
        Assert.False(GuideManager.Instance().isGuide());
        GameStatistics.addKillEnemyCount(1);
        Assert.Equal(15, GuideManager.Instance().GetCurrentID());
        GameStatistics.addHitHeadCount(1, (int) ConstValue.ENEMY_PROPERTY.SNIPER);
        GameStatistics.addHitHeadCount(1, (int) ConstValue.ENEMY_PROPERTY.GRENADER);
        GameStatistics.addHitHeadCount(1, (int) ConstValue.ENEMY_PROPERTY.ADD_HP);
        GameStatistics.addHitHeadCount(1, (int) ConstValue.ENEMY_PROPERTY.MACHINEGUNNER);
        // The type-99 headshot still counts in the total of 5.
        GameStatistics.addHitHeadCount(1, 99);
        Assert.Equal(5, GameStatistics.GetHitHeadCount());
        foreach (int type in new[] {5, 6, 13, 16})
        {
            Assert.Equal(1, GameStatistics.GetHitHeadCount(type));
        }
        Assert.Equal(0, GameStatistics.GetHitHeadCount(14));
        GameStatistics.addGreanadeCount(2);
        GameStatistics.addHpItemCount(3);
        GameStatistics.addRPGCount(1);
        GameStatistics.addCrateCount(4);
        Assert.True(MissionInfo.isFinishMission(9, 2) && MissionInfo.isFinishMission(10, 3) && MissionInfo.isFinishMission(11, 1) && MissionInfo.isFinishMission(4, 4));
        // Only the best combo is kept, so 7 followed by 3 leaves 7 saved under CommboNum.
        GameStatistics.setMaxCommboCount(7);
        GameStatistics.setMaxCommboCount(3);
        Assert.Equal(7, PlayerPrefs.GetInt("CommboNum"));

        // Kills also reach the saved game data, the daily counter and the activity counter, each
        // at 12.
        Assert.Equal(12, SaveManager.Instance.LoadGameData().m_KillNum);
        Assert.Equal(5, SaveManager.Instance.LoadGameData().m_HeadShootNum);
        Assert.Equal(12, PlayerPrefs.GetInt("Daily_e_killNum"));
        Assert.Equal(12, PlayerPrefs.GetInt("UDAct_KillEnemy"));

        // ResetData sets the battle counters to 0 but leaves the saved kill total at 12.
        GameStatistics.ResetData();
        Assert.Equal(0, GameStatistics.GetKillEnemyCount() + GameStatistics.GetHitHeadCount() + GameStatistics.GettMaxCommboCount());
        Assert.Equal(12, SaveManager.Instance.LoadGameData().m_KillNum);
    }

    [Fact]
    public void CountDownRunsOutAndStops()
    {
        // A 10-second countdown: 4 seconds leave 6, a percent of 0.6. While stopped, another 4
        // change nothing, and 7 more reach -1 and set m_timeOver. Once it is over, a further
        // update stays at -1.
        CountDownData countDown = new CountDownData(10);
        countDown.Update(4);
        Assert.Equal(0.6f, countDown.m_timePercent, 3);
        countDown.m_timeStop = true;
        countDown.Update(4);
        Assert.Equal(6f, countDown.m_curTime);
        countDown.m_timeStop = false;
        countDown.Update(7);
        Assert.True(countDown.m_timeOver);
        countDown.Update(1);
        Assert.Equal(-1f, countDown.m_curTime);
    }

    /// <summary>
    /// Builds a loaded boss at 1000 of 1000 HP, with an empty skill-cooldown table that the boss
    /// scripts write into.
    /// </summary>
    static EnemyModel Boss(int type, BehaviorTree tree = null)
    {
        EnemyModel model = Host.Make<EnemyModel>("boss");
        model.enemy_HP = 1000;
        model.Enemy_CurrentHp = 1000;
        model.enemy_type = type;
        model.Loaded = true;
        model.BehaviorTree.SetVariable("m_skillCdTime", new SharedFloatDic());
        return model;
    }

    [Fact]
    public void BossGuideStartsOnceBelowBloodPercent()
    {
        Host.NewPlayer();
        EnemyModel model = Boss(7);
        LevelBoosAk boss = model.gameObject.AddComponent<LevelBoosAk>();
        // setBlood(30, 70) with 1000 HP: 300 is exactly 30% and starts nothing, while 299 is below
        // it and starts guide 70.
        boss.setBlood(30, 70);
        model.Enemy_CurrentHp = 300;
        EngineHost.Step(0.1f);
        Assert.False(GuideManager.Instance().isGuide());
        model.Enemy_CurrentHp = 299;
        EngineHost.Step(0.1f);
        Assert.Equal(70, GuideManager.Instance().GetCurrentID());
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 70);
        // Wiping PlayerPrefs after the guide finishes does not start it again, so its once-only
        // check does not rest on saved prefs alone; the boss stays Normal.
        PlayerPrefs.DeleteAll();
        EngineHost.Step(0.1f);
        Assert.False(GuideManager.Instance().isGuide());
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, model.State);
    }

    [Fact]
    public void LevelOneBossSpecialWaitsForTheGuideAndOnlyForType13()
    {
        Host.NewPlayer();
        EnemyModel model = Boss(13);
        model.gameObject.AddComponent<LevelBoosAk>().setBlood(30, 70);
        model.Enemy_CurrentHp = 99;
        // 99 HP is below 30%, yet a type-13 boss stays Normal until guide 70 finishes.
        EngineHost.Step(0.1f);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, model.State);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 70);
        // After that one step sends PLAYER_DOWN_ACTION once and makes the boss Invincible. It also
        // sets skill 1304 with m_guidspecial 1 and stamps its cooldown with the current time, and
        // later steps send nothing more.
        Assert.Equal(1, Host.Count(EventName.PLAYER_DOWN_ACTION, () => EngineHost.Step(0.1f)));
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, model.State);
        Assert.Equal("1304", model.BehaviorTree.GetVariable("m_curSkillId").GetValue());
        Assert.Equal(1, model.BehaviorTree.GetVariable("m_guidspecial").GetValue());
        Assert.Equal(Time.time, ((SharedFloatDic) model.BehaviorTree.GetVariable("m_skillCdTime")).Value["1304"], 3);
        Assert.Equal(0, Host.Count(EventName.PLAYER_DOWN_ACTION, () => EngineHost.Step(0.1f)));

        // The special needs both level 1 and type 13: a type-12 boss on level 1 and a type-13 boss
        // on level 2 send nothing.
        foreach ((int level, int type) in new[] {(1, 12), (2, 13)})
        {
            GlobalData.levelNum = level;
            EnemyModel other = Boss(type);
            other.gameObject.AddComponent<LevelBoosAk>().setBlood(0, 70);
            other.Enemy_CurrentHp = 50;
            Assert.Equal(0, Host.Count(EventName.PLAYER_DOWN_ACTION, () => EngineHost.Step(0.1f)));
        }
    }

    [Fact]
    public void Level15BossPausesOnceBelowHalfAndTheButtonResumesWithTheAward()
    {
        Host.NewPlayer();
        EnemyModel model = Boss(15);
        model.gameObject.AddComponent<Level15BoosAk>();
        // Level 15 boss: 500 of 1000 HP, exactly half, keeps time running, while 499 pauses time
        // and shows the tip.
        model.Enemy_CurrentHp = 500;
        EngineHost.Step(0.1f);
        Assert.Equal(1, Time.timeScale);
        model.Enemy_CurrentHp = 499;
        EngineHost.Step(0.1f);
        Assert.Equal(0, Time.timeScale);
        GameObject tip = GameObject.Find("TipCanvas(Clone)");
        Assert.Equal("BOSS is too strong, experience M4A1!", tip.transform.Find("TipButton/systemBoard/boardText").GetComponent<Text>().text);

        // Clicking the tip resumes time and gives guide item 2; the tip canvas is destroyed after
        // the next step.
        tip.transform.Find("TipButton").GetComponent<Button>().OnPointerClick(new PointerEventData());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, GuideManager.Instance().getLastItemID());
        EngineHost.Step(0.1f);
        Assert.True(tip == null);
        Assert.Equal(1, Time.timeScale);

        // A later SENDPOP puts the VIP popup first in the queue and pauses again.
        vp_GlobalEvent.Send(EventName.SENDPOP);
        Assert.Equal("e_Vip(Clone)", PopUiManager.GetInstance().m_popUIs[0].name);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SkillGuideHoldsTheButtonWhilePausedAndPutsItBack()
    {
        Host.NewPlayer();
        // The skill button starts inactive under the joystick.
        Transform joyStick = new GameObject("joyStickControl").transform;
        Transform skill = joyStick.Find("skillBomb");
        skill.gameObject.SetActive(false);
        Level3SkillGuid guide = Host.Make<Level3SkillGuid>("guide");
        // The guide moves the button under guideSystem, activates it, pauses time and shows its
        // text. RELEASSKILL must put the button back under the same joystick, resume time and
        // destroy only the guide canvas.
        vp_GlobalEvent<string>.Send(EventName.GUIDSKILL, "skillBomb");
        Assert.Equal("guideSystem", skill.parent.name);
        Assert.True(skill.gameObject.activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Experience full-screen bombing!", skill.parent.Find("normalSmallBoard_4/boardText").GetComponent<Text>().text);
        GameObject canvas = skill.parent.parent.gameObject;

        vp_GlobalEvent.Send(EventName.RELEASSKILL);
        Assert.Same(joyStick, skill.parent);
        Assert.Equal(1, Time.timeScale);
        EngineHost.Step(0.1f);
        Assert.True(canvas == null);
        Assert.True(skill);
    }

    [Fact]
    public void TipTypesAClickShowsAllThenOffersTheGuideItemSavesResultsAndReturns()
    {
        Host.NewPlayer();
        // Guide award 2 is sent first; the offer after the last click is counted below as one
        // BUYSTATE.
        vp_GlobalEvent<int>.Send(EventName.SENDGUIDEAWARD, 2);
        TextPopEffect tip = Host.Make<TextPopEffect>("tip");
        Text text = tip.transform.Find("Text").GetComponent<Text>();
        tip.ShowTextContent("Welcome, soldier");
        // After 0.025 + 0.3 = 0.325 seconds the tip has typed two characters, "We". The first
        // click shows the whole text, and the second closes it.
        EngineHost.Step(0.025f);
        EngineHost.Run(0.3f, 0.05f);
        Assert.Equal("We", text.text);
        tip.OnPointerClick(new PointerEventData());
        Assert.Equal("Welcome, soldier", text.text);
        tip.OnPointerClick(new PointerEventData());
        // Within 1.6 seconds of closing, one BUYSTATE offer is sent while the scene is still
        // TitleScene. 1.6 seconds more move to the loading scene, bound for MenuScene.
        Assert.Equal(1, Host.Count(EventName.BUYSTATE, () => EngineHost.Run(1.6f)));
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        EngineHost.Run(1.6f);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal("MenuScene", GlobalData.m_nextScene);
        // After a restart the saves show level 1 open with 3 stars and level 2 open, so the
        // results were written before the scene changed.
        Host.Restart();
        Assert.Equal((int) SceneStateController.MODESTATE.MS_Open, SaveManager.Instance.ModeGroup[0].LevelStates[0]);
        Assert.Equal(3, SaveManager.Instance.ModeGroup[0].LevelStars[0]);
        Assert.Equal((int) SceneStateController.MODESTATE.MS_Open, SaveManager.Instance.ModeGroup[0].LevelStates[1]);
    }

}
