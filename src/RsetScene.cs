using UnityEngine;
using UnityEngine.SceneManagement;

public class RsetScene : MonoBehaviour
{
    /// <summary>
    /// Back to the menu through the loading scene.
    /// </summary>
    public void DirectorReturn()
    {
        GlobalData.m_nextScene = "MenuScene";
        SceneManager.LoadScene("loading");
    }
}
