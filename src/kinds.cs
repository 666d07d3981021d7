/// <summary>
/// The kinds table (Resources/config/kinds.txt).
/// </summary>
public class kinds : TableConfig<kinds>
{
}
