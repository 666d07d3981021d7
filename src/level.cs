/// <summary>
/// The level table (Resources/config/level.txt).
/// </summary>
public class level : TableConfig<level>
{
}
