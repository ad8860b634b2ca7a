using UnityEngine;

/// <summary>
/// On each level's scenery: the ids of its enemies in prefabs_enemy_objs, and their positions.
/// </summary>
public class array_start_pos : MonoBehaviour
{
	public int[] level_elements;
	public Transform[] array_enemy_pos;
}
