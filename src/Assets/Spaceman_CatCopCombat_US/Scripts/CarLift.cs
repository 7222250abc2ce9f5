/*
 * Tracks a LiftCar-tagged collider within reach of this trigger. While one stays inside and
 * Hudscript reports no car lifted, it is stored in carToBeLifted and the lift button is shown;
 * when any LiftCar leaves, the reference is cleared and the button hidden.
 */
using UnityEngine;

public class CarLift : MonoBehaviour {

	[HideInInspector]
	public GameObject carToBeLifted;
	public Transform carTransform;
	Hudscript hud;

	public GameObject liftCarParent;

	// Use this for initialization
	void Start () {
		hud=FindObjectOfType(typeof(Hudscript)) as Hudscript;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay (Collider other)
	{
		if (other.CompareTag("LiftCar") && !hud.carIsLifted)
		{
			carToBeLifted=other.gameObject;
			hud.LiftBtn.SetActive(true);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.CompareTag("LiftCar"))
		{
			Debug.LogError ("no car in reach");
			carToBeLifted=null;
			hud.LiftBtn.SetActive(false);

		}
	}

	public void AfterBent ()
	{
	}
}
