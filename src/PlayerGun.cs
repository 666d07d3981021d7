using UnityEngine;

/// <summary>
/// Marks the template gun of the menu player model.
/// </summary>
public class PlayerGun : MonoBehaviour
{
}
