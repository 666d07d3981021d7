/*
 * Title-screen tests: first-visit setup, reloading a returning player, the fading start prompt,
 * the start and enter paths into loading, and the daily reset. Host.NewPlayer returns TitleMain
 * after a first visit; Host.Restart reloads from saves as a returning player.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    static Image Prompt(TitleMain title)
    {
        return title.transform.Find("TitleCanvas/MainPanel/startGame").GetComponent<Image>();
    }

    [Fact]
    public void FirstVisitSetsUpNewPlayerThenReturningPlayerLoadsSaves()
    {
        // A first visit flags a new player, sets 60 fps and logging, shows the effect object and
        // prints FunctionSwitch.VERSION.
        TitleMain title = Host.NewPlayer();
        Assert.True(GlobalData.m_isNewPlayer);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(LogSystem.Logger.EnableLog);
        Assert.True(GameObject.Find("uief_zhujiemiantexiao").activeSelf);
        Assert.Equal(FunctionSwitch.VERSION, title.transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>().text);
        Assert.Equal(1, SaveManager.Instance.LoadFirstGame());
        Assert.Equal(1000, PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal("M4A1", PlayerDataManager.GetInstance().m_weaponData[0].wpn_model);
        // The editor's offer config: a fail at level 1 offers kind 1 through the store.
        Assert.Equal(1, Host.Count(EventName.BUYSTATE, () => PushManager.Instance.PushPoint("failPush", "1", true)));

        // Saved gold survives a restart, and the restarted player is no longer new.
        PlayerDataManager.GetInstance().GoldMoney = 1234;
        PlayerDataManager.GetInstance().SavePlayerData();
        Host.Restart();
        Assert.False(GlobalData.m_isNewPlayer);
        Assert.Equal(1234, PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal("M4A1", PlayerDataManager.GetInstance().m_weaponData[0].wpn_model);
        // The audio manager object still exists after MenuScene loads; Unity's bool conversion is
        // false for destroyed objects.
        GameObject audio = GameObject.Find(FunctionSwitch.AUDIOMGR);
        SceneManager.LoadScene("MenuScene");
        Assert.True(audio);
    }

    [Fact]
    public void StartPromptFadesOutAndBackIn()
    {
        TitleMain title = Host.NewPlayer();
        // The prompt's alpha falls to about half after about 1 s and near 0 after 2 s, with the
        // Gradient top alpha at 0. It then rises to full by about 4.2 s and falls again.
        EngineHost.Run(0.98f, 0.1f);
        Assert.InRange(Prompt(title).color.a, 0.45f, 0.55f);
        EngineHost.Run(1.0f, 0.1f);
        Assert.InRange(Prompt(title).color.a, 0f, 0.01f);
        Assert.Equal(0, title.transform.Find("TitleCanvas/MainPanel/startGame").GetComponent<Gradient>().topColor.a);
        EngineHost.Run(1.0f, 0.1f);
        Assert.InRange(Prompt(title).color.a, 0.35f, 0.55f);
        EngineHost.Run(1.2f, 0.1f);
        Assert.InRange(Prompt(title).color.a, 0.9f, 1f);
        EngineHost.Run(1.0f, 0.1f);
        Assert.InRange(Prompt(title).color.a, 0.3f, 0.7f);
    }

    [Fact]
    public void StartAndEnterClickGoToLoadingWithMenuNextAndSaveTheDay()
    {
        TitleMain title = Host.NewPlayer();
        // GoSetting returns quietly, while GoHelp throws InvalidOperationException.
        title.GoSetting();
        Assert.Throws<InvalidOperationException>(() => title.GoHelp());
        title.StartGame();
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal("MenuScene", GlobalData.m_nextScene);
        // The day is stored as year * 1000 + day of year, so day 45 of year Y is Y*1000+45, and
        // equal days in different years never match.
        Assert.Equal(DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear, PlayerPrefs.GetInt("TodayDayOfYear"));

        SceneManager.LoadScene("TitleScene");
        // Clearing m_nextScene first proves the EnterGame click sets it again.
        GlobalData.m_nextScene = string.Empty;
        Host.Make<EnterGame>("EnterGame").OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal("MenuScene", GlobalData.m_nextScene);
    }

    [Fact]
    public void NewDayClearsDailyDataAndOnlineStates()
    {
        Host.NewPlayer();
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, 4);
        SaveManager.Instance.SetOnlineStates(2, 3);
        // A stored value of 1 cannot match today's encoded day, so the check clears the daily kill
        // count and online states; a second check on the same day keeps the new state 3.
        PlayerPrefs.SetInt("TodayDayOfYear", 1);
        SaveManager.Instance.checkTodayDayOfYear();
        Assert.Equal(0, PlayerPrefs.GetInt("Daily_e_killNum"));
        Assert.Equal(0, SaveManager.Instance.OnlineStates[2]);
        SaveManager.Instance.SetOnlineStates(2, 3);
        SaveManager.Instance.checkTodayDayOfYear();
        Assert.Equal(3, SaveManager.Instance.OnlineStates[2]);
    }
}
