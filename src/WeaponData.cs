/// <summary>
/// One row of the weapon table.
/// </summary>
public class WeaponData
{
    public int wpn_id;
    public string wpn_model;
    public GameDefine.E_WPN_TYPE wpn_type;
    public int wpn_star;
}
