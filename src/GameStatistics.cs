/// <summary>
/// 统计模块
/// </summary>
public class GameStatistics
{
    /// <summary>
    /// All fields are static, so one set of counts is shared by every caller and lasts until
    /// ResetData sets it back.
    /// </summary>
    private static bool m_killAllEnemy = false;

    private static int m_killEnemyCount = 0;
    private static int m_maxCommboCount = 0;
    private static int m_hitHeadCount = 0;

    /// <summary>
    /// Per-enemy-type headshot buckets fed by addHitHeadCount, while m_hitHeadCount holds the total
    /// over all types.
    /// </summary>
    private static int m_grenadeHitHeadCount = 0;
    private static int m_snipeHitHeadCount = 0;
    private static int m_addHPHitHeadCount = 0;

    private static int m_rpgHitHeadCount = 0;
    private static int m_MACHI_HitHeadCount = 0;

    private static int m_crateCount = 0;
    private static int m_hpPercent = 0;
    /// <summary>
    /// Zero also means no time has been stored yet, and MissionInfo's time mission fails while this
    /// is 0.
    /// </summary>
    private static int m_costTime = 0;
    private static int m_grenadeCount = 0;
    private static int m_hpItemCount = 0;
    private static int m_rpgCount = 0;
    private static bool m_only_weapon = false;

    /// <summary>
    /// 杀敌
    /// </summary>
    /// <param name="enemyCount"></param>
    public static void addKillEnemyCount(int enemyCount)
    {
        // The check reads the count before this call adds to it. With 10 stored, a call adding 1
        // sends nothing and makes 11, and every later call sends the guide event.
        if(m_killEnemyCount > 10)
        {
            vp_GlobalEvent<int>.Send("GUIDE_START", 15);
        }

        m_killEnemyCount += enemyCount;
        // Besides the per-run count, the kill total in the player's game data grows and is saved
        // at once, along with the daily kill tally.
        PlayerDataManager.GetInstance().P_gameData.m_KillNum += enemyCount;
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum,enemyCount);

