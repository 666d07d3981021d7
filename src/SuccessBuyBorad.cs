/*
 * A purchase-success popup. On Start it sends guide step 40. On closing it destroys the popup
 * root, finishes guide step 33, starts step 41 and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccessBuyBorad : MonoBehaviour
{
    Animation m_anim;
    void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
        // The panel animation is switched off when it opens while time is stopped.
        if (Time.timeScale == 0)
        {
            m_anim.enabled = false;
        }
    }

    void Start()
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 40);
    }

    void Update()
    {
    }

    public void RemoveSelf()
    {
        DestroyImmediate(transform.parent.gameObject);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 33);
        vp_GlobalEvent<int>.Send("GUIDE_START", 41);

        AudioMusicManager.PlayEffectByID("UI_button");

    }

}
