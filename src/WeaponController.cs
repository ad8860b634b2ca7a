using UnityEngine;

/// <summary>
/// Beside the PlayerController: the player's weapons and the one in use.
/// </summary>
public class WeaponController : MonoBehaviour
{
	public Weapon[] WeaponLists;
	public int CurrentWeapon;
}

public class Weapon
{
	public Texture2D Icon;
	public int Ammo;
	// 1 down to 0 while reloading.
	public float ReloadingProcess;
	public bool InfinityAmmo;
}
