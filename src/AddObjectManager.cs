/// <summary>
/// Gives the player objects: gold, diamonds or items, and saves.
/// </summary>
public class AddObjectManager
{
    private static AddObjectManager m_instance;

    public static AddObjectManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AddObjectManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Id 1 goes to gold and id 2 to diamonds, per the ObjectInfo constants. Every other id goes to
    /// ItemManager as an item, so a new currency needs its own case here.
    /// </summary>
    public void AddObjectByObjectInfo(GameDefine.ObjectInfo info)
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        switch (info.objectId)
        {
            case GameDefine.ObjectInfo.GOLD:
                player.GoldMoney += info.objectNum;
                break;
            case GameDefine.ObjectInfo.DIAMOND:
                player.Diamonds += info.objectNum;
                break;
            default:
                ItemManager.instance.AddItem(info.objectId, info.objectNum);
                break;
        }
        // Saves after every single object, so granting a list in a loop saves once per entry;
        // AddItem already saved items on its own.
        player.SavePlayerData();
    }
}
