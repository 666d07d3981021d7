/// <summary>
/// Build switches.
/// </summary>
public class FunctionSwitch
{
    public const string AUDIOMGR = "AudioMgr";
    public const string VERSION = "1.0.0";
    //渠道SDK, 0: 无
    public static readonly int SDK = 0;
}
