/*
 * weaponDataInitLocal rebuilds the list from every row of the weapon table, and it must run before
 * any lookup or a new player's defaults. Lookups scan the list by id each time.
 */
using System.Collections.Generic;

/// <summary>
/// The weapons of the weapon table and the one selected in the menu.
/// </summary>
public class WeaponDataManager
{
    private static WeaponDataManager m_instance;

    public int m_currentDataIndex;
    public List<WeaponData> m_weaponList = new List<WeaponData>();

    public static WeaponDataManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new WeaponDataManager();
            }
            return m_instance;
        }
    }

    public void weaponDataInitLocal()
    {
        m_weaponList.Clear();
        for (int i = 0; i < weapon.Instance().num(); i++)
        {
            m_weaponList.Add(new WeaponData
            {
                wpn_id = weapon.Instance().getInt(i, "id"),
                wpn_model = weapon.Instance().get(i, "model"),
                wpn_type = (GameDefine.E_WPN_TYPE) weapon.Instance().getInt(i, "type"),
                wpn_star = weapon.Instance().getInt(i, "star")
            });
        }
    }

    public WeaponData GetWeaponData(int weaponId)
    {
        // The first match wins when ids repeat; an id not in the list gives default(WeaponData),
        // which getWeaponStarLevel then reads from.
        return m_weaponList.Find(w => w.wpn_id == weaponId);
    }

    public int getWeaponStarLevel(int objectId)
    {
        return GetWeaponData(objectId).wpn_star;
    }
}
