/// <summary>
/// The player's saved battle totals.
/// </summary>
public class GameData
{
    public int m_KillNum;
    public int m_HeadShootNum;
}
