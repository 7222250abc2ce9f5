/*
 * Turns the camera toward Player every frame. Each frame also starts a coroutine that, three
 * seconds later, lowers fieldOfView by 1 while it is above 2.
 */
using UnityEngine;
using System.Collections;

public class LookAtCamera : MonoBehaviour {
	public GameObject Player;
	void Start () {

	}
	
	void Update () {
		transform.LookAt(Player.transform.position);
		StartCoroutine (zoom());
	}
	IEnumerator zoom(){
		yield return new WaitForSeconds (3);
		if (GetComponent<Camera>().fieldOfView > 2)
			GetComponent<Camera>().fieldOfView  = GetComponent<Camera>().fieldOfView -1;
	}


}
