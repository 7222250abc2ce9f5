/*
 * Finishes the level after another script sets IsComplete. Update then adds 50 to the reward,
 * starts Gap with a 3-second wait on levels 4 and 5 and a 1-second wait otherwise, and disables
 * itself. Start stores the first instance in the static Interest field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class CheckpointSystem : MonoBehaviour
{
	public static CheckpointSystem Interest = null;
	public int MissionTarget;
	public bool IsComplete;

	Hudscript hud;

	float TimeLve5;
	bool IsSwitch;

	void Start ()
	{

		if (Interest == null) {
		
			Interest = this;
		}

		hud = FindObjectOfType<Hudscript> ();
	}


	void Update ()
	{
		
		if (IsComplete == true) {
			hud.reward += 50;
			if (Constants.selectedLevel == 4 || Constants.selectedLevel == 5) {
				StartCoroutine (Gap (3f));

			} else {

				StartCoroutine (Gap (1f));
			}
			// Disabling stops the reward being added again while Gap waits.
			enabled = false;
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

	IEnumerator Gap (float delay)
	{
		yield return new WaitForSeconds (delay);


		// On escape levels nothing is reported and the object is only destroyed.
		if (!Constants.isEscapeLevel) {
			Constants.levelComplete = true;
			hud.isLevelEnd = true;
			hud.reward += hud.levelReward;
			hud.LevelComplete ();
		}
		Destroy (this.gameObject);

	}
}
