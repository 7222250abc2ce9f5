/*
 * Moves the Ambulance object through wayPoints and tracks a separate health value for this
 * component. From 5 seconds after start, Update turns and moves the Ambulance toward
 * wayPoints[index] on each frame in which CheckpointFemceCollider.Femccollision is false. After
 * the last point it adds 50 to the reward, hides the health bar and runs Gap to complete the
 * level. HealthDeduct lowers power and updates the bar; at zero it runs PlayerGap to fail the
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;

public class Checkpoint : MonoBehaviour
{
	public List<Transform>wayPoints;
	int speed=5;
	private int index;

	public GameObject Ambulance;
	bool IsArrive;

	public float power = 300;
	public GameObject healthBarObj;
	public GameObject healthBar;
	/// <summary>
	/// Copied from power in Start so the bar shows the remaining fraction, e.g. 150 of 300 gives
	/// 0.5.
	/// </summary>
	float total_power;
	public GameObject bloodSplashEffect;
	public GameObject ParticleEffect;

	Hudscript hud;

	public GameObject mouth;

	public static int AmbulanceHP = 300;

	// Use this for initialization
	void Start ()
	{
		hud = FindObjectOfType<Hudscript> ();
		total_power = power;
		// Static values outlive a scene, so they are reset here; otherwise a flag left set earlier
		// would keep the Ambulance stopped.
		CheckpointFemceCollider.Femccollision = false;
		AmbulanceHP = 300;
	}

	/// <summary>
	/// Keeps growing past 5 and is never reset, so once the 5-second delay ends the movement check
	/// runs on every frame.
	/// </summary>
	float CheckTime;

	// Update is called once per frame
	void Update ()
	{

		CheckTime += Time.deltaTime;
		if (CheckTime > 5) {
			if (CheckpointFemceCollider.Femccollision == false) {




				if (IsArrive == false) {
			
			
					RotateFollow ();
			

					// Exact equality is reached because Vector3.MoveTowards returns the target
					// itself once the remaining distance is within one step.
					if (Ambulance.transform.localPosition != wayPoints [index].localPosition) {


						MovePoints ();
					} else {
						if (index == wayPoints.Count - 1) {
							// The reward and Gap run on the next Update, through the else branch
							// below.
							IsArrive = true;
					
						} else {

							index = (index + 1) % wayPoints.Count;
						} 
					} 

				} else {
		
					hud.reward += 50;
					healthBar.SetActive (false);
					StartCoroutine (Gap ());
					// Disabling stops Update so the reward is added once; the Gap coroutine keeps
					// running because the GameObject stays active.
					enabled = false;

				}
		
			}
		}
	}

	public void HealthDeduct (float damage, string r = "")
	{
		//Don't process damage if the health is zero
		if (power <= 0)
			return;
		//Subtract the damage amount from the toal health
		power -= damage;
		// From 100 power down, the particle effect is switched on and nothing here turns it off.
		if (power <= 100) {
			ParticleEffect.SetActive (true);

		}
		Hudscript.inst.FistSound.Play ();
		bloodsplatter ();


		if (healthBar.GetComponent<UnityEngine.UI.Image> () != null) {
			healthBar.GetComponent<UnityEngine.UI.Image> ().fillAmount = power / total_power;

		} else {
			healthBar.transform.localScale = new Vector3 (power / total_power, 1.0098f, 1.0098f);

		}




		//Game Over when health reaches zero
		if (power <= 0) {
			// The shared flag lets only the first end-of-level sequence start.
			if (!Constants.levelComplete) {
				Constants.levelComplete = true;


				StartCoroutine (PlayerGap ());

			}
			// The 1-second delay outlasts the 0.1-second wait in PlayerGap, so LevelFailed is
			// reached before the object goes.
			Destroy (gameObject, 1.0f);

		}
	}

	IEnumerator PlayerGap ()
	{
		hud.gameplayUI.SetActive (false);
		hud.controlFreakUI.SetActive (false);
		hud.isLevelEnd = true;
 
		yield return new WaitForSeconds (0.1f);


		hud.LevelFailed ();

	}

	IEnumerator Gap ()
	{
		yield return new WaitForSeconds (1f);


		// On escape levels no completion is reported and the object is only destroyed.
		if (!Constants.isEscapeLevel) {
			Constants.levelComplete = true;
			hud.isLevelEnd = true;
			hud.reward += hud.levelReward;
			hud.LevelComplete ();
		}
				Destroy (this.gameObject);
	}





	/// <summary>
	/// The blood splatters to all object it comes into contact with.
	/// </summary>
	public void bloodsplatter ()
	{
		bloodSplashEffect.transform.localScale = new Vector3 (2, 2, 2);
		Instantiate (bloodSplashEffect, mouth.transform.position, Quaternion.identity);


	}

	void RotateFollow ()
	{
		Vector3 pos = (Ambulance.transform.position - wayPoints [index].transform.position);
		pos.y = 0;
		// Slerp with 0.3 turns 30% of the remaining angle each frame, so turn speed depends on
		// frame rate.
		Ambulance.transform.rotation = Quaternion.Slerp (Ambulance.transform.rotation, Quaternion.LookRotation (-pos), 0.3f);
	}

	void MovePoints ()
	{
		// At speed 5 and a 0.02-second frame, the step is 0.1 units.
		float step = speed * Time.deltaTime;

		Ambulance.transform.localPosition = Vector3.MoveTowards (Ambulance.transform.localPosition, wayPoints [index].localPosition, step); 

	}
}
