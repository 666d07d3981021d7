/// <summary>
/// The weapon table (Resources/config/weapon.txt).
/// </summary>
public class weapon : TableConfig<weapon>
{
}
