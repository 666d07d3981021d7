/*
 * Watches a boss's HP, and the first time it drops under half its maximum, pauses the game and
 * shows a tip canvas loaded from Resources. Pressing the tip's button resumes play, sends a
 * guide-award event with 2 and destroys the canvas. While alive, the component also answers
 * SENDPOP by opening the VIP popup.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.UI;

public class Level15BoosAk : MonoBehaviour
{
    private EnemyModel m_model;
    private bool m_tipShown;
    private GameObject m_guid;
    private Text m_text;
    private Button m_tipButton;
    void Awake()
    {
        m_model = GetComponent<EnemyModel>();
        m_guid = GameObject.Instantiate(Resources.Load("common/TipCanvas")) as GameObject;
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("TipButton/systemBoard/boardText").GetComponent<Text>();
        m_tipButton = m_guid.transform.Find("TipButton").GetComponent<Button>();
        m_tipButton.onClick.AddListener(SendGun);


        vp_GlobalEvent.Register(EventName.SENDPOP, SendPop);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SENDPOP, SendPop);
    }

    void SendPop()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }
    void LateUpdate()
    {
        if (m_tipShown)
        {
            return;
        }

        // Example: with enemy_HP 1000, the tip appears once current HP falls below 500, and
        // m_tipShown stops any repeat.
        if (m_model.Enemy_CurrentHp < 0.5f * m_model.enemy_HP)
        {
            PauseGameManager.Instance().PauseGame();
            m_text.text = "BOSS is too strong, experience M4A1!";
            m_guid.SetActive(true);
            m_tipShown = true;
        }
    }



    void SendGun()
    {
        PauseGameManager.Instance().ResumeGame();
        vp_GlobalEvent<int>.Send(EventName.SENDGUIDEAWARD, 2);
        m_tipButton.onClick.RemoveListener(SendGun);
        Destroy(m_guid);
    }
}
