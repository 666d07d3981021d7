/// <summary>
/// The Sample table (Resources/config/Sample.txt).
/// </summary>
public class Sample : TableConfig<Sample>
{
}
