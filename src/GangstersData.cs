using UnityEngine;

/// <summary>
/// Plain data holder for a gangster's health.
/// </summary>
public class GangstersData : MonoBehaviour {

	public float health;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
