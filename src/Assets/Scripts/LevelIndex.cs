/*
 * Unlocks level buttons up to GameData.GetCurrentLevel() and loads the loading scene, with the
 * chosen level stored in Constants.selectedLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelIndex : MonoBehaviour {
	public GameObject[] levels;

	private int levelsOpen;

	void Start () {
		levelsOpen = GameData.GetCurrentLevel ();
		// Assumes at least one level is open; a value of 0 would index -1.
		levels [levelsOpen - 1].transform.GetChild (0).gameObject.SetActive (true);
	}

	void Update () {
		for(int i =0;i<levelsOpen;i++)
		{
			levels [i].GetComponent<Button> ().interactable = true;
			levels [i].transform.GetChild (1).gameObject.SetActive (false);
		}
	}

	public void LevelSelect(int value)
	{
            Android_Unity_Ads.HengFuClose(1);
        Android_Unity_Ads.onBegin("进入" + value.ToString());
        Constants.selectedLevel = value;
		SceneManager.LoadScene ("LoadingScene");
	}
}
