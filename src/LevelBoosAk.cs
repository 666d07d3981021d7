/*
 * Checks a boss's HP each frame to start a guide step at a percentage set by setBlood. On level 1,
 * for enemy type 13, while a saved guide flag is unset, it also once makes the boss invincible and
 * forces its behavior tree onto skill 1304.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class LevelBoosAk : MonoBehaviour {

    private EnemyModel m_model;
    /// <summary>
    /// blood1 is a percent of max HP. Until setBlood runs it is 0, so the threshold is 0 and the HP
    /// check can't pass.
    /// </summary>
    private int blood1, blood1_guide;
    private bool m_special;
    private bool m_inspecial;

    void Awake()
    {
        m_model = GetComponent<EnemyModel>();
        m_special = SaveManager.Instance.IsGuidSpecial("guid_boss_1_1_1");
    }

    void OnDestroy()
    {

    }

    public void setBlood(int blood1, int blood1_guide)
    {
        this.blood1 = blood1;
        this.blood1_guide = blood1_guide;
    }

    private bool blood_guide_shown = false;

    void LateUpdate()
    {
        if (!blood_guide_shown)
        {
            // Example: blood1 30 and enemy_HP 2000 give 30 × 0.01 × 2000 = 600, so the guide
            // starts once HP is above 0 and below 600.
            if (m_model.Loaded && m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < blood1 * 0.01 * m_model.enemy_HP)
            {
                blood_guide_shown = true;
                GuideManager.Instance().GetCurrentID();
                vp_GlobalEvent<int>.Send("GUIDE_START", blood1_guide);
            }
        }
        if (!m_special)
        {
            if (!m_inspecial)
            {
                if (m_model.Loaded && !GuideManager.Instance().isGuide() && m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < 0.10f * m_model.enemy_HP && GlobalData.levelNum == 1 && m_model.enemy_type == 13)
                {
                    m_inspecial = true;
                    m_model.State = EnemyModel.E_ENEMY_STATE.Invincible;
                    ((SharedFloatDic)m_model.BehaviorTree.GetVariable("m_skillCdTime")).Value["1304"] = Time.time;
                    m_model.BehaviorTree.SetVariableValue("m_curSkillId", "1304");
                    m_model.BehaviorTree.SetVariableValue("m_guidspecial", 1);
                    vp_GlobalEvent.Send(EventName.PLAYER_DOWN_ACTION);
                }
            }
        }
    }
}
