/*
 * A weapon preview that spins on its own until a drag starts. Dragging turns it about its local z
 * axis by the horizontal pointer movement, and spinning resumes when the drag ends. While enabled,
 * it answers the GetUIWeapon query and resizes itself on WEAPONUIREFRESH according to the current
 * weapon index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIWeaponController : MonoBehaviour
{
    private Vector2 m_lastpoint;
    private Vector3 m_rotation;
    private bool m_isAutoRotate = true;

    private GameObject m_gameobject;

    void Awake()
    {
        m_rotation = Vector3.zero;
        m_gameobject = this.gameObject;

        // Pins local x at -12 and keeps the current y and z.
        transform.localPosition = new Vector3(-12, transform.localPosition.y, transform.localPosition.z);
        SetUiWeaponScale();
    }

    void Update()
    {
        if (m_isAutoRotate)
        {
            // RotateAroundLocal takes its angle in radians, so this spins about the local up axis
            // at about 57 degrees per second.
            transform.RotateAroundLocal(Vector3.up * 90, 1.0f * Time.deltaTime);
        }
    }

    void OnEnable()
    {
        vp_GlobalEventReturn<GameObject>.Register("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }

    void OnDisable()
    {
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
        // Stops the spin so that it does not fight the drag.
        m_isAutoRotate = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_isAutoRotate = false;
        // For example, moving the pointer from x 200 to 230 gives -30 degrees about local z.
        m_rotation.z = m_lastpoint.x - eventData.position.x;
        transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The spin resumes from wherever the drag left the model.
        m_isAutoRotate = true;
    }

    GameObject GetUIWeapon()
    {
        return m_gameobject;
    }

    public void SetUiWeaponScale()
    {
        // Scale by weapon index: 0, 3 and 17 give 9; 1, 2 and 4 give 8; 5 gives 6; 6 to 8 give 7.
        // Any other index keeps the current scale.
        switch (WeaponDataManager.instance.m_currentDataIndex)
        {
            case 0:
                transform.localScale = new Vector3(9.0f, 9.0f, 9.0f);
                break;
            case 1:
            case 2:
                transform.localScale = new Vector3(8.0f, 8.0f, 8.0f);
                break;
            case 3:
                transform.localScale = new Vector3(9.0f, 9.0f, 9.0f);
                break;
            case 4:
                transform.localScale = new Vector3(8.0f, 8.0f, 8.0f);
                break;
            case 5:
                transform.localScale = new Vector3(6.0f, 6.0f, 6.0f);
                break;
            case 6:
            case 7:
            case 8:
                transform.localScale = new Vector3(7.0f, 7.0f, 7.0f);
                break;
            case 17:
                transform.localScale = new Vector3(9.0f, 9.0f, 9.0f);
                break;
        }
    }
}
