/*
 * Finds the BattleUI scene object's component once and keeps it, then switches its child masks on
 * or off by name.
 */
using UnityEngine;

/// <summary>
/// The battle UI; its input masks are children named EventMask_type.
/// </summary>
public class BattleUIManager : MonoBehaviour
{
    public enum HideMaskType
    {
        E_commom,
    }

    private static BattleUIManager m_instance;

    public static BattleUIManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = GameObject.Find("BattleUI").GetComponent<BattleUIManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The mask is set active when show is true. E_commom targets the child EventMask_E_commom, and
    /// a missing child makes Find return null, so the call throws.
    /// </summary>
    public void HideEventMask(bool show, HideMaskType type)
    {
        transform.Find("EventMask_" + type).gameObject.SetActive(show);
    }
}
