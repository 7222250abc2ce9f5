/*
 * Applies the effects of objects entering this trigger, using
 * ThirdPersonCharacter.KillEverythingType (1 or 2) and Constants.selectedCharacter to pick the
 * damage. Objects hit with type 1 go into emobjl and set jitui. Update then pushes each listed
 * object in a direction chosen from its yaw, but only within 2 seconds of the first push since the
 * component was last enabled. Each hit on an "Enemy" calls Durable, which advances
 * Hudscript.durableIndex by PlayerPrefs flags. OnDisable empties the list and resets the timer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;

public class KillEverything : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance whose Start runs; later instances leave it unchanged.
	/// </summary>
	public static KillEverything ins = null;  
	public AudioSource CarExplosion;
	/// <summary>
	/// Start resets diduizhi to 0 but not diduizhi_1; each gains 0.5 per car hit while "shijian" is
	/// "1".
	/// </summary>
	public static float diduizhi;
	public static float diduizhi_1;

	ThirdPersonCharacter Thir;
	public bool jitui;
	/// <summary>
	/// Counts from when jitui becomes true and is reset only in OnDisable, so later hits are queued
	/// but no longer pushed once it passes 2.
	/// </summary>
	float jituiTime;
	/// <summary>
	/// Entries destroyed elsewhere compare equal to null and are skipped in Update.
	/// </summary>
	List<GameObject>emobjl=new List<GameObject>();


	void Awake(){

		// Looked up once; every hit reads KillEverythingType from this character.
		Thir= FindObjectOfType<ThirdPersonCharacter>();

		}

	/// <summary>
	/// Reset on disable so the next enable starts with no queued objects and a fresh 2-second
	/// window.
	/// </summary>
	void OnDisable(){
		emobjl.Clear ();
		jitui=false;
		jituiTime=0;


		}

	// Use this for initialization
	void Start ()
	{



		if (ins == null) {

			ins = this;
		} 
		diduizhi = 0;
	}


	// Update is called once per frame
	void Update ()
	{
		if (jitui == true) {
			jituiTime += Time.deltaTime;

			if (jituiTime < 2) {
				
				for (int i = 0; i < emobjl.Count; i++) {
					if (emobjl [i] != null) {

						// Yaw is split into 45-degree sectors with strict bounds, so an object
						// whose yaw is exactly 0, 45, 90 and so on up to 315 matches no branch and
						// stays put.
						if (0 < emobjl [i].transform.localEulerAngles.y && emobjl [i].transform.localEulerAngles.y < 45) {


							// Movement is in world space per second: yaw 30 moves +3 on x and −8
							// on z each second, whatever the frame rate.
							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x + Time.deltaTime * 3, emobjl [i].transform.position.y, emobjl [i].transform.position.z - Time.deltaTime * 8);




						} else if (emobjl [i].transform.localEulerAngles.y > 45 && emobjl [i].transform.localEulerAngles.y < 90) {

							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x - Time.deltaTime * 8, emobjl [i].transform.position.y, emobjl [i].transform.position.z - Time.deltaTime * 3);



						} else if (emobjl [i].transform.localEulerAngles.y > 90 && emobjl [i].transform.localEulerAngles.y < 135) {

							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x - Time.deltaTime * 8, emobjl [i].transform.position.y, emobjl [i].transform.position.z + Time.deltaTime * 3);




						} else if (emobjl [i].transform.localEulerAngles.y > 135 && emobjl [i].transform.localEulerAngles.y < 180) {

							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x + Time.deltaTime * 3, emobjl [i].transform.position.y, emobjl [i].transform.position.z + Time.deltaTime * 8);




						} else if (emobjl [i].transform.localEulerAngles.y > 180 && emobjl [i].transform.localEulerAngles.y < 225) {

							// Sectors 135–180 and 180–225 push the same way, as do 270–315 and
							// 315–360.
							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x + Time.deltaTime * 3, emobjl [i].transform.position.y, emobjl [i].transform.position.z + Time.deltaTime * 8);


						} else if (225 < emobjl [i].transform.localEulerAngles.y && emobjl [i].transform.localEulerAngles.y < 270) {

							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x + Time.deltaTime * 8, emobjl [i].transform.position.y, emobjl [i].transform.position.z + Time.deltaTime * 3);

						

						} else if (emobjl [i].transform.localEulerAngles.y > 270 && emobjl [i].transform.localEulerAngles.y < 315) {

							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x + Time.deltaTime * 3, emobjl [i].transform.position.y, emobjl [i].transform.position.z - Time.deltaTime * 8);



						} else if (emobjl [i].transform.localEulerAngles.y > 315 && emobjl [i].transform.localEulerAngles.y < 360) {
							emobjl [i].transform.position = new Vector3 (emobjl [i].transform.position.x + Time.deltaTime * 3, emobjl [i].transform.position.y, emobjl [i].transform.position.z - Time.deltaTime * 8);
						}

					}
				}
			}
		}
	}

	/// <summary>
	/// For each of four PlayerPrefs flags ("Ordinary", "QuantaoThunder", "QuantaoTreatment",
	/// "QuantaoFire") set to 1, adds 1 to Hudscript.durableIndex, or 0.5 when that flag's paired
	/// "double" key is 1, and shows the count out of 150. Example: "Ordinary" and "QuantaoFire"
	/// set, with only "Huodouble" set, adds 1.5 per hit.
	/// </summary>
	void Durable ()
	{
		if (PlayerPrefs.GetInt ("Ordinary") == 1) {
			if (PlayerPrefs.GetInt ("Putongdouble") == 1) {
				Hudscript.durableIndex += 0.5f;
			} else {
				Hudscript.durableIndex++;
			}

			Hudscript.inst.durableNumberPanelTrue ();
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex + "/150";
		}

		if (PlayerPrefs.GetInt ("QuantaoThunder") == 1) {
			if (PlayerPrefs.GetInt ("Leidouble") == 1) {
				Hudscript.durableIndex += 0.5f;

			} else {
				Hudscript.durableIndex++;

			}
			Hudscript.inst.durableNumberPanelTrue ();
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex + "/150";
		}

		if (PlayerPrefs.GetInt ("QuantaoTreatment") == 1) {
			if (PlayerPrefs.GetInt ("Zhiliaodouble") == 1) {
				Hudscript.durableIndex += 0.5f;

			} else {
				Hudscript.durableIndex++;

			}
			Hudscript.inst.durableNumberPanelTrue ();
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex + "/150";
		}
		if (PlayerPrefs.GetInt ("QuantaoFire") == 1) {
			if (PlayerPrefs.GetInt ("Huodouble") == 1) {
				Hudscript.durableIndex += 0.5f;

			} else {
				Hudscript.durableIndex++;

			}
			Hudscript.inst.durableNumberPanelTrue ();
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex + "/150";
		}
		// Exact float equality works because every step is 0.5 or 1, which float sums hold
		// exactly; reaching 150 calls quantaoDestroy, zeroes the count and hides the panel.
		if (Hudscript.durableIndex == 150) {

			Hudscript.inst.quantaoDestroy ();
			Hudscript.durableIndex = 0;
			Hudscript.inst.durableNumberPanelFalse ();
		}


	}




	/// <summary>
	/// The checks below are separate ifs, so one collider can match several, for example tag
	/// "Enemy" together with a car tag or layer 16.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Enemy")) {
			if (Thir.KillEverythingType == 1) {
				// Type 1 is a 20-point hit that sets "isRunning" and queues the enemy for the push
				// in Update.
				other.GetComponent<HealthController> ().HealthDeduct (20, "Enemy");
				other.GetComponent<Animator> ().SetBool ("isRunning", true);

				emobjl.Add (other.gameObject);
				jitui = true;
			
			
			} else if (Thir.KillEverythingType == 2) {

				other.GetComponent<EnemyAI> ().IsVertigo = true;
				// Type 2 stuns the enemy and deals more when any of the listed flags is 1:
				// character 1 takes 160 or 140, characters 2 and 3 take 300 or 280, and any other
				// value 230 or 210.
				if (PlayerPrefs.GetInt ("Ordinary") == 1 || PlayerPrefs.GetInt ("Ultimate") == 1 || PlayerPrefs.GetInt ("UltimateIndex") == 1 || PlayerPrefs.GetInt ("3Ultimate") == 1 || PlayerPrefs.GetInt ("3UltimateIndex") == 1) {
					if (Constants.selectedCharacter == 1) {
						other.GetComponent<HealthController> ().HealthDeduct (160, "Enemy");
					} else if (Constants.selectedCharacter == 2) {
						other.GetComponent<HealthController> ().HealthDeduct (300, "Enemy");
					} else if (Constants.selectedCharacter == 3) {
						other.GetComponent<HealthController> ().HealthDeduct (300, "Enemy");
					} else {
						other.GetComponent<HealthController> ().HealthDeduct (230, "Enemy");
					}
				} else {
					if (Constants.selectedCharacter == 1) {
						other.GetComponent<HealthController> ().HealthDeduct (140, "Enemy");
					} else if (Constants.selectedCharacter == 2) {
						other.GetComponent<HealthController> ().HealthDeduct (280, "Enemy");
					} else if (Constants.selectedCharacter == 3) {
						other.GetComponent<HealthController> ().HealthDeduct (280, "Enemy");
					} else {
						other.GetComponent<HealthController> ().HealthDeduct (210, "Enemy");
					}
				}

			

			}
		

			// Runs on every "Enemy" hit, whichever type matched or even if neither did.
			Durable ();
		}
				
				
		// Layer 14 objects take 100 damage and are marked IsSelling; three named ones also set
		// NPC.IsIronID to 1, 2 or 3 and set Issiwang1.
		if (other.gameObject.layer == 14) {


			other.GetComponent<NPC> ().HealthDeduct (100, string.Empty);	
			other.GetComponent<NPC> ().IsSelling = true;

			if (other.name == "NPC_Selling4") {
				NPC.IsIronID = 1;
				NPC.Issiwang1 = true;
			} else if (other.name == "NPC_Selling5") {
				NPC.IsIronID = 2;
				NPC.Issiwang1 = true;
			} else if (other.name == "NPC_Selling6") {
				NPC.IsIronID = 3;
				NPC.Issiwang1 = true;
			}
		

		}

		// The hit was NPC Or Enemy
		if (other.gameObject.layer == 16) {

			if (Thir.KillEverythingType == 1) {

				// A "TaxiNpc" is queued for the push only after its AnimatorXiaEnd is true.
				if (other.gameObject.name == "TaxiNpc") {

					if (other.gameObject.GetComponent<TaxiNpc> ().AnimatorXiaEnd == true) {

						emobjl.Add (other.gameObject);
						jitui = true;

					}

				} else {
					emobjl.Add (other.gameObject);
					jitui = true;

				}
			
			
			}




			// On layer 16, "NpcDeformed" uses the NpcDeformed component and any other name uses
			// EnemyAiNew, so such objects need that component.
			if (other.name == "NpcDeformed") {
				if (Thir.KillEverythingType == 1) {
					
					other.GetComponent<NpcDeformed> ().HealthDeduct (20, string.Empty);

		



				} else if (Thir.KillEverythingType == 2) {
					if (Constants.selectedCharacter == 1) {
						// Without the upgrade flags check used for "Enemy", these amounts are
						// always the lower set: 140, 280, 280 or 210.
						other.GetComponent<NpcDeformed> ().HealthDeduct (140, string.Empty);
					} else if (Constants.selectedCharacter == 2) {
						other.GetComponent<NpcDeformed> ().HealthDeduct (280, string.Empty);
					} else if (Constants.selectedCharacter == 3) {
						other.GetComponent<NpcDeformed> ().HealthDeduct (280, string.Empty);
					} else {
						other.GetComponent<NpcDeformed> ().HealthDeduct (210, string.Empty);
					}
					//Dizziness button except for the carrier
					if (other.GetComponent<NpcDeformed> ().TypeNpc != 3) {
						other.GetComponent<NpcDeformed> ().IsVertigo = true;
						}

			


				}
			} else {

				if (Thir.KillEverythingType == 1) {
					other.GetComponent<EnemyAiNew> ().HealthDeduct (20, string.Empty);

		
				} else if (Thir.KillEverythingType == 2) {
					if (Constants.selectedCharacter == 1) {
						other.GetComponent<EnemyAiNew> ().HealthDeduct (140, string.Empty);
					} else if (Constants.selectedCharacter == 2) {
						other.GetComponent<EnemyAiNew> ().HealthDeduct (280, string.Empty);
					} else if (Constants.selectedCharacter == 3) {
						other.GetComponent<EnemyAiNew> ().HealthDeduct (280, string.Empty);
					} else {
						other.GetComponent<EnemyAiNew> ().HealthDeduct (210, string.Empty);
					}

					// EnemyType 10 and 12 take the damage but are not stunned.
					if (other.GetComponent<EnemyAiNew> ().EnemyType != 10 && other.GetComponent<EnemyAiNew> ().EnemyType != 12) {
						other.GetComponent<EnemyAiNew> ().IsVertigo = true;

					}
					

				}
			}
		}
		if (other.CompareTag ("CarTaxi")) {
			// CarType 1 loses one Carhp per hit, stopping at 0.
			if (other.GetComponent<CarTaxi> ().CarType == 1) {
				if(other.GetComponent<CarTaxi> ().Carhp >0){
				other.GetComponent<CarTaxi> ().Carhp--;
				Debug.Log (other.GetComponent<CarTaxi> ().Carhp);
				}


			} else if (other.GetComponent<CarTaxi> ().CarType == 2) {
				// Type 2 opens only when both taxi NPCs are inactive, so later hits do nothing
				// until they are hidden again; switching off both navigation components stops the
				// car.
				if(other.GetComponent<CarTaxi> ().TaxiNpc1.activeSelf == false && other.GetComponent<CarTaxi> ().TaxiNpc.activeSelf == false){
				other.GetComponent<CarTaxi> ().anim.enabled = true;
				other.GetComponent<CarTaxi> ().anim.SetBool ("Kai", true);
				other.GetComponent<CarTaxi> ().anim.SetBool ("guan", false);
				other.GetComponent<CarTaxi> ().TaxiNpc.SetActive (true);
				other.GetComponent<CarTaxi> ().TaxiNpc.GetComponent<Animator> ().SetBool ("xiazuo", true);
				other.GetComponent<CarTaxi> ().TaxiNpc1.SetActive(true);
				other.GetComponent<CarTaxi> ().TaxiNpc1.GetComponent<Animator> ().SetBool ("xiayou", true);

				other.GetComponent<NavMeshMovementTraffic> ().enabled = false;
				other.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;

				}


			} else {
				// Any other type opens and shows one NPC on every hit.
				other.GetComponent<CarTaxi> ().anim.enabled = true;
				other.GetComponent<CarTaxi> ().anim.SetBool ("Kai", true);
				other.GetComponent<CarTaxi> ().anim.SetBool ("guan", false);
				other.GetComponent<CarTaxi> ().TaxiNpc.SetActive (true);
				other.GetComponent<CarTaxi> ().TaxiNpc.GetComponent<Animator> ().SetBool ("xia", true);

				other.GetComponent<NavMeshMovementTraffic> ().enabled = false;
				other.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
			}
		}
				

		if (other.CompareTag ("Car")) {
			// PlayerPrefs.GetString returns an empty string when "shijian" is missing, so the
			// counters grow only when it is stored as "1".
			if (PlayerPrefs.GetString ("shijian") == "1") {
				diduizhi += 0.5f;
				diduizhi_1 += 0.5f;
			
			
			}

			// The wreck copy takes the car's position and rotation before the car is destroyed.
			GameObject destroyObject=Instantiate(other.GetComponent<NavMeshMovementTraffic>().DestructionPrefab,other.transform.position, other.transform.rotation);

				CarExplosion.Play ();
			Destroy (other.gameObject);
		}
		if (other.GetComponent<CheckpointFemceCollider> () != null) {
			// Each hit removes 1 power, so at that component's default power of 5 it takes five
			// hits to destroy.
			other.GetComponent<CheckpointFemceCollider> ().HealthDeduct (1, string.Empty);
		}
				
	}
		
}
