/*
 * Adds score and coins to the game when an enemy is killed by an object carrying PlayerManager,
 * then runs the base death handling whether or not the player was the killer.
 */
using UnityEngine;

public class EnemyDead : FlightOnDead
{
	
	public int ScoreAdd = 250;
	public int coins_earn ;
	public bool is_enemy_jet = false;
	
    // Use this for initialization
    void Start()
	{
		
	}
	
    public override void OnDead(GameObject killer)
    {

        if (killer && killer.gameObject.GetComponent<PlayerManager>())
        {

            GameManager game = (GameManager)FindObjectOfType(typeof(GameManager));
            game.AddScore(ScoreAdd);
			game.AddCoins(coins_earn);
			
			if(is_enemy_jet){
				EnemySpawner enemy_spw = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<EnemySpawner>();
			}
			
        }
		
       base.OnDead(killer);
    }
}
