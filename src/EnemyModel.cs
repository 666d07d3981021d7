using BehaviorDesigner.Runtime;
using UnityEngine;

/// <summary>
/// An enemy's HP, type and state, and its behaviour tree.
/// </summary>
public class EnemyModel : MonoBehaviour
{
    public enum E_ENEMY_STATE
    {
        Normal,
        Invincible,
    }

    public float Enemy_CurrentHp;
    public float enemy_HP;
    public bool Loaded;
    public int enemy_type;
    public E_ENEMY_STATE State;

    public BehaviorTree BehaviorTree
    {
        get { return GetComponent<BehaviorTree>(); }
    }
}
