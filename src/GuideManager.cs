/*
 * Tracks the running guide step through int global events that are registered when the singleton
 * is first created, so Instance() must be called before any guide event is sent. Done flags
 * persist in PlayerPrefs across sessions.
 */
using UnityEngine;

/// <summary>
/// Follows the guide steps: a started guide is current until it finishes, and a finished guide is
/// saved and never starts again.
/// </summary>
public class GuideManager
{
    private static GuideManager m_instance;
    /// <summary>
    /// -1 means no guide is running; isGuide tests exactly this value.
    /// </summary>
    private int m_currentID = -1;
    private int m_lastItemID = -1;

    public static GuideManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GuideManager();
        }
        return m_instance;
    }

    private GuideManager()
    {
        vp_GlobalEvent<int>.Register("GUIDE_START", StartGuide);
        vp_GlobalEvent<int>.Register("GUIDE_FINISH", FinishGuide);
        vp_GlobalEvent<int>.Register(EventName.SENDGUIDEAWARD, GuideAward);
    }

    private void StartGuide(int guideId)
    {
        if (PlayerPrefs.GetInt("Guide_" + guideId, 0) == 0)
        {
            m_currentID = guideId;
        }
    }

    /// <summary>
    /// Finishing a step that is not current still saves its flag, so that step can never start
    /// afterwards.
    /// </summary>
    private void FinishGuide(int guideId)
    {
        PlayerPrefs.SetInt("Guide_" + guideId, 1);
        PlayerPrefs.Save();
        if (m_currentID == guideId)
        {
            m_currentID = -1;
        }
    }

    //引导奖励的物品
    private void GuideAward(int itemId)
    {
        m_lastItemID = itemId;
    }

    public int GetCurrentID()
    {
        return m_currentID;
    }

    public bool isGuide()
    {
        return m_currentID != -1;
    }

    public int getLastItemID()
    {
        return m_lastItemID;
    }
}
