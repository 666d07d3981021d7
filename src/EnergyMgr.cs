using UnityEngine;

/// <summary>
/// The player's energy; a new player starts full.
/// </summary>
public class EnergyMgr
{
    public const int MAX_ENERGY = 30;

    private static EnergyMgr m_instance;
    public int m_energy;

    public static EnergyMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EnergyMgr();
            }
            return m_instance;
        }
    }

    public void Init()
    {
        m_energy = PlayerPrefs.GetInt("Energy", MAX_ENERGY);
    }
}
