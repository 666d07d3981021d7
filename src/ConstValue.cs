public class ConstValue
{
    public enum GUIDE_TYPE
    {
        HEAD_SHOOT = 3,
    }

    /// <summary>
    /// The enemy types that headshot missions count.
    /// </summary>
    public enum ENEMY_PROPERTY
    {
        ADD_HP = 1,
        SNIPER = 2,
        GRENADER = 3,
        ROCKET = 4,
        MACHINEGUNNER = 5,
    }
}
