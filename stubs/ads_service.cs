// Stand-in for the ad service, which is not here: prints that an ad would show.
using UnityEngine;

public class ads_service : MonoBehaviour
{
	void distribute_ads()
	{
		System.Console.WriteLine("ad would show");
	}
}
