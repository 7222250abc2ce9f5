/*
 * A zone trigger whose GameObject name selects which scene's traffic and NPCs Hudscript.inst turns
 * on. Names scene2, scene3 and scene4 set SceneIndex to 1, 2 and 3 and toggle the matching car,
 * NPC and parkour objects and the IsBuilding flag.
 */
using UnityEngine;

public class CarPerformance : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		// Any collider entering runs this, with no tag check, and other names change nothing.
		// scene3 leaves ParkourObj untouched and scene4 leaves Scene4NPC untouched, so those keep
		// their previous state.
		if(gameObject.name=="scene2"){
			Hudscript.inst.SceneIndex = 1;
			Hudscript.inst.Scene2Car.SetActive(true);
			Hudscript.inst.Scene3Car.SetActive(false);
			Hudscript.inst.Scene2NPC.SetActive(true);
			Hudscript.inst.Scene3NPC.SetActive(false);
			Hudscript.inst.Scene4NPC.SetActive(false);
			Hudscript.inst.ParkourObj.SetActive(false);
			Hudscript.inst.IsBuilding=false;
		}else if(gameObject.name=="scene3"){
			Hudscript.inst.SceneIndex = 2;
			Hudscript.inst.Scene2Car.SetActive(false);
			Hudscript.inst.Scene3Car.SetActive(true);
			Hudscript.inst.Scene2NPC.SetActive(false);
			Hudscript.inst.Scene3NPC.SetActive(true);
			Hudscript.inst.Scene4NPC.SetActive(false);
			Hudscript.inst.IsBuilding=false;
		}else if(gameObject.name=="scene4"){
			Hudscript.inst.SceneIndex = 3;
			Hudscript.inst.ParkourObj.SetActive(true);
			Hudscript.inst.Scene2Car.SetActive(false);
			Hudscript.inst.Scene3Car.SetActive(false);
			Hudscript.inst.Scene2NPC.SetActive(false);
			Hudscript.inst.Scene3NPC.SetActive(false);
			Hudscript.inst.IsBuilding=true;
		}
		
	}
}
