/*
 * Moves a house bullet and applies its damage. A bullet named "Houseszidan" re-aims at the player
 * every frame and moves 60 units per second, so it homes instead of flying straight. The player
 * takes 2 damage and the bullet is removed; enemies take 20 or 50 depending on Turebool, and the
 * bullet stays.
 */
using UnityEngine;
/// <summary>
/// 房子子弹组件
/// </summary>
public class HousesBullet : MonoBehaviour
{
    private GameObject Player;

    private bool Turebool;

    private Transform pos;

    private float x;

    private float y;

    private float z;

	// Use this for initialization
	void Start ()
	{
	    Player = GameObject.FindGameObjectWithTag("Player");
	    x = Player.transform.position.x;
	    y = Player.transform.position.y;
	    z = Player.transform.position.z;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (this.gameObject.name == "Houseszidan")
	    {
            this.transform.LookAt(new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z));
            this.transform.position += this.transform.forward * 60 * Time.deltaTime;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        
        if (other.CompareTag("Player"))
        {
            // The empty reason string sends the hit through the player branch of HealthDeduct, so
            // armor halves it to 1.
            Player.GetComponent<HealthController>().HealthDeduct(2, string.Empty);
            Destroy(this.gameObject);
        }
        else if(other.CompareTag("Enemy"))
        {
            if (Turebool == true)
            {
                other.GetComponent<HealthController>().HealthDeduct(20, string.Empty);
            }
            else
            {
                other.GetComponent<HealthController>().HealthDeduct(50, string.Empty);
            }
            
        }
    }
}
