/*
 * Runs the resurrection popup shown when a battle is lost. Awake caches the UI and listens for
 * BUYSTATE, and OnEnable shows one of two buttons. A first-time flag in PlayerPrefs picks the
 * cheap button or the regular one, and the player's currency sets whether it can be pressed.
 * Update counts down nine real-time seconds and closes the popup at zero, sending the loss on to
 * the fail or endless board. The countdown pauses while a purchase is pending. A reborn flag on
 * PopUiManager closes the popup early and sends RESURGENCE.
 */
using UnityEngine;
using UnityEngine.UI;
using LogSystem;

public class ReBornManager : MonoBehaviour
{
    private   Text        m_rebornTime;
    private   float       m_exeTime;
    /// <summary>
    /// Seconds left on the countdown. It starts at 9 and drops by one each real-time second that
    /// passes while no purchase is pending.
    /// </summary>
    private int m_duringTime = 9;
    private   Button      m_button;
    private Button m_firstButton;
    private   Text        m_desText;

    /// <summary>
    /// While true, the countdown in Update is frozen. SetBuyState clears it when BUYSTATE arrives.
    /// </summary>
    public bool m_isBuyIng;
    private bool m_first;

    void Awake()
    {
        vp_GlobalEvent.Register(EventName.BUYSTATE, new vp_GlobalCallback(SetBuyState));

        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_button     = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_firstButton = transform.Find("PanelBg/ImageBg/ButtonFirstReborn").GetComponent<Button>();

        // True when the key is missing or still 0. It is read only here in Awake, so it sets which
        // button each later OnEnable shows for the life of this component.
        m_first = PlayerPrefs.GetInt("GameFirstReBorn", 0) == 0;

        m_desText = transform.Find("PanelBg/ImageBg/curebag/TextIntro").GetComponent<Text>();

    }

    void OnEnable()
    {
        // Both buttons are hidden first so that only the one chosen below ends up visible.
        m_button.gameObject.SetActive(false);
        m_firstButton.gameObject.SetActive(false);

        if (m_first)
        {
            m_firstButton.gameObject.SetActive(true);
            if (IsCanBuy(BuyManager.EN_KindType.e_CheapReborn))
            {
                m_desText.text       = "5 diamonds for the first resurrection!";
                m_firstButton.interactable = true;
            }
           else
            {
                m_desText.text       = "You don't have enough diamonds for one resurrection.";
                m_firstButton.interactable = false;
            }
        }
        else
        {
            m_button.gameObject.SetActive(true);
            if (IsCanBuy(BuyManager.EN_KindType.e_ReBornPre))
            {
                m_desText.text       = "20 diamonds for resurrection!";
                m_button.interactable = true;
            }
           else
            {
                m_desText.text       = "You don't have enough diamonds for one resurrection.";
                m_button.interactable = false;
            }
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, new vp_GlobalCallback(SetBuyState));
    }

    void Start()
    {
        // Shows the seconds left as one digit, for example "0 0 : 0 9 Auto Off" at the start.
        m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + " Auto Off";
        // The countdown baseline uses realtimeSinceStartup, so it keeps running even when
        // Time.timeScale is 0.
        m_exeTime = Time.realtimeSinceStartup;

        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
    }

    void Update()
    {
        // This is checked before the countdown, so a resurrection finished elsewhere wins over a
        // timeout in the same frame. The flag is reset so that the next popup does not close at
        // once.
        if(PopUiManager.GetInstance().m_isReborn)
        {
            RemoveSelf();
            PopUiManager.GetInstance().m_isReborn = false;
            vp_GlobalEvent.Send(EventName.RESURGENCE);
            return;
        }


        float curTime = Time.realtimeSinceStartup;
        // Ticks once for each elapsed second. For example, with m_exeTime at 10.0, a frame at
        // 11.02 ticks and moves the baseline to 11.02, so the next tick needs 12.02. During a
        // purchase the baseline is not moved, so the first frame after resuming can tick at once.
        if (curTime - 1.0f >= m_exeTime && m_duringTime > 0 && !m_isBuyIng)
        {
            m_exeTime = curTime;
            m_duringTime--;
            m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + " Auto Off";
            if (m_duringTime <= 0)
            {
                RemoveSelf();
                AfterReborn();
            }
        }
    }

