/*
 * Keeps item counts in a dictionary by id. initItems must run to load the saved string, and after
 * each change AddItem rewrites the whole string and saves it. An id that is not in the dictionary
 * counts as zero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's item counts, saved as "id:count;id:count".
/// </summary>
public class ItemManager
{
    private static ItemManager m_instance;
    private readonly Dictionary<int, int> m_items = new Dictionary<int, int>();

    public static ItemManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ItemManager();
            }
            return m_instance;
        }
    }

    public void initItems()
    {
        m_items.Clear();
        foreach (GameDefine.ObjectInfo item in GameDefine.ObjectInfo.ParseList(PlayerPrefs.GetString("Items")))
        {
            m_items[item.objectId] = item.objectNum;
        }
    }

    public int GetItemNum(int itemId)
    {
        int num;
        return m_items.TryGetValue(itemId, out num) ? num : 0;
    }

    public void AddItem(int itemId, int num)
    {
        // Holding only item 5 with a count of 2, AddItem(5, 3) stores 5 and saves "5:5".
        m_items[itemId] = GetItemNum(itemId) + num;
        PlayerPrefs.SetString("Items", string.Join(";", m_items.Select(i => i.Key + ":" + i.Value)));
        PlayerPrefs.Save();
    }
}
