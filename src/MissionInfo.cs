/// <summary>
/// 关卡任务
/// </summary>
public class MissionInfo
{
   

    /// <summary>
    /// Reads one level mission from the level table. The row is the level number as text, and the
    /// columns are built from the mission index: missionCount 2 reads obj_2_type and obj_2_param.
    /// </summary>
    public static string GetMissionInfo(int levelNum,int missionCount)
    {
        int missionType = level.Instance().getIntById(levelNum.ToString(), "obj_" + missionCount.ToString() + "_type");
        int missionValue =  level.Instance().getIntById(levelNum.ToString(), "obj_" + missionCount.ToString() + "_param");

        return GetMissionText(missionType, missionValue);
    }

    /// <summary>
    /// awardType 1 reads reward_coin and 2 reads reward_exp; any other value returns 0.
    /// </summary>
    public static float GetMissonAward(int levelNum, int awardType)
    {
        if (awardType == 1)
        {
            return level.Instance().getFloatById(levelNum.ToString(), "reward_coin");
        }
        else if (awardType == 2)
        {
            return level.Instance().getFloatById(levelNum.ToString(), "reward_exp");
        }
        return 0;
    }

    /// <summary>
    /// Maps a mission type to display text with the parameter placed in the sentence. An unmatched
    /// type, or an ONLY_WEAPON value that is not one of the three listed weapon types, yields an
    /// empty string.
    /// </summary>
    private static string GetMissionText(int missionType, float missionValue)
    {
        if (missionType == 1)
        {
            return "Kill all enemies";
        }
        else if (missionType == 2)
        {
            // The int parameter arrives here as a float, so a value of 5 prints as "5".
            return "Continuous kill " + missionValue.ToString() + " enemies";
        }
        else if (missionType == (int)ConstValue.GUIDE_TYPE.HEAD_SHOOT)
        {
            return "Headshot " + missionValue.ToString() + " enemies";
        }
        else if (missionType == 4)
        {
            return "Explode " + missionValue.ToString() + " oil drums";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotGrenadeSoldiers)
        {
            return "Headshot " + missionValue.ToString() + " grenade soldiers";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotSnipers)
        {
            return "Headshot " + missionValue.ToString() + " snipers";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HPPercent)
        {
            return "Complete with more than " + missionValue.ToString() + "% HP";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.CompleteInSeconds)
        {
            return "Complete in " + missionValue.ToString() + " seconds";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.UseGrenadeNum)
        {
            return "Use a grenade " + missionValue.ToString() + " times";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.UseHpItemNum)
        {
            return "Use treatment " + missionValue.ToString() + " times";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.UseRPGNum)
        {
            return "Use RPG" + missionValue.ToString() + " times";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotMedicalSoldiers)
        {
            return "Headshot " + missionValue.ToString() + " medical soldiers";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotRocketSoldiers)
        {
            return "Headshot " + missionValue.ToString() + " rocket soldiers";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotMGunSoldiers)
        {
            return "Headshot " + missionValue.ToString() + " machine gun soldiers";
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.ONLY_WEAPON)
        {
            // For this type the parameter is a weapon-type code rather than a count.
            if (missionValue == (int)GameDefine.E_WPN_TYPE.ASS_RIF)
            {
                return "Use only assault rifles";
            }
            else if (missionValue == (int)GameDefine.E_WPN_TYPE.SNI_RIF)
            {
                return "Use only sniper rifles";
            }
            else if (missionValue == (int)GameDefine.E_WPN_TYPE.SUB_MCH_GUN)
            {
                return "Use only machine guns";
            }
        }
            return string.Empty;
    }

    /// <summary>
    /// Checks one mission against the per-run counts in GameStatistics. Most types pass when the
    /// count reaches missionValue, and any unmatched type or unmet threshold ends at false.
    /// </summary>
    public static bool isFinishMission(int missionType, float missionValue)
    {
        // The player data is fetched on every call but is read only by the ONLY_WEAPON branch.
        PlayerData _data = vp_GlobalEventReturn<PlayerData>.Send( EventName.GETPLAYERDATA);

        if (missionType == 1)
        {
            return GameStatistics.GetKillAllEnemy();
        }
        else if (missionType == 2)
        {
            // Example: a combo mission with value 5 passes once the run's best combo is 5 or more.
            if (GameStatistics.GettMaxCommboCount() >= missionValue)
            {
                return true;
            }
        }
        else if (missionType == 4)
        {
            if (GameStatistics.GetCrateCount() >= missionValue)
            {
                return true;
            }
        }
        else if (missionType ==(int)ConstValue.GUIDE_TYPE.HEAD_SHOOT 
                || missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotGrenadeSoldiers 
                || missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotSnipers)
        {
            // GetHitHeadCount picks its bucket by this same mission type, so each headshot mission
            // checks only its own enemy type's count, or the total for the guide headshot type.
            if (GameStatistics.GetHitHeadCount(missionType) >= missionValue)
            {
                return true;
            }
        }
        else if (missionType== (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotMedicalSoldiers //治疗员
                  || missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotRocketSoldiers  //火箭手
                  || missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HeadshotMGunSoldiers //重机步兵
            )
        {
            if (GameStatistics.GetHitHeadCount(missionType) >= missionValue)
            {
                return true;
            }
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.HPPercent)
        {
            // Passes at or above the threshold; for example, 80 stored against 75 passes.
            if (GameStatistics.GetHpPercent() >= missionValue)
            {
                return true;
            }
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.CompleteInSeconds)
        {
            // Passes at or below the limit, for example a cost of 45 against 60. A cost of 0 is
            // excluded because 0 is what ResetData leaves before any time is stored.
            if (GameStatistics.GetCostTime() !=0 && GameStatistics.GetCostTime() <= missionValue)
            {
                return true;
            }
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.UseGrenadeNum)
        {
            if (GameStatistics.GetGreanadeCount() >= missionValue)
            {
                return true;
            }
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.UseHpItemNum)
        {
            if (GameStatistics.GetHpItemCount() >= missionValue)
            {
                return true;
            }
        }
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.UseRPGNum)//RPG
        {
            if (GameStatistics.GetRPGCount() >= missionValue)
            {
                return true;
            }
        }
        //只用步枪
        else if (missionType == (int)GameDefine.N_LEVEL_MISSION_TYPE.ONLY_WEAPON)
        {
            // Passes only if the current weapon's type equals the parameter and the only-weapon
            // flag is set; any other weapon falls through to false.
            if (((int)_data.WeaponData.wpn_type) == missionValue)
            {
                return GameStatistics.getIsOnlyWeapon();
            }
            
        }
        return false;
    }
    

}
