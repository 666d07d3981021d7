/*
 * Loads the named sprite from the icon folder of Resources on every call; Resources.Load returns
 * null when no such sprite exists.
 */
using UnityEngine;

/// <summary>
/// Icon sprites from Resources/icon.
/// </summary>
public class IconManager
{
    private static IconManager m_instance;

    public static IconManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new IconManager();
            }
            return m_instance;
        }
    }

    public Sprite GetSpriteByImgName(string imgName)
    {
        return Resources.Load<Sprite>("icon/" + imgName);
    }
}
