/*
 * Holds gold, diamonds, equipped weapon ids and the kill and headshot totals, which SavePlayerData
 * writes to PlayerPrefs and LoadPlayerData reads back. Either initDefaultData for a new player or
 * LoadPlayerData must run before Init. Init turns the equipped ids into WeaponData and registers
 * the GETPLAYERDATA answer. Other managers change Diamonds and GoldMoney directly and then call
 * SavePlayerData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's money, equipped weapons and battle totals, saved in PlayerPrefs.
/// </summary>
public class PlayerDataManager
{
    //新玩家
    private const int DEFAULT_GOLD = 1000;
    private const int DEFAULT_DIAMONDS = 10;

    private static PlayerDataManager m_instance;

    public int Diamonds;
    public int GoldMoney;
    public List<WeaponData> m_weaponData = new List<WeaponData>();
    public GameData P_gameData = new GameData();
    public bool m_IsGameOver;

    //装备的武器id, 0号位在前
    private int[] m_equipWeapons = new int[0];

    public static PlayerDataManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PlayerDataManager();
        }
        return m_instance;
    }

    public void initDefaultData()
    {
        GoldMoney = DEFAULT_GOLD;
        Diamonds = DEFAULT_DIAMONDS;
        // Needs weaponDataInitLocal to have filled the weapon list first; a new player carries the
        // weapon from the first table row.
        m_equipWeapons = new[] {WeaponDataManager.instance.m_weaponList[0].wpn_id};
        P_gameData = new GameData();
    }

    public void LoadPlayerData()
    {
        GoldMoney = PlayerPrefs.GetInt("GoldMoney");
        Diamonds = PlayerPrefs.GetInt("Diamonds");
        // Reads back the comma string that SavePlayerData writes, e.g. "3,7" gives ids 3 and 7 in
        // that slot order.
        m_equipWeapons = PlayerPrefs.GetString("EquipWeapons").Split(',').Select(int.Parse).ToArray();
        P_gameData = SaveManager.Instance.LoadGameData();
    }

    public void SavePlayerData()
    {
        PlayerPrefs.SetInt("GoldMoney", GoldMoney);
        PlayerPrefs.SetInt("Diamonds", Diamonds);
        PlayerPrefs.SetString("EquipWeapons", string.Join(",", m_equipWeapons));
        SaveManager.Instance.SaveGameData(P_gameData);
    }

    /// <summary>
    /// Builds the equipped weapons, sets membership from the owned VIP kind and answers GETPLAYERDATA.
    /// </summary>
    public void Init()
    {
        m_weaponData = m_equipWeapons.Select(WeaponDataManager.instance.GetWeaponData).ToList();
        VipManage.GetInstance().SetIsBuyVip(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre));
        // Unregistering first keeps repeated Init calls from registering the handler twice.
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, GetPlayerData);
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, GetPlayerData);
    }

    private PlayerData GetPlayerData()
    {
        // Answers with the weapon in slot 0 only; the other equipped weapons are not included.
        return new PlayerData {WeaponData = m_weaponData[0]};
    }

    public void BattleOver()
    {
        SavePlayerData();
    }
}
