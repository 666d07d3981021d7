/*
 * Drives the player model shown in the menu UI. Awake registers global events for weapon changes,
 * state toggles, state by id and a GetUIPlayer query, and finds the PlayerGun child. Start swaps
 * in the equipped weapon model and records the starting pose. Dragging turns the model about its
 * vertical axis by the horizontal pointer movement. The equip-model events are listened to only
 * while enabled. They tween the model to a larger close-up pose and back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIPlayerController : MonoBehaviour
{
    /// <summary>
    /// An Animator integer parameter where 0 means idle and 1 means aim.
    /// </summary>
    private string str_UIPlayerState = "State";
    private int m_state_Idle = 0;
    private int m_state_Aim = 1;

    private GameObject m_UIplayerGun;
    
    private GameObject m_gameobject;  

    private GameObject m_gun;
    private Animator m_animator;

    private Vector2 m_lastpoint;
    private Vector3 m_rotation;

    private Vector3 m_initPos;
    private Vector3 m_initScale;
    private Vector3 m_targetPos;
    private Vector3 m_targetScale;

    void Awake()
    {
        m_rotation = Vector3.zero;
        vp_GlobalEvent.Register(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Register("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Register("ChangeUIPlayerStateByID", ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Register("GetUIPlayer", GetUIPlayer);

        m_gameobject = this.gameObject;
        m_animator = GetComponent<Animator>();
        m_UIplayerGun = m_gameobject.transform.GetComponentInChildren<PlayerGun>().gameObject;
    }

    void Start()
    {
        ChangeUIPlayerWeapon();

        InitPlayerModelInfo();
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Unregister("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Unregister("ChangeUIPlayerStateByID", ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIPlayer", GetUIPlayer);
        vp_GlobalEvent.Unregister(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Unregister(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }

    GameObject GetUIPlayer()
    {
        return m_gameobject;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The turn equals the drop in pointer x. For example, moving from x 300 to 280 gives +20
        // degrees, so dragging left turns the model the positive way. The x and z of m_rotation
        // stay at zero.
        m_rotation.y = m_lastpoint.x - eventData.position.x;
        m_animator.transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Applies the stored m_rotation once more. That is the last drag step, or 180 on y right
        // after a switch to idle.
        m_animator.transform.Rotate(m_rotation);
    }

    void ChangeUIPlayerState()
    {
        // Toggling back to idle faces the model at the idle angle.
        if (m_animator.GetInteger(str_UIPlayerState) == m_state_Aim)
        {
            ChangeUIPlayerState(m_state_Idle);
        }
        else
        {
            ChangeUIPlayerState(m_state_Aim);
        }
    }

    void ChangeUIPlayerState(int _state)
    {
        m_animator.SetInteger(str_UIPlayerState, _state);
        if (_state == m_state_Idle)
        {
            // Idle sets an absolute angle of (0, 180, 0). m_rotation.y stays at 180 until the next
            // drag overwrites it.
            m_rotation.y = 180;
            m_animator.transform.localEulerAngles = m_rotation;
        }
    }

    public void ChangeUIPlayerWeapon()
    {
        System.Text.StringBuilder playerTemp = new System.Text.StringBuilder();
        playerTemp.Append("items/");
        // The resource path is "items/" plus the model name of weapon slot 0.
        playerTemp.Append(PlayerDataManager.GetInstance().m_weaponData[0].wpn_model);
        if (m_gun)
        {
            // The previous clone is destroyed so that only one weapon model is attached at a time.
            Destroy(m_gun);

        }
        m_gun = Instantiate(Resources.Load(playerTemp.ToString())) as GameObject;
        // The clone copies the template gun's parent and local pose. The template is then hidden
        // so that only the clone shows.
        m_gun.transform.SetParent(m_UIplayerGun.transform.parent);
        m_gun.transform.localPosition = m_UIplayerGun.transform.localPosition;
        m_gun.transform.localRotation = m_UIplayerGun.transform.localRotation;
        m_gun.transform.localScale = m_UIplayerGun.transform.localScale;

        m_UIplayerGun.SetActive(false);
    }

    void InitPlayerModelInfo()
    {
        // Records the starting pose that ResetPlayerModel returns to. This must happen before any
        // ChangePlayerModel tween moves the transform.
        m_initPos = transform.localPosition;
        m_initScale = transform.localScale;

        m_targetPos = new Vector3(-230.0f, -380.0f, 691.0f);
        m_targetScale = new Vector3(360.0f, 360.0f, 360.0f);

        // Completes at once any tweens already targeting this transform.
        DOTween.Complete(m_gameobject.transform);
    }

    public void ChangePlayerModel()
    {
        m_gameobject.transform.DOLocalMove(m_targetPos, 0.5f);
        m_gameobject.transform.DOScale(m_targetScale, 0.5f);

        // Position and scale take 0.5 seconds and the turn to 180 degrees takes 1 second.
        // ResetPlayerModel restores only position and scale, not rotation.
        m_gameobject.transform.DORotate(new Vector3(0.0f, 180.0f, 0.0f), 1.0f);
    }

    public void ResetPlayerModel()
    {
        m_gameobject.transform.DOLocalMove(m_initPos, 0.5f);
        m_gameobject.transform.DOScale(m_initScale, 0.5f);
    }

    void OnEnable()
    {
        // Registered here rather than in Awake, so a disabled model ignores the equip-model
        // events.
        vp_GlobalEvent.Register(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Register(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Unregister(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }
}
