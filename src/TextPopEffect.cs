/*
 * Types a message into a child Text one character at a time, then runs a closing tutorial step.
 * ShowTextContent starts a repeating tick every 0.1 s, and the first click jumps straight to the
 * full text. Either path schedules DestorySelf 1.5 s later. That step may show a shop point for
 * the guide's last item, then after another 1.5 s opens the first two levels of mode 0, gives the
 * first level three stars, saves and calls DirectorReturn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class TextPopEffect : MonoBehaviour,IPointerClickHandler
{
    private Text m_text;
    private string m_showContent;
    private int m_showContentLength;
    bool m_firstClick = true;
    private bool m_enterFirst;
  
    //OnPointerClick 方法是来处理实际点击的时间

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_firstClick )
        {
            m_firstClick = false;

            //在这儿处理业务逻辑
            ShowAllContent();
        }
    }

    void Awake()
    {
        this.m_text = transform.Find("Text").GetComponent<Text>();
    }

    public void ShowTextContent(string showContent)
    {
        this.m_showContent = showContent;
        this.m_showContentLength = 1;
        InvokeRepeating("RefreshTextContent",0.2f,0.1f);

    }

    private void RefreshTextContent()
    {
        // Example: for "Hi", the ticks show "H", then "Hi", and the next tick finds a match, stops
        // repeating and schedules DestorySelf.
        if(m_text.text != m_showContent)
        {
            m_text.text = m_showContent.Substring(0, m_showContentLength);
            m_showContentLength++;
        }
        else
        {
            CancelInvoke("RefreshTextContent");
            Invoke("DestorySelf",1.5f);
        }
    }


    public void ShowAllContent()
    {
        if (m_text.text != m_showContent)
        {

            this.CancelInvoke("RefreshTextContent");

            m_text.text = m_showContent;
            Invoke("DestorySelf",1.5f);
        }

    }

    private void DestorySelf()
    {
        // The flag lets the closing step run only once, even if it gets scheduled more than once.
        if(m_enterFirst)
        {
            return;
        }
        m_enterFirst = true;

        int lastItemID = GuideManager.Instance().getLastItemID();
        if (lastItemID != -1)
        {
            PushManager.Instance.ShowPoint((BuyManager.EN_KindType)lastItemID, true);
        }

        TimerUtil.In(1.5f, SaveTutorialAndReturn);
    }
    private void SaveTutorialAndReturn()
    {
        SaveManager.Instance.ModeGroup[0].LevelStates[0] = (int)SceneStateController.MODESTATE.MS_Open;
        SaveManager.Instance.ModeGroup[0].LevelStars[0] = 3;
        SaveManager.Instance.ModeGroup[0].LevelStates[1] = (int)SceneStateController.MODESTATE.MS_Open;
        SaveManager.Instance.SaveModeData();
        transform.GetComponent<RsetScene>().DirectorReturn();
    }


}
