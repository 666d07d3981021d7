/// <summary>
/// Only holds the per-level state enum: locked, open or failed.
/// </summary>
public class SceneStateController
{
    //关卡状态
    public enum MODESTATE
    {
        MS_Lock,
        MS_Open,
        MS_Fail,
    }
}
