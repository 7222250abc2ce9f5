/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class loadingAds : MonoBehaviour {
	void Start () {
	
	}

	void Update () {

	}
}
