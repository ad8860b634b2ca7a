/*
 * Each frame, moves this object to 38 units below the object tagged Player and turns it to match
 * the player's heading around the y axis.
 */
using UnityEngine;

public class Radar2D : MonoBehaviour
{

    Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y - 38, player.position.z);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, player.eulerAngles.y, transform.eulerAngles.z); 
	}
}
