using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Skill tutorial: moves the named joystick button into the guide panel while paused, and puts it
/// back when the skill is released.
/// </summary>
public class Level3SkillGuid : MonoBehaviour {

    private GameObject m_guid;
    private Transform m_guidsys;
    private Text m_text;
    private Transform m_oldp;
    private Transform m_b;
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

    void GuidSkill(string s)
    {
        GameObject joyStickControl = GameObject.Find("joyStickControl");
        // The button is enabled and reparented so it stays clickable above the guide overlay.
        Transform mm = joyStickControl.transform.Find(s);
        mm.gameObject.SetActive(true);
        m_b = mm;
        PauseGameManager.Instance().PauseGame();
        m_oldp = mm.parent;
        mm.SetParent(m_guidsys, false);
        m_text.text = "Experience full-screen bombing!";
      
        m_guid.SetActive(true);
       
    }

    void SendSkill()
    {
        // Assumes GuidSkill ran first; m_b and m_oldp are only set there.
        m_b.SetParent(m_oldp, false);
        PauseGameManager.Instance().ResumeGame();
        Destroy(m_guid);
    }
}
