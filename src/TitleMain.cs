/*
 * Controls the title scene. Awake records the scene, sets the frame rate and logging, caches UI
 * and creates a persistent audio manager. Start runs InitGameData only on the first title visit in
 * a process. FixedUpdate fades the start prompt in and out. StartGame sends the player through the
 * loading scene to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;
using LogSystem;

public class TitleMain : MonoBehaviour
{
    /// <summary>
    /// This is static, so it keeps its value across scene loads, and going back to the title does
    /// not load game data again.
    /// </summary>
    public static bool m_isInit = true;
    private   Image    m_StartGameImg;
    private   Gradient m_StartGameGradient;
    private   bool     m_isShow;
    private   float    updateTime;
    private   GameObject m_titleEffect;

    private   Text     m_gameVersion;

    [SerializeField]
    private   GameObject m_effect;

    /// <summary>
    /// Does the same as EnterGame's click handler.
    /// </summary>
    public void StartGame()
    {
        GlobalData.m_nextScene = "MenuScene";
        SceneManager.LoadScene("loading");

        SaveManager.Instance.checkTodayDayOfYear();
    }

    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void GoHelp()
    {
        Dorderel.Assert.Fail("Not Implemented");
    }

    void FixedUpdate()
    {
        Color curcol = m_StartGameGradient.topColor;
        // Flips direction at the ends: full alpha starts a fade-out and zero alpha starts a
        // fade-in, both with the timer reset. Lerp clamps its input, so after two seconds alpha
        // stays at the end value and triggers the flip.
        if (Math.Abs(curcol.a - 1.0f) < float.Epsilon)
        {
            m_isShow    = false;
            updateTime = 0;
        }
        else if (Math.Abs(curcol.a) < float.Epsilon)
        {
            m_isShow    = true;
            updateTime = 0;
        }

        // Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so the fade advances one
        // physics step at a time.
        updateTime += Time.deltaTime;
        float alpha = 0;

        if (m_isShow == false)
        {
             // Each fade takes two seconds. For example, one second into a fade-out, alpha is 0.5.
             alpha = Mathf.Lerp(1.0f, 0.0f, updateTime / 2.0f);
        }
        else 
        {
            alpha = Mathf.Lerp(0.0f, 1.0f, updateTime / 2.0f);
        }

        Color32 newtopcol      = m_StartGameGradient.topColor;
        // The cast drops the fraction. For example, an alpha of 0.5 becomes byte 127.
        newtopcol.a            = (byte)(255f * alpha);
        m_StartGameGradient.topColor = newtopcol;

        Color32 newBottomColor = m_StartGameGradient.bottomColor;
        newBottomColor.a       = (byte)(255f * alpha);
        m_StartGameGradient.bottomColor= newBottomColor;


        Color imageColor       = m_StartGameImg.color;
        imageColor.a           = alpha;
        m_StartGameImg.color   = imageColor;

    }

    void GoTitle()
    {

    }

    void Awake()
    {
        GlobalData.m_curScene = "TitleScene";
        Application.targetFrameRate = 60;
        // Logging is on only in development builds.
        LogSystem.Logger.EnableLog = Debug.isDebugBuild;

        Transform startGamePanel = transform.Find("TitleCanvas/MainPanel/startGame");
        m_StartGameGradient      = startGamePanel.GetComponent<Gradient>();
        m_StartGameImg           = startGamePanel.GetComponent<Image>();
        m_titleEffect            = GameObject.Find("uief_zhujiemiantexiao");
        m_gameVersion            = transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>();

        // The title effect is hidden for the e_egame SDK type and shown for every other type.
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_egame)
        {
            m_titleEffect.SetActive(false);
        }
        else 
        {
            m_titleEffect.SetActive(true);
        }

        // The audio manager prefab is given the name in FunctionSwitch.AUDIOMGR and kept across
        // scene loads.
        GameObject audioPrefab = Instantiate(Resources.Load("actor/common/AudioMgr")) as GameObject;
        audioPrefab.name           = FunctionSwitch.AUDIOMGR;
        DontDestroyOnLoad(audioPrefab);
    }

    void Start()
    {

        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_egame)
        {
            TimerUtil.In(2f, GoTitle);
        }

        if (m_isInit)
        {
            InitGameData();
            m_isInit = false;
        }
    }

    /// <summary>
    /// Loads weapon and item data first, then player data. A first run, where LoadFirstGame returns
    /// 0, gets default data and saves the first-game flag as 1. Any other run loads the saved data.
    /// Init and SavePlayerData run in both cases, so new defaults are written straight away. Rank,
    /// guide, online data and energy are set up after the player data.
    /// </summary>
    public void InitGameData()
    {
        WeaponDataManager.instance.weaponDataInitLocal();
        ItemManager.instance.initItems();

        if (SaveManager.Instance.LoadFirstGame() == 0)
        {
            GlobalData.m_isNewPlayer = true;
            PlayerDataManager.GetInstance().initDefaultData();
            SaveManager.Instance.SaveFirstGame(1);
        }
        else
        {
            GlobalData.m_isNewPlayer = false;
            PlayerDataManager.GetInstance().LoadPlayerData();
        }
        PlayerDataManager.GetInstance().Init();
        PlayerDataManager.GetInstance().SavePlayerData();

        RankManager.Instance.Init();
        GuideManager.Instance();

        SaveManager.Instance.LoadOnlineData();
        EnergyMgr.Instance.Init();

        // In the Windows editor only, push settings come from sample text. Doubled quotes are
        // collapsed, all spaces are removed and the outer characters are stripped. For example,
        // "{""a"":1}" becomes {"a":1}. Removing spaces also affects spaces inside string values,
        // and text shorter than two characters makes Substring throw.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            string sampleText = Sample.Instance().get(0, "Sample");
            sampleText = sampleText.Replace("\"\"", "\"");
            sampleText = sampleText.Replace(" ", string.Empty);
            sampleText = sampleText.Substring(1, sampleText.Length-2);
            var pushConfig = SimpleJSON.JSONNode.Parse(sampleText);
            PushManager.Instance.GetConfig(pushConfig);
        }

        m_gameVersion.text = FunctionSwitch.VERSION;
    }
}
