/*
 * Fills one reward row. UpdateUI needs Awake to have found the icon and numText children, then
 * loads the sprite named by the object id and writes the count, e.g. 10 shows x10.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward: its icon and count.
/// </summary>
public class AwardItem : MonoBehaviour
{
    private Image m_icon;
    private Text m_numText;

    void Awake()
    {
        m_icon = transform.Find("icon").GetComponent<Image>();
        m_numText = transform.Find("numText").GetComponent<Text>();
    }

    public void UpdateUI(GameDefine.ObjectInfo info)
    {
        m_icon.sprite = IconManager.Instance.GetSpriteByImgName(info.objectId.ToString());
        m_numText.text = "x" + info.objectNum;
    }
}
