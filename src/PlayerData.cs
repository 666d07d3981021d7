/// <summary>
/// What GETPLAYERDATA answers: the weapon in the first slot.
/// </summary>
public class PlayerData
{
    public WeaponData WeaponData;
}
