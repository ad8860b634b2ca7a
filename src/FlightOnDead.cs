using UnityEngine;

/// <summary>
/// What a death does; this base destroys the object.
/// </summary>
public class FlightOnDead : MonoBehaviour
{
	public virtual void OnDead(GameObject killer)
	{
		Destroy(gameObject);
	}
}
