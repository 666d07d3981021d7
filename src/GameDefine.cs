/*
 * Holds the shared enums and the ObjectInfo pair used for rewards, prices and items. Most enums
 * give explicit numbers that the tables use, so a member's value matters, not its position.
 */
using System.Collections.Generic;

public class GameDefine
{
    /// <summary>
    /// The shop table's "type" column.
    /// </summary>
    public enum EN_GoodType
    {
        GoodWeapen = 1,
        GoodPresent = 2,
        GoodGold = 3,
        GoodDiamond = 4,
    }

    /// <summary>
    /// GoodModel's currency sprites are indexed in this order.
    /// </summary>
    public enum EN_UnitType
    {
        /// <summary>
        /// BuyManager casts the kinds table's unit column to this, so 0 is real money, 1 diamonds
        /// and 2 gold.
        /// </summary>
        UnitRMB,
        UnitDiamond,
        UnitGold,
    }

    public enum N_LEVEL_MISSION_TYPE
    {
        HeadshotGrenadeSoldiers = 5,
        HeadshotSnipers = 6,
        HPPercent = 7,
        CompleteInSeconds = 8,
        UseGrenadeNum = 9,
        UseHpItemNum = 10,
        UseRPGNum = 11,
        ONLY_WEAPON = 12,
        HeadshotMedicalSoldiers = 13,
        HeadshotRocketSoldiers = 14,
        HeadshotMGunSoldiers = 16,
    }

    public enum E_WPN_TYPE
    {
        ASS_RIF = 1,
        SNI_RIF = 2,
        SUB_MCH_GUN = 3,
    }

    /// <summary>
    /// Each new day, SaveManager zeroes one Daily_ key for every value here, so an added value is
    /// reset with no other change.
    /// </summary>
    public enum DailyDataType
    {
        e_killNum,
        e_headShoot,
    }

    //物品: 1 金币, 2 钻石, 其他为道具
    public class ObjectInfo
    {
        public const int GOLD = 1;
        public const int DIAMOND = 2;

        public int objectId;
        public int objectNum;

        /// <summary>
        /// Reads a table cell such as "1:500;2:10" (object id, count).
        /// </summary>
        public static List<ObjectInfo> ParseList(string cell)
        {
            List<ObjectInfo> list = new List<ObjectInfo>();
            // Empty parts are skipped, so "1:500;;7:3;" gives two entries and an empty cell gives
            // an empty list. A part without a colon, or with non-digits, makes the pair index or
            // int.Parse throw.
            foreach (string part in cell.Split(new[] {';'}, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = part.Split(':');
                list.Add(new ObjectInfo {objectId = int.Parse(pair[0]), objectNum = int.Parse(pair[1])});
            }
            return list;
        }
    }
}
