using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// While the Ambulance is in this trigger, the static flag halts Checkpoint. Destroying this object
/// clears the flag so the ambulance moves on.
/// </summary>
public class CheckpointFemceCollider : MonoBehaviour
{
	

	public float power = 5;
	public GameObject healthBarObj;
	public GameObject healthBar;

	public GameObject bloodSplashEffect;
	float total_power;

	public GameObject mouth;

	/// <summary>
	/// This is shared by every instance, so any one of them being destroyed clears it.
	/// </summary>
	public static bool Femccollision=false;

	// Use this for initialization
	void Start ()
	{
		total_power = power;
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnDestroy(){
		Femccollision=false;

	}


	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Ambulance") {
			Femccollision = true;
		}
	}



	public void HealthDeduct (float damage, string r = "")
	{
		//Don't process damage if the health is zero
		if (power <= 0)
			return;
		//Subtract the damage amount from the toal health
		power -= damage;

		Hudscript.inst.FistSound.Play ();
		bloodsplatter ();

		if (healthBar.GetComponent<UnityEngine.UI.Image> () != null) {
			healthBar.GetComponent<UnityEngine.UI.Image> ().fillAmount = power / total_power;

		} else {
			healthBar.transform.localScale = new Vector3 (power / total_power, 1.0098f, 1.0098f);

		}
		if (power <= 0) {
			// The object is removed at once, and OnDestroy then releases the ambulance.
			Destroy (gameObject);

		}
	}



	/// <summary>
	/// The blood splatters to all object it comes into contact with.
	/// </summary>
	public void bloodsplatter ()
	{
		bloodSplashEffect.transform.localScale = new Vector3 (2, 2, 2);
		Instantiate (bloodSplashEffect, mouth.transform.position, Quaternion.identity);
	}
}
