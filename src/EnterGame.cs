/*
 * When clicked, it stores "MenuScene" as the scene to open next, loads the "loading" scene, then
 * runs the save manager's daily check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class EnterGame : MonoBehaviour, IPointerClickHandler
{

    void Start()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GlobalData.m_nextScene = "MenuScene";
        SceneManager.LoadScene("loading");
        SaveManager.Instance.checkTodayDayOfYear();
    }
}