    public void AfterReborn()
    {
        // Outside infinite mode, a loss adds to the failure count, pushes a fail point tagged with
        // the level number and opens the fail board. Infinite mode opens the endless board
        // instead.
        if (GlobalData.CurModeType != EN_MODETYPE.E_Infinite)
        {
            GlobalData.m_totalBattleFaile++;
            PushManager.Instance.PushPoint("failPush", GlobalData.levelNum.ToString(), true);
            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
            return;
        }

        vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);
    }

    public void ClickButton(int kindsId)
    {
        switch(kindsId)
        {
        // Id 0 is the decline path. It ends the battle, closes the popup, routes to the matching
        // board and marks the game as over.
        case  0:
        {
            PlayerDataManager.GetInstance().BattleOver();
            RemoveSelf();
            AfterReborn();
            PlayerDataManager.GetInstance().m_IsGameOver = true;
        }
        break;
        case (int)BuyManager.EN_KindType.e_ReBornPre:

            // With the SDK switch on, the countdown pauses until SetBuyState runs on BUYSTATE.
            if (FunctionSwitch.SDK != 0)
            {
                m_isBuyIng = true;
            }

            PlayerDataManager.GetInstance().m_IsGameOver = false;

            // Whether the player can pay is checked again at click time. The steps after this
            // block run whether or not the purchase was made.
            if (IsCanBuy(BuyManager.EN_KindType.e_ReBornPre))
            {
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_ReBornPre, GameDefine.EN_UnitType.UnitDiamond, 20.0f);
            }

            // Turning off the Button component stops it handling clicks until SetBuyState turns it
            // back on. The interactable setting is left as it was.
            m_button.enabled = false;
            BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);

            break;
        case (int)BuyManager.EN_KindType.e_CheapReborn:

            if (FunctionSwitch.SDK != 0)
            {
                m_isBuyIng = true;
            }

            PlayerDataManager.GetInstance().m_IsGameOver = false;

            if (IsCanBuy(BuyManager.EN_KindType.e_CheapReborn))
            {
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_CheapReborn, GameDefine.EN_UnitType.UnitDiamond, 5);
            }

            m_firstButton.enabled = false;
            BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);

            break;
        default:
            break;
        }
        // The click sound plays for every id, including ids that match no case.
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void RemoveSelf()
    {
        // Removes the parent object through PopUiManager, so this component sits one level below
        // the popup root.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    /// <summary>
    /// Called on BUYSTATE. It resumes the countdown and re-enables both buttons.
    /// </summary>
    public void SetBuyState()
    {
        m_isBuyIng = false;
        m_button.enabled = true;
        m_firstButton.enabled = true;
    }


    /// <summary>
    /// Only diamond and gold prices can be affordable. RMB and unknown units return false.
    /// </summary>
    bool IsCanBuy(BuyManager.EN_KindType kindsId)
    {
        bool isCan = false;
        switch (BuyManager.GetInstance().GetKindsById(kindsId).goodUnit)
        {
        case GameDefine.EN_UnitType.UnitRMB:

            break;
        case GameDefine.EN_UnitType.UnitDiamond:

            float diamond = BuyManager.GetInstance().GetKindsById(kindsId).goodPrice;
            if (VipManage.GetInstance().GetIsBuyVip())
            {
                // The VIP discount is cut down to a whole number. For example, 20 × 0.8 gives 16,
                // and 5 × 0.8 gives 4.
                diamond = (int)(diamond * VipManage.GetInstance().GetDiamondDiscount());
            }
            isCan = PlayerDataManager.GetInstance().Diamonds >= diamond;
            break;
        case GameDefine.EN_UnitType.UnitGold:

            // Gold prices are compared without any VIP discount.
            isCan = PlayerDataManager.GetInstance().GoldMoney >= BuyManager.GetInstance().GetKindsById(kindsId).goodPrice;

            break;
        default:

            break;
        }

        return isCan;
    }

}