        //脑力充电
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.KillEnemy, enemyCount);
    }
    /// <summary>
    /// 获取杀敌
    /// </summary>
    /// <returns></returns>
    public static int GetKillEnemyCount()
    {
        return m_killEnemyCount;
    }
    /// <summary>
    /// 只使用步枪
    /// </summary>
    public static void setOnlyUseWeapon(bool isOnly)
    {
        m_only_weapon = isOnly;
    }
    /// <summary>
    /// 只使用步枪
    /// </summary>
    /// <returns></returns> 
    public static bool getIsOnlyWeapon()
    {
        return m_only_weapon;
    }
    /// <summary>
    /// 设置全杀敌
    /// </summary>
    public static void SetKillAllEnemy()
    {
        m_killAllEnemy = true;
    }
    /// <summary>
    /// 是否全杀敌？
    /// </summary>
    /// <returns></returns>
    public static bool GetKillAllEnemy()
    {
        return m_killAllEnemy;
    }
    /// <summary>
    /// 设置最大连杀数
    /// </summary>
    /// <param name="commboCount"></param>
    public static void setMaxCommboCount(int commboCount)
    {
        // Only a new high is kept and saved, so a lower or equal combo changes nothing.
        if (commboCount > m_maxCommboCount)
        {
            m_maxCommboCount = commboCount;
            SaveManager.saveCommboNum(m_maxCommboCount);
        }
    }
    /// <summary>
    /// 获取连杀数
    /// </summary>
    /// <returns></returns>
    public static int GettMaxCommboCount()
    {
        return m_maxCommboCount;
    }
    /// <summary>
    /// 添加盒子数
    /// </summary>
    /// <param name="crateCount"></param>
    public static void addCrateCount(int crateCount)
    {
        m_crateCount += crateCount;
    }
    /// <summary>
    /// 获取盒子数
    /// </summary>
    /// <returns></returns>
    public static int GetCrateCount()
    {
        return m_crateCount;
    }
    /// <summary>
    /// 爆头
    /// </summary>
    /// <param name="hitEnemyCount"></param>
    public static void addHitHeadCount(int hitEnemyCount,int enemyType)
    {
        // The total always grows. The bucket is chosen by comparing enemyType with the enemy
        // property values, and an unmatched type adds to the total only.
        m_hitHeadCount += hitEnemyCount;

        if (enemyType == (int)ConstValue.ENEMY_PROPERTY.ADD_HP)
        {
            m_addHPHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)ConstValue.ENEMY_PROPERTY.SNIPER)
        {
            m_snipeHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)ConstValue.ENEMY_PROPERTY.GRENADER)
        {
            m_grenadeHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)ConstValue.ENEMY_PROPERTY.ROCKET)
        {
            m_rpgHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)ConstValue.ENEMY_PROPERTY.MACHINEGUNNER)
        {
            m_MACHI_HitHeadCount += hitEnemyCount;
        }
        // As with kills, the lifetime headshot total and the daily tally are updated and saved on
        // every call.
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += hitEnemyCount;
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, hitEnemyCount);

        //脑力充电
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.HeadShoot, hitEnemyCount);

    }
    /// <summary>
    /// 获取爆头数
    /// </summary>
    /// <returns></returns>
    public static int GetHitHeadCount()
    {
        // Passing the headshot guide type returns the overall total rather than a per-type bucket.
        return GetHitHeadCount((int)ConstValue.GUIDE_TYPE.HEAD_SHOOT);
    }

    public static int GetHitHeadCount(int missionType)
    {
        // missionType is compared as an int against one guide type and five level mission types,
        // and any other value returns 0.
        if (missionType == (int)ConstValue.GUIDE_TYPE.HEAD_SHOOT)
            return m_hitHeadCount;
        else if(missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotGrenadeSoldiers)
        {
            return m_grenadeHitHeadCount;
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotSnipers)
        {
            return m_snipeHitHeadCount;
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotMedicalSoldiers)
        {
            return m_addHPHitHeadCount;
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotRocketSoldiers)
        {
            return m_rpgHitHeadCount;
        }
        //HeadShoot16
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotMGunSoldiers)
        {
            return m_MACHI_HitHeadCount;
        }

        return 0;
    }
    /// <summary>
    /// 设置血量
    /// </summary>
    /// <param name="hpPercent"></param>
    public static void setHpPercent(int hpPercent)
    {
        // Stored as given; MissionInfo compares it with the HP-percent mission threshold.
        m_hpPercent = hpPercent;
    }
    /// <summary>
    /// 获取血量
    /// </summary>
    /// <returns></returns>
    public static int GetHpPercent()
    {
        return m_hpPercent;
    }
    /// <summary>
    /// 设置消耗时间
    /// </summary>
    /// <param name="time"></param>
    public static void setCostTime(int time)
    {
        m_costTime = time;
    }
    /// <summary>
    /// 获取消耗时间
    /// </summary>
    /// <returns></returns>
    public static int GetCostTime()
    {
        return m_costTime;
    }
    /// <summary>
    /// 增加使用雷的数量
    /// </summary>
    /// <param name="grenadeCount"></param>
    public static void addGreanadeCount(int grenadeCount)
    {
        // Grenade and healing counts are also forwarded to UDActMgr; crate and RPG counts stay
        // local.
        m_grenadeCount += grenadeCount;

        //脑力充电
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Grenade, grenadeCount);
    }
    /// <summary>
    /// 获取使用雷的数量
    /// </summary>
    /// <returns></returns>
    public static int GetGreanadeCount()
    {
        return m_grenadeCount;
    }
    /// <summary>
    /// 增加（吃）药的数量
    /// </summary>
    /// <param name="hpItemCount"></param>
    public static void addHpItemCount(int hpItemCount)
    {
        m_hpItemCount += hpItemCount;

        //脑力充电
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.CureBag, hpItemCount);
    }
    /// <summary>
    /// 获取（吃）药的数量
    /// </summary>
    /// <returns></returns>
    public static int GetHpItemCount()
    {
        return m_hpItemCount;
    }
    /// <summary>
    /// 增加RPG数量
    /// </summary>
    /// <param name="rpgCount"></param>
    public static void addRPGCount(int rpgCount)
    {
        m_rpgCount += rpgCount;
    }
    /// <summary>
    /// 获取RPG数量
    /// </summary>
    /// <returns></returns>
    public static int GetRPGCount()
    {
        return m_rpgCount;
    }
    /// <summary>
    /// 重置统计
    /// </summary>
    public static void ResetData()
    {
        // m_killAllEnemy and every counter return to their start values; m_only_weapon keeps its
        // last setting.
        m_killAllEnemy = false;
        m_killEnemyCount = 0;
        m_maxCommboCount = 0;
        m_hitHeadCount = 0;
        m_grenadeHitHeadCount = 0;
        m_snipeHitHeadCount = 0;
        m_addHPHitHeadCount = 0;
        m_rpgHitHeadCount = 0;
        m_MACHI_HitHeadCount = 0;
        m_crateCount = 0;
        m_hpPercent = 0;
        m_costTime = 0;
        m_grenadeCount = 0;
        m_hpItemCount = 0;
        m_rpgCount = 0;
    }

}
