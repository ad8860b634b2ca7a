using UnityEngine;

/// <summary>
/// On the object tagged enemy_spawner.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
	public bool Enabled;
	public int enemyCount;
}
