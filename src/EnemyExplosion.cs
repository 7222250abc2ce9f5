/*
 * Explosion trigger volume. On entry it deals 150 damage to Enemy-tagged objects through
 * HealthController and to layer-16 objects through EnemyAiNew. While the player or
 * TowerDefenseLead stays inside, it raises isTrigger, which the exploding enemies read.
 */
using UnityEngine;

public class EnemyExplosion : MonoBehaviour {

	public bool isTrigger = false;
    public bool isEnemyTrigger;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy"))
        {
			other.GetComponent<HealthController>().HealthDeduct(150f, string.Empty);
        }

        if (other.gameObject.layer == 16)
        {
			other.GetComponent<EnemyAiNew>().HealthDeduct(150f);
        }
	}
	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player"))
        {
            isTrigger = true;
        }
		if(other.name == "TowerDefenseLead")
		{
			isTrigger = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
		}
	}
}
