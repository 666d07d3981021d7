/*
 * On first use, loads level states, level stars and online reward states from comma-joined
 * PlayerPrefs strings, so the level and reward tables must be readable by then. These arrays stay
 * in memory; callers change them and then call SaveModeData or SetOnlineStates to write them back.
 * Daily counters, the first-game and first-diamond flags and the kill totals go straight through
 * PlayerPrefs and keep no copy here.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Saved progress, daily data and online reward states, kept in PlayerPrefs.
/// </summary>
public class SaveManager
{
    public class ModeData
    {
        public int[] LevelStates;
        public int[] LevelStars;
    }

    private static SaveManager m_instance;

    public ModeData[] ModeGroup;
    public int[] OnlineStates;

    public static SaveManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SaveManager();
            }
            return m_instance;
        }
    }

    private SaveManager()
    {
        int levelCount = level.Instance().num();
        // Makes one ModeData for each EN_MODETYPE value, keyed by that value, e.g. LevelStates0.
        // SaveModeData writes back by array index, so the keys match only while the enum values
        // run 0, 1, 2 and on.
        ModeGroup = Enum.GetValues(typeof(EN_MODETYPE)).Cast<int>().Select(mode => new ModeData
        {
            LevelStates = LoadInts("LevelStates" + mode, levelCount),
            LevelStars = LoadInts("LevelStars" + mode, levelCount)
        }).ToArray();
        LoadOnlineData();
    }

    /// <summary>
    /// Always returns exactly length entries: a shorter save leaves zeros at the end and a longer
    /// one is cut, e.g. "2,1" with length 4 gives 2, 1, 0, 0.
    /// </summary>
    private static int[] LoadInts(string key, int length)
    {
        int[] values = new int[length];
        string[] saved = PlayerPrefs.GetString(key).Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < saved.Length && i < length; i++)
        {
            values[i] = int.Parse(saved[i]);
        }
        return values;
    }

    private static void SaveInts(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }

    /// <summary>
    /// A new day clears the daily data and the online reward states.
    /// </summary>
    public void checkTodayDayOfYear()
    {
        // Year times 1000 plus day of year, so day 45 of year Y gives Y*1000+45. The value changes
        // at local midnight.
        int today = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
        if (PlayerPrefs.GetInt("TodayDayOfYear") != today)
        {
            foreach (GameDefine.DailyDataType type in Enum.GetValues(typeof(GameDefine.DailyDataType)))
            {
                PlayerPrefs.SetInt("Daily_" + type, 0);
            }
            // Keeps the array length while zeroing every state.
            OnlineStates = new int[OnlineStates.Length];
            SaveInts("OnlineStates", OnlineStates);
            PlayerPrefs.SetInt("TodayDayOfYear", today);
            PlayerPrefs.Save();
        }
    }

    public bool IsGuidSpecial(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public void SaveModeData()
    {
        for (int mode = 0; mode < ModeGroup.Length; mode++)
        {
            SaveInts("LevelStates" + mode, ModeGroup[mode].LevelStates);
            SaveInts("LevelStars" + mode, ModeGroup[mode].LevelStars);
        }
        PlayerPrefs.Save();
    }

    public void SetOnlineStates(int id, int state)
    {
        // id must be below the reward table's row count as it was when the states were loaded.
        OnlineStates[id] = state;
        SaveInts("OnlineStates", OnlineStates);
        PlayerPrefs.Save();
    }

    //在线奖励, 每个奖励一条
    public void LoadOnlineData()
    {
        OnlineStates = LoadInts("OnlineStates", reward.Instance().num());
    }

    public int LoadFirstGame()
    {
        return PlayerPrefs.GetInt("FirstGame", 0);
    }

    public void SaveFirstGame(int first)
    {
        PlayerPrefs.SetInt("FirstGame", first);
        PlayerPrefs.Save();
    }

    public GameData LoadGameData()
    {
        return new GameData {m_KillNum = PlayerPrefs.GetInt("KillNum"), m_HeadShootNum = PlayerPrefs.GetInt("HeadShootNum")};
    }

    public void SaveGameData(GameData data)
    {
        PlayerPrefs.SetInt("KillNum", data.m_KillNum);
        PlayerPrefs.SetInt("HeadShootNum", data.m_HeadShootNum);
        PlayerPrefs.Save();
    }

    public void addDailyDataByType(GameDefine.DailyDataType type, int num)
    {
        PlayerPrefs.SetInt("Daily_" + type, PlayerPrefs.GetInt("Daily_" + type) + num);
        PlayerPrefs.Save();
    }

    public static void saveCommboNum(int num)
    {
        PlayerPrefs.SetInt("CommboNum", num);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True until the first diamond purchase.
    /// </summary>
    public bool CheckFirstBuyDiamond()
    {
        return PlayerPrefs.GetInt("FirstBuyDiamond", 0) == 0;
    }

    public void SetFirstBuyDiamond()
    {
        // Not written to disk here; it is saved at the next PlayerPrefs.Save, which Grant reaches
        // through SavePlayerData.
        PlayerPrefs.SetInt("FirstBuyDiamond", 1);
    }
}
