using UnityEngine;

/// <summary>
/// Top and bottom colours of a UI gradient.
/// </summary>
public class Gradient : MonoBehaviour
{
    public Color32 topColor = new Color32(255, 255, 255, 255);
    public Color32 bottomColor = new Color32(255, 255, 255, 255);
}
