/*
 * Runs a skill tutorial step. On GUIDSKILL it activates the named skill button under
 * joyStickControl, moves it into the guide canvas, pauses the game and shows the prompt. On
 * RELEASSKILL it returns the button to its old parent, resumes play and destroys the canvas.
 */
using UnityEngine;
using UnityEngine.UI;


public class Level3SkillGuid : MonoBehaviour {

    private GameObject m_guid;
    private Transform m_guidsys;
    private Text m_text;
    private Transform m_oldParent;
    private Transform m_skillButton;
    void Awake()
    {
        m_guid = GameObject.Instantiate(Resources.Load("battleui/GuideCanvas")) as GameObject;
        m_guidsys = m_guid.transform.Find("guideSystem");
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("guideSystem/normalSmallBoard_4/boardText").GetComponent<Text>();
        vp_GlobalEvent<string>.Register(EventName.GUIDSKILL, GuidSkill);
        vp_GlobalEvent.Register(EventName.RELEASSKILL, SendSkill);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.RELEASSKILL, SendSkill);
        vp_GlobalEvent<string>.Unregister(EventName.GUIDSKILL, GuidSkill);
    }

    void GuidSkill(string buttonName)
    {
        GameObject joyStickControl = GameObject.Find("joyStickControl");
        Transform skillButton = joyStickControl.transform.Find(buttonName);
        skillButton.gameObject.SetActive(true);
        m_skillButton = skillButton;
        PauseGameManager.Instance().PauseGame();
        m_oldParent = skillButton.parent;
        // Reparenting into guideSystem puts the button inside the guide overlay. Passing false
        // keeps its local position, rotation and scale values unchanged.
        skillButton.SetParent(m_guidsys, false);
        m_text.text = "Experience full-screen bombing!";
      
        m_guid.SetActive(true);
       
    }

    void SendSkill()
    {
        // Assumes GuidSkill ran first; m_skillButton and m_oldParent are only set there.
        m_skillButton.SetParent(m_oldParent, false);
        PauseGameManager.Instance().ResumeGame();
        Destroy(m_guid);
    }
}
