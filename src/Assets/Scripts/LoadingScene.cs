/*
 * Shows a spinning background, then loads GamePlay after three seconds. timeScale is reset to 1
 * because WaitForSeconds uses scaled time and would stall at 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadingScene : MonoBehaviour
{
	public Image loadingBar;
	public Image imagebg;
	public Text percentage;
	void Start ()
        {
		StartCoroutine (wait());
		Time.timeScale = 1;
	}
	void Update ()
        {
		imagebg.transform.Rotate(0,0, Time.deltaTime * 200);
	}
	IEnumerator wait()
	{
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("GamePlay");
    }
}
