/*
 * Instantiates popup prefabs from Resources and keeps each one in m_popUIs until RemovePopUI
 * destroys it. Pausing popups are also kept in a second list, and time resumes only when the last
 * of them is removed, so nested pausing popups keep the game paused. Popups must be closed through
 * RemovePopUI; destroying one elsewhere leaves it in both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows popups from their prefabs (Resources/popui/type); a popup shown with pause holds the game
/// until it is removed.
/// </summary>
public class PopUiManager
{
    public enum EN_PopType
    {
        e_NewBie,
        e_BestGod,
        e_Item,
        e_JJGod,
        e_TJGod,
        e_Rocket,
        e_RocketProfesser,
        e_Antitank,
        e_AntitankProfesser,
        e_Vip,
        e_XunZhang,
        e_ZhiZunXunZhang,
        e_SmallXunZhang,
        e_CheapGift,
        e_CureBag,
        e_EliteGift,
        e_CustomDialog,
        e_SuccessBuy,
        e_DiamondGift,
    }

    private static PopUiManager m_instance;

    //购买复活成功
    public bool m_isReborn;
    public List<GameObject> m_popUIs = new List<GameObject>();
    private readonly List<GameObject> m_pausePopUIs = new List<GameObject>();

    public static PopUiManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PopUiManager();
        }
        return m_instance;
    }

    public GameObject ShowPopUI(EN_PopType type, bool pause)
    {
        if (pause)
        {
            PauseGameManager.Instance().PauseGame();
        }
        // The path uses the enum member's name, e.g. e_SuccessBuy loads popui/e_SuccessBuy, so
        // renaming a member needs the prefab renamed too.
        GameObject go = Object.Instantiate(Resources.Load("popui/" + type)) as GameObject;
        m_popUIs.Add(go);
        if (pause)
        {
            m_pausePopUIs.Add(go);
        }
        return go;
    }

    public void ShowPresentPopUI(EN_PopType type, string text)
    {
        // The prefab needs a child named Text that has a Text component.
        ShowPopUI(type, false).transform.Find("Text").GetComponent<Text>().text = text;
    }

    /// <summary>
    /// Offers the diamond gift when the player lacks the diamonds for a price.
    /// </summary>
    public void ShowDiamondGift(float price)
    {
        ShowPresentPopUI(EN_PopType.e_DiamondGift, price.ToString());
    }

    public void RemovePopUI(GameObject go)
    {
        m_popUIs.Remove(go);
        // Removing a popup that doesn't pause, or one that isn't tracked, never resumes time.
        if (m_pausePopUIs.Remove(go) && m_pausePopUIs.Count == 0)
        {
            PauseGameManager.Instance().ResumeGame();
        }
        Object.Destroy(go);
    }
}
