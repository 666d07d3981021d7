/*
 * Drives one reward row. Awake caches the child widgets and shows the row as not started.
 * CreateAward fills the grid with one cloned AwardItem per reward, and UpdateUI chooses which of
 * the three buttons is visible for the row's state. UpdateTime rewrites the countdown only while
 * the state is Begin. The button shown in the CanGet state calls GetAward, which grants every
 * reward, stores 3 as the row's saved state and redraws the row from that saved value.
 */
using UnityEngine;
using UnityEngine.UI;




public class ActivityItem : MonoBehaviour {

    private AwardItem m_item;
    private Text m_timeText;
    private Transform m_trans;
    private HorizontalLayoutGroup m_grid;
    private Button m_ungetButton;
    private Button m_waitButton;
    private Button m_getButton;
    /// <summary>
    /// Compared as an int with the state passed to UpdateUI, so only a change of state redraws the
    /// row.
    /// </summary>
    private EN_ACTIVITYSTATE m_state;
    private int m_awardID;
    /// <summary>
    /// Index into SaveManager's online states. UpdateUI sets it, and GetAward uses it to write and
    /// then reread the row's state.
    /// </summary>
    private int m_id;
    private GameDefine.ObjectInfo[] m_awards;
    private GameObject go;

    void Awake()
    {
        m_trans = transform;
        m_item = m_trans.Find("awardItem").GetComponent<AwardItem>();
        m_item.gameObject.SetActive(false);
        m_grid = m_trans.Find("Grid").GetComponent<HorizontalLayoutGroup>();
        m_ungetButton = m_trans.Find("UnGetButton").GetComponent<Button>();
        m_waitButton = m_trans.Find("WaitButton").GetComponent<Button>();
        m_timeText = m_waitButton.transform.Find("TimeText").GetComponent<Text>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();

        m_ungetButton.gameObject.SetActive(false);
        m_getButton.gameObject.SetActive(false);
        // A new row is not started: its text shows under the wait button.
        m_waitButton.gameObject.SetActive(true);
        m_timeText.text = "has not started";
    }

    public void CreateAward(int award_id)
    {
        m_awardID = award_id;
        // The returned array sets how many award icons are cloned here and what GetAward later
        // grants.
        m_awards = RankManager.Instance.GetReward(m_awardID);

        for (int i = 0; i < m_awards.Length; i++)
        {
            m_item.gameObject.SetActive(false);
            go = GameObject.Instantiate(m_item.gameObject) as GameObject;
            go.SetActive(true);
            
            go.transform.SetParent(m_grid.transform);

            // Position, rotation and scale are reset after reparenting, so each clone starts at
            // the layout group's origin at unit scale.
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;

            AwardItem awardItem = go.GetComponent<AwardItem>();
            awardItem.UpdateUI(m_awards[i]);
        }
    }

    public void UpdateUI(int state, int id)
    {
        // A repeated call with the current state does nothing, so m_id is only refreshed when the
        // state changes.
        if ((int)m_state != state)
        {
            // Every button and the time text are hidden first, so after the switch each of the
            // four handled states shows just its own button.
            m_waitButton.gameObject.SetActive(false);
            m_ungetButton.gameObject.SetActive(false);
            m_getButton.gameObject.SetActive(false);
            m_timeText.gameObject.SetActive(false);
            m_state = (EN_ACTIVITYSTATE)state;
            m_id = id;
            switch (m_state)
            {
                case EN_ACTIVITYSTATE.UnBegin:
                    m_waitButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(true);
                    m_timeText.text = "has not started";

                    break;
                case EN_ACTIVITYSTATE.Begin:
                    m_waitButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(true);
                    break;
                case EN_ACTIVITYSTATE.CanGet:
                    m_ungetButton.gameObject.SetActive(true);
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                    m_timeText.gameObject.SetActive(false);
                    break;
                case EN_ACTIVITYSTATE.GetOver:
                    m_getButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(false);
                    break;
            }
        }

    }

    public void UpdateTime(float time)
    {
        if (m_state == EN_ACTIVITYSTATE.Begin)
        {
            // Example: time 125.7 gives 125.7 / 60 = 2.09, shown as "02", and 125.7 % 60 = 5.7,
            // shown as "05", so the text reads 02:05.
            m_timeText.text = string.Format("Remaining Time: <color=#00ff00>{0}:{1}</color>", ((int)(time / 60)).ToString("00"), ((int)(time % 60)).ToString("00"));
        }
    }

    private void GetAward()
    {
        for (int i = 0; i < m_awards.Length; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i]);

        }
        SaveManager.Instance.SetOnlineStates(m_id, 3);

        // Rereading the saved state makes UpdateUI see the 3 just stored and redraw the row for
        // it.
        UpdateUI((int)SaveManager.Instance.OnlineStates[m_id], m_id);

        AudioMusicManager.PlayEffectByID("UI_button");

        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "Successfully Received");

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    void OnEnable()
    {
        // Paired with RemoveAllListeners in OnDisable, so turning the row off and on doesn't stack
        // duplicate GetAward handlers.
        m_ungetButton.onClick.AddListener(GetAward);
    }

    void OnDisable()
    {
        m_ungetButton.onClick.RemoveAllListeners();
    }
}
