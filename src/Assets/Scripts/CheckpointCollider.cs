/*
 * When an object named "Ambulance" enters this trigger, activates a slice of the children of Enemy
 * and Enemy1 and enables their EnemyAI and NavMeshAgent. Start chooses the slice from Id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class CheckpointCollider : MonoBehaviour
{
	public Transform Enemy;
	public Transform Enemy1;
	private int index;
	private int index1;

	public int Id;

	int Count;
	int Count1;


	List<Transform>lst=new List<Transform>();
	List<Transform>lst1=new List<Transform>();


	// Use this for initialization
	void Start ()
	{
		if(Id==0){
			index = 0;
			index1 = 0;


			// index and Count bound a half-open range; Id 0 covers Enemy children 0–1 and Enemy1
			// children 0–3, and Id 2 covers 4–5 and 8–11.
			Count = 2;
			Count1 = 4;

		}else if(Id==1){
			index = 2;
			index1 = 4;


			Count = 4;
			Count1 = 8;
			
		}			else if(Id==2){
			index = 4;
			index1 = 8;


			Count = 6;
			Count1 = 12;
			
		}
		

	}

	// Update is called once per frame
	void Update ()
	{
	}



	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Ambulance") {

			// Children are taken in hierarchy order, so the slices depend on how the children are
			// ordered in the scene.
			foreach (Transform child in Enemy) {

				lst.Add (child); 

			}

			foreach(Transform child1 in Enemy1){

				lst1.Add (child1); 
			}



			for (int i =index; i < Count; i++) {
				
				lst [i].gameObject.SetActive (true);
	



				lst [i].GetComponent<EnemyAI> ().enabled=true;
				lst [i].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;

			}
			for (int i =index1; i < Count1; i++) {

				lst1 [i].gameObject.SetActive (true);


				lst1[i].GetComponent<EnemyAI> ().enabled=true;
				lst1[i].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
			}
		}
	}
}
