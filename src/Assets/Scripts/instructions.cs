/*
 * Types each string in mainString into text one letter at a time, starting a new string every 5
 * seconds after a 0.5-second delay. It then hides the text's parent, shows the gameplay UI except
 * on level 5, and enables every EnemyAI and NavMeshAgent found in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class instructions : MonoBehaviour
{
	public string[] mainString;
	public Text text;
	public GameObject gamescreen;
	public GameObject controlFreakUI;
	private EnemyAI[] enemies;

	void Start ()
	{
		StartCoroutine (displayInstructions ());
		// The coroutine stops at its first wait, so this array is filled before the coroutine
		// reads it.
		enemies = FindObjectsOfType<EnemyAI> ();
	}

	void Update ()
	{

	}

	public IEnumerator displayInstructions ()
	{
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < mainString.Length; i++) {
			// traverse is started, not awaited: at 0.05 seconds per letter, a string over 100
			// letters is still typing when the next starts, and both write to text.
			StartCoroutine (traverse (mainString [i]));
			yield return new WaitForSeconds (5f);

		}

		//指示触发文本的文本框
		text.transform.parent.gameObject.SetActive (false);

		if (Constants.selectedLevel != 5) {
			gamescreen.SetActive (true);
			controlFreakUI.SetActive (true);
		}
		foreach (var temp in enemies) {
			temp.GetComponent<EnemyAI> ().enabled = true;
			temp.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
		}

	}

	public IEnumerator traverse (string str)
	{
		string temp = string.Empty;
		float waitTime = 10 / str.Length;
		for (int i = 0; i < str.Length; i++) {
			// Each step sets the whole prefix, so a 40-letter string takes 2 seconds to appear in
			// full.
			temp += str [i];
			text.text = temp;
			yield return new WaitForSeconds (0.05f);
		}
	}
}
