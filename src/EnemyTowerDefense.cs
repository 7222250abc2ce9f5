/*
 * Walks an enemy toward the object tagged TowerDefenseLead and blows it up on arrival. Update
 * moves it along forward at movementSpeed until within 2 units, then clears isMobile and starts
 * EnemyEffect every frame. The index counters keep the sound and the 1-point hit to one each, and
 * the hit lands only if the Collider's EnemyExplosion reports the target inside 2 seconds after
 * the start.
 */
using UnityEngine;
using System.Collections;

public class EnemyTowerDefense : MonoBehaviour {

	public int movementSpeed = 10;	
	private bool isMobile = true;

	private GameObject TowerDefenseLead;
	private Animator anim;


	public GameObject Collider;
	public GameObject ExplosionEffect;
	
	private int index = 0;
	private int index1 = 0;
	private int index2 = 0;

	// Use this for initialization
	void Start () 
	{
		TowerDefenseLead = GameObject.FindGameObjectWithTag("TowerDefenseLead");
		anim = GetComponent<Animator>();
	}


	void Update () 
	{
		if(!isMobile)
		{  
			anim.SetBool("Attack",false);
		
			StartCoroutine(EnemyEffect());
		}
		else
		{
			// Aims at height 11, one unit past the target on z.
			transform.LookAt(new Vector3(TowerDefenseLead.transform.position.x, 11f, TowerDefenseLead.transform.position.z + 1));
			transform.position += transform.forward * movementSpeed * Time.deltaTime;

			float distance = Vector3.Distance (transform.position, TowerDefenseLead.transform.position);

			if(distance <= 2)
			{
				isMobile = false;
				anim.SetBool("xiao", true);
			}	
		}
	}

	IEnumerator EnemyEffect()
	{
		index2++;
		if(index2 == 1)
		{
			GetComponent<AudioSource>().Play ();
		}
		StartCoroutine("EnemyDestroy");
		yield return new WaitForSeconds(2.0F);
		anim.SetBool("da", true);
		Collider.SetActive(true);
		ExplosionEffect.SetActive(true);
        index1++;
		if(Collider.GetComponent<EnemyExplosion>().isTrigger)
		{
            index++;
            if (index == 1)
            {
                TowerDefenseLead.GetComponent<HealthController>().HealthDeduct(1, string.Empty);
            }
		}
	}

	
}
