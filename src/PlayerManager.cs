using UnityEngine;

/// <summary>
/// Marks the player.
/// </summary>
public class PlayerManager : MonoBehaviour
{
}
