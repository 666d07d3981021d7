/*
 * Init must run before GetReward: it reads every row of the reward table into arrays by id, and a
 * later repeated id replaces the earlier one. An unknown id in GetReward throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

/// <summary>
/// Rewards of the reward table by id.
/// </summary>
public class RankManager
{
    private static RankManager m_instance;
    private readonly Dictionary<int, GameDefine.ObjectInfo[]> m_rewards = new Dictionary<int, GameDefine.ObjectInfo[]>();

    public static RankManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RankManager();
            }
            return m_instance;
        }
    }

    public void Init()
    {
        m_rewards.Clear();
        for (int i = 0; i < reward.Instance().num(); i++)
        {
            m_rewards[reward.Instance().getInt(i, "id")] = GameDefine.ObjectInfo.ParseList(reward.Instance().get(i, "objects")).ToArray();
        }
    }

    public GameDefine.ObjectInfo[] GetReward(int rewardId)
    {
        return m_rewards[rewardId];
    }
}
