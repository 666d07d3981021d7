/// <summary>
/// The channel SDK that this build is made for, from FunctionSwitch.SDK.
/// </summary>
public class SdkManager
{
    public enum EN_SdkType
    {
        e_none,
        e_egame,
    }

    private static SdkManager m_instance;
    public EN_SdkType m_type = (EN_SdkType)FunctionSwitch.SDK;

    public static SdkManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SdkManager();
        }
        return m_instance;
    }
}
