using SimpleJSON;

/// <summary>
/// Offers a kind at a push point: the config names the kind per point and level.
/// </summary>
public class PushManager
{
    private static PushManager m_instance;
    private JSONNode m_config;

    public static PushManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PushManager();
            }
            return m_instance;
        }
    }

    public void GetConfig(JSONNode config)
    {
        m_config = config;
    }

    public void PushPoint(string point, string levelId, bool show)
    {
        JSONNode kind = m_config?[point]?[levelId];
        if (kind != null)
        {
            ShowPoint((BuyManager.EN_KindType) kind.AsInt, show);
        }
    }

    public void ShowPoint(BuyManager.EN_KindType kindId, bool show)
    {
        if (show)
        {
            BuyManager.GetInstance().ShopBuy(kindId);
        }
    }
}
