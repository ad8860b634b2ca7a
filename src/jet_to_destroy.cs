/*
 * Holds a jet count set in the inspector, 2 by default; Start does nothing.
 */
using UnityEngine;

public class jet_to_destroy : MonoBehaviour 
{

    public int total_jet_to_destroy = 2;    
        
		
	void Start () 
        {
     
            } 
    
    }
