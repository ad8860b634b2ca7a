using UnityEngine;

/// <summary>
/// HP, a percentage, on the player and on each enemy. At 0 the object's FlightOnDead runs.
/// </summary>
public class DamageManager : MonoBehaviour
{
	public int HP = 100;

	public void ApplyDamage(int damage, GameObject killer)
	{
		HP -= damage;
		if (HP <= 0)
		{
			HP = 0;
			FlightOnDead dead = GetComponent<FlightOnDead>();
			if (dead)
			{
				dead.OnDead(killer);
			}
		}
	}
}
