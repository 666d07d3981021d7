/// <summary>
/// The shop table (Resources/config/shop.txt).
/// </summary>
public class shop : TableConfig<shop>
{
}
