using UnityEngine;

/// <summary>
/// Holds an environment reference only; it has no behaviour.
/// </summary>
public class EnvLoader : MonoBehaviour {
    public GameObject Environment;
    // Use this for initialization
    void Awake () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
