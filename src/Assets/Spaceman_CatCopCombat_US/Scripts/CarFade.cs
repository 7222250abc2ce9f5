using UnityEngine;

public class CarFade : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The object is removed 10 seconds after Start runs.
		Destroy (gameObject,10);
	}
}
