/*
 * Pages the four shop goods lists sideways, one page width of 1280 units at a time, through the
 * arrow buttons or drag gestures. Awake counts goods per type from the shop table to get page
 * counts. It also finds each list's content transform and subscribes to the CURRENTSHOPCONTENT
 * event, whose handler switches the active list and resets it to page 1. Each move starts a
 * DOTween slide, locks both arrows and changes the page counter at once. The tween's completion
 * then calls updateButtonStatus, which re-enables the arrows from the new page number.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DragEvent : MonoBehaviour
{

    private Image m_leftButtonimage;

    private Image m_rightButtonimage;

    private Button m_leftButton;

    private Button m_rightButton;



    private List<Transform> m_contents = new List<Transform>();

    private float m_moveSpeed = 0.5f;

    private GameDefine.EN_GoodType m_currentContentID = GameDefine.EN_GoodType.GoodWeapen;

    /// <summary>
    /// Current page per goods type, starting at 1; like m_maxPage and m_contents, it is indexed by
    /// the goods type value minus one.
    /// </summary>
    private int[] m_currentPage = {1, 1, 1, 1};

    private int[] m_maxPage = new int[4];
    
    // Use this for initialization
    void Awake()
    {
        //计算shop最大页
        for (int i = 0; i < shop.Instance().num(); i++)
        {
            // Type values 1 to 4 in the table map to indexes 0 to 3, so this first pass counts
            // goods per type.
            m_maxPage[shop.Instance().getInt(i, "type") - 1]++;
        }

        for (int i = 0; i < m_maxPage.Length; i++)
        {
            // Four goods fit on a page, so counts round up: 9 goods give ceil(2.25) = 3 pages, and
            // 8 goods give 2.
            m_maxPage[i] = Mathf.CeilToInt(m_maxPage[i]/4.0f);
        }
            vp_TargetEvent<GameDefine.EN_GoodType>.Register(transform, EventName.CURRENTSHOPCONTENT,
            SetCurrentContentID);
        for (int i = 1; i < 5; i++)
        {
            // scoll1 to scoll4 are added in order, so list index i-1 belongs to type value i.
            Transform content = transform.parent.Find("allScoll/scoll" + i + "/content");
            m_contents.Add(content);
        }

        GameObject leftButton = transform.Find("shopLeftButton").gameObject;
            GameObject rightButton = transform.Find("shopRightButton").gameObject;

        m_leftButtonimage = leftButton.GetComponent<Image>();
        m_leftButton = leftButton.GetComponent<Button>();
        m_rightButtonimage = rightButton.GetComponent<Image>();
        m_rightButton = rightButton.GetComponent<Button>();

        updateButtonStatus();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void leftButtonClick()
    {
        // The arrow's interactable state, kept by updateButtonStatus, serves as the "can move"
        // check, so a click is ignored at the list's end and while it is moving.
        if (m_leftButton.interactable)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            // Sliding right by one page width shows the previous page.
            GetCurrentContent().DOLocalMoveX(GetCurrentContent().localPosition.x + 1280, m_moveSpeed).OnComplete(
                updateButtonStatus);
            setButtonStatusFalse();
            
            m_currentPage[(int) m_currentContentID - 1]--;
        }
    }

    public void rightButtonClick()
    {
        if (m_rightButton.interactable)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            GetCurrentContent().DOLocalMoveX(GetCurrentContent().localPosition.x - 1280, m_moveSpeed).OnComplete(
                updateButtonStatus);
            setButtonStatusFalse();

            m_currentPage[(int) m_currentContentID - 1]++;
        }
    }

    public void resetCurrentContent()
    {
        // Page 1 rests at x = -640, and each page steps 1280 further left, so page 3 sits at
        // -3200.
        GetCurrentContent().localPosition = new Vector3(-640, 20, 0);
        m_currentPage[(int)m_currentContentID - 1] = 1;
    }

    public void rightMove(Vector3 originalPos)
    {
        if (m_rightButton.interactable)
        {
            // The target is measured from the position passed in rather than the current one, so
            // content already displaced by a drag still lands exactly one page from where the drag
            // began; no click sound plays here.
            GetCurrentContent().DOLocalMoveX(originalPos.x - 1280, m_moveSpeed).OnComplete(
                updateButtonStatus);
            setButtonStatusFalse();

            m_currentPage[(int) m_currentContentID - 1]++;
        }
    }
    
    public void leftMove(Vector3 originalPos)
    {
        if (m_leftButton.interactable)
        {
            GetCurrentContent().DOLocalMoveX(originalPos.x + 1280, m_moveSpeed).OnComplete(
                updateButtonStatus);
            setButtonStatusFalse();

            m_currentPage[(int) m_currentContentID - 1]--;
        }
    }

    public void resumeOriginalPos(Vector3 originalPos)
    {
        // Returns the content to where a drag began when the drag does not turn a page; the arrows
        // stay locked for the short tween.
        GetCurrentContent().DOLocalMoveX(originalPos.x, 0.2f).OnComplete(updateButtonStatus);
        setButtonStatusFalse();
    }


    public void setButtonStatusFalse()
    {
        m_leftButton.interactable = false;
        m_rightButton.interactable = false;
    }

    private void updateButtonStatus()
    {
        m_leftButtonimage.gameObject.SetActive(true);
        m_rightButton.gameObject.SetActive(true);
        
        // The checks run in order and later ones override earlier ones: page 1 of 3 leaves left
        // off and right on, page 3 of 3 flips that, page 1 of 1 hides both arrow objects, and page
        // 2 of 3 enables both.
        if (GetCurrentContentPage() == 1)
        {
            m_leftButton.interactable = false;
            m_rightButton.interactable = true;
        }


        if (GetCurrentContentPage() == GetCurrentContentMaxPage())
        {
            m_rightButton.interactable = false;
            m_leftButton.interactable = true;
        }

        if (GetCurrentContentPage() == GetCurrentContentMaxPage() && GetCurrentContentPage() == 1)
        {
            m_leftButtonimage.gameObject.SetActive(false);
            m_rightButton.gameObject.SetActive(false);
            m_leftButton.interactable = false;
        }

        if (GetCurrentContentPage() > 1 && GetCurrentContentPage() < GetCurrentContentMaxPage())
        {
            m_rightButton.interactable = true;
            m_leftButton.interactable = true;
        }
    }

    public Transform GetCurrentContent()

    {
        return m_contents[(int) m_currentContentID - 1];
    }

    public int GetCurrentContentPage()
    {
        return m_currentPage[(int) m_currentContentID - 1];
    }

    public int GetCurrentContentMaxPage()
    {
        return m_maxPage[((int) m_currentContentID - 1)];
    }

    public void SetCurrentContentID(GameDefine.EN_GoodType currentContent)
    {
        // Switching types always returns the newly selected list to page 1 and its start position
        // before the arrows are refreshed.
        m_currentContentID = currentContent;
        resetCurrentContent();
        updateButtonStatus();
    }

    public void SetCurrentContentMaxPage(int maxPage)
    {
        // Overrides the count computed in Awake, only for the currently selected type.
        m_maxPage[((int) m_currentContentID - 1)] = maxPage;
    }

    void OnDestroy()
    {
        vp_TargetEvent<GameDefine.EN_GoodType>.Unregister(transform, EventName.CURRENTSHOPCONTENT,
            SetCurrentContentID);
    }
}
