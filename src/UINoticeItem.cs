/*
 * Drives one entry in an activity list. Awake caches its named child objects. Refresh shows the
 * activity name and then either at most one marker badge, when the activity manager says the
 * activity can open, or the past badge. Select and CancelSelect toggle the highlight. Refresh
 * relies on the references Awake caches, so it must run after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINoticeItem : MonoBehaviour
{
    [SerializeField]
    private Transform m_trans;
    [HideInInspector]
    public UDAct m_data;

    private Text m_nameText;
    private GameObject m_selectGo;

    private GameObject m_newGo;
    private GameObject m_hotGo;
    private GameObject m_limitGo;
    private GameObject m_returnGo;
    private GameObject m_pastGo;

    private void Awake()
    {
        m_trans = transform;
        // Children are looked up by exact name, so a renamed child makes Find return null and this
        // line fail.
        m_nameText = m_trans.Find("NameText").GetComponent<Text>();
        m_selectGo = m_trans.Find("Select").gameObject;
        m_newGo    = m_trans.Find("New").gameObject;
        m_hotGo    = m_trans.Find("Hot").gameObject;
        m_limitGo  = m_trans.Find("Limit").gameObject;
        m_returnGo = m_trans.Find("Return").gameObject;
        m_pastGo   = m_trans.Find("Past").gameObject;
        m_selectGo.SetActive(false);
    }

    public void Refresh(UDAct act)
    {
        // Clearing every badge first keeps a reused item from showing a badge left over from its
        // previous activity.
        m_newGo.SetActive(false);
        m_hotGo.SetActive(false);
        m_limitGo.SetActive(false);
        m_returnGo.SetActive(false);
        m_pastGo.SetActive(false);

        m_data = act;
        m_nameText.text = act.m_name;
        if (UDActMgr.Instance.CanOpenAct(act))
        {
            // Mark values 1 to 4 each pick one badge, and any other value leaves all four hidden.
            m_newGo.SetActive(m_data.m_mark == 1);
            m_hotGo.SetActive(m_data.m_mark == 2);
            m_limitGo.SetActive(m_data.m_mark == 3);
            m_returnGo.SetActive(m_data.m_mark == 4);
        }
        else
        {
            m_pastGo.SetActive(true);
        }
    }

    public void Select()
    {
        m_selectGo.SetActive(true);
    }

    public void CancelSelect()
    {
        m_selectGo.SetActive(false);
    }
}
