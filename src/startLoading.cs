/*
 * A splash screen that spins imagebg at 200 degrees per second and loads "MenuScene" after 3 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class startLoading : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine(this.Wait());
	}

	private void Update()
	{
		// The rotation uses deltaTime, so the spin speed does not depend on frame rate.
		this.imagebg.transform.Rotate(0f, 0f, Time.deltaTime * 200f);
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(3f);
		SceneManager.LoadScene("MenuScene");
		yield break;
	}

	public Image loadingBar;

	public Text loadingText;

	public Image imagebg;
}
