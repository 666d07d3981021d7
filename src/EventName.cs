/// <summary>
/// Names of the global and target events.
/// </summary>
public class EventName
{
    public const string MAINMENUBACK = "MAINMENUBACK";
    public const string CURRENTSHOPCONTENT = "CURRENTSHOPCONTENT";
    /// <summary>
    /// BuyManager sends this after every grant and after an unpaid store purchase, so listeners
    /// can't tell the two apart by this event alone.
    /// </summary>
    public const string BUYSTATE = "BUYSTATE";
    public const string RESURGENCE = "RESURGENCE";
    public const string POPFAILBOARD = "POPFAILBOARD";
    public const string ENDLESS_BOARD = "ENDLESS_BOARD";
    /// <summary>
    /// BuyManager sends this after a grant, once the player data is saved.
    /// </summary>
    public const string PLAYERDATACHANGE = "PLAYERDATACHANGE";
    /// <summary>
    /// A returning event: PlayerDataManager.Init registers a handler that answers with the weapon
    /// in the first equipped slot.
    /// </summary>
    public const string GETPLAYERDATA = "GETPLAYERDATA";
    public const string SENDPOP = "SENDPOP";
    /// <summary>
    /// GuideManager listens for this with an int item id and keeps it as the last guide award.
    /// </summary>
    public const string SENDGUIDEAWARD = "SENDGUIDEAWARD";
    public const string GUIDSKILL = "GUIDSKILL";
    public const string RELEASSKILL = "RELEASSKILL";
    public const string PLAYER_DOWN_ACTION = "PLAYER_DOWN_ACTION";
    public const string WEAPONEQUIPCHANGE = "WEAPONEQUIPCHANGE";
    public const string GOTOEQUIPUIMODEL = "GOTOEQUIPUIMODEL";
    public const string EXITEQUIPMODEL = "EXITEQUIPMODEL";
    public const string WEAPONUIREFRESH = "WEAPONUIREFRESH";
}
