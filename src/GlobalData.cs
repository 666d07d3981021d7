public enum EN_MODETYPE
{
    E_Normal,
    E_Infinite,
}

/// <summary>
/// Values kept across scenes for the whole run.
/// </summary>
public class GlobalData
{
    public static string m_nextScene = string.Empty;
    public static string m_curScene = string.Empty;
    public static bool m_isNewPlayer;
    public static int levelNum = 1;
    public static int m_totalBattleFaile;
    public static EN_MODETYPE CurModeType = EN_MODETYPE.E_Normal;
}
