using UnityEngine;

/// <summary>
/// On the player; Active while the mission is being played.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public bool Active;
}
