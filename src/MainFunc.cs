using UnityEngine.SceneManagement;

public class MainFunc
{
    /// <summary>
    /// Back to the menu scene.
    /// </summary>
    public static void back()
    {
        GlobalData.m_curScene = "MenuScene";
        SceneManager.LoadScene("MenuScene");
    }
}
