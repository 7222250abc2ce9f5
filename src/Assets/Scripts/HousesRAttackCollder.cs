/*
 * Deals 80 damage to the player each time a Player-tagged collider enters this trigger;
 * HealthDeduct's armor branch cuts that to 40.
 */
using UnityEngine;

public class HousesRAttackCollder : MonoBehaviour
{
    private GameObject Player;

    private Hudscript hud1;
	// Use this for initialization
	void Start ()
	{
	    Player = GameObject.FindGameObjectWithTag("Player");
	    hud1 = FindObjectOfType<Hudscript>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        
       
        if (other.gameObject.tag == "Player")
        {
            Player.GetComponent<HealthController>().HealthDeduct(80f, string.Empty);
        }
    }
}
