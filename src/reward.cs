/// <summary>
/// The reward table (Resources/config/reward.txt).
/// </summary>
public class reward : TableConfig<reward>
{
}
