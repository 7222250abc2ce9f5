/*
 * Runs a boss encounter in three phases, driven by Update and physics callbacks. A timer counts to
 * 5.8 seconds, hands a camera target to the portal and schedules SwitchPlayer four seconds later.
 * Meanwhile the boss is pushed down until OnCollisionEnter sets IsArrive. SwitchPlayer then sets
 * IsSwitch1, after which the boss faces and chases the player and picks random attacks when in
 * range. Animation events deduct health when the stored distance is under 3.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
public class LevelBoss : MonoBehaviour
{
	private Animator anim;
	private GameObject Player;
	public GameObject Portal;
	public GameObject LCollider;
	public GameObject RCollider;
	public GameObject DrupEffect;
	public GameObject FallEffect;
    public GameObject shadow;
	private Hudscript hud;
	private bool IsSwitch=false;
	private bool IsSwitch1=false;
	private bool IsSwitch2=false;
	private float TimeLve5;
	private bool IsArrive=false;
	private float AttackTime=0;
	private float AttackTime1=0;
	private float distance;
	private string animString;
	private AnimatorStateInfo info;
	void Start () {
		anim=GetComponent<Animator>();
		Player=GameObject.FindGameObjectWithTag("Player");
		hud= FindObjectOfType<Hudscript>();

	}
	
	void Update ()
	{	
		if (!IsSwitch) {
			TimeLve5+=Time.deltaTime;
			// IsSwitch is set here, so the timer stops growing; only the landing branch below
			// later resets it to 0.
			if (TimeLve5>5.8f) {
				AbstractTargetFollower.inis.FindAndTargetPlayer(9,Portal);
				IsSwitch=true;
				Invoke("SwitchPlayer",4);
			}
			
		}
		if (TimeLve5 > 5.8f) {
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0,-15,0);
			if (IsArrive) {
				DrupEffect.SetActive (false);
				FallEffect.SetActive (true);
				anim.SetBool ("luodi", true);
				anim.SetBool ("Xia", false);
				// Resetting to 0 ends the falling block on the next frame, so the effect swap and
				// the kinematic switch happen once.
				TimeLve5 = 0;
				transform.GetComponent<Rigidbody> ().isKinematic = true;
			} else {
				anim.SetBool ("Xia", true);
			}

		}
		if (IsSwitch1) {
			distance = Vector3.Distance (transform.position, Player.transform.position);
			transform.LookAt (Player.transform.position);
			if (distance <= 2.5f) {
				anim.SetBool ("Idle", true);
				AttackTime = 0;
				AttackTime1 += Time.deltaTime;
				// Attacks fire every 3 seconds while in range, or at once after a collision has
				// set IsSwitch2.
				if (AttackTime1 >= 3f||IsSwitch2) {
					if (IsSwitch2&&AttackTime1<=3f) {
						 animString= anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
						// The collision-triggered Attack2 is only triggered while none of these
						// clips is playing; otherwise the check repeats on the next frame.
						if (animString!= "Attack_03"&&animString!= "Attack_04"&&animString!= "Attack_09"&&animString!="xiapi"&&animString!="Idle") {
							LCollider.SetActive (false);
							RCollider.SetActive (false);
							anim.SetTrigger ("Attack2");
							IsSwitch2 = false;
						}
					} else {

						// Random.Range with ints excludes 11, giving 0–10: 0 or 7 (2 of 11) plays
						// Attack with both colliders on, 1–3 plays Attack1, 4–6 plays Attack3, and
						// 8–10 plays Attack2.
						int i = Random.Range (0, 11);
			
			
						if (i == 0 || i == 7) {
							LCollider.SetActive (true);
							RCollider.SetActive (true);
							anim.SetTrigger ("Attack");
						} else if (i == 1 || i == 2 || i == 3) {
							LCollider.SetActive (false);
							RCollider.SetActive (false);
							anim.SetTrigger ("Attack1");
						} else if (i == 4 || i == 5 || i == 6) {
							LCollider.SetActive (false);
							RCollider.SetActive (false);
							anim.SetTrigger ("Attack3");
						} else {
							LCollider.SetActive (false);
							RCollider.SetActive (false);
							anim.SetTrigger ("Attack2");
						}
						AttackTime1 = 0;
						IsSwitch2 = false;
					}
				}
				
			
			} else {
			 info = anim.GetCurrentAnimatorStateInfo (0);
			 animString = anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
			if (animString == "Attack_03"||animString== "Attack_04"||animString== "Attack_09"||animString=="xiapi") {

                    // Out of range during an attack clip, the boss stays put until the clip
                    // finishes, then runs. AttackTime1 = 4 is above the 3-second threshold, so the
                    // next in-range frame attacks at once.
                    if (info.normalizedTime >= 1)
                    {
                    anim.SetTrigger ("Run");
                    transform.position += transform.forward * 10f * Time.deltaTime;
                    AttackTime1 = 4;
                }
			} else {
					anim.SetTrigger ("Run");
					transform.position += transform.forward * 10f * Time.deltaTime;
			}
			}


		}

			

	}
	/// <summary>
	/// Called by animation events. distance is the value last computed in Update, and damage
	/// applies only when the event string matches and distance is under 3.
	/// </summary>
	void Attack3Event(string end)
	{
					  if(end=="Attack3End"&&distance<3f)
                  {
                        Player.GetComponent<HealthController>().HealthDeduct(3 , string.Empty  );
                  }

	}
	void Attack4Event(string end)
	{
		
			  if(end=="Attack4End"&&distance<3f)
                  {
                        Player.GetComponent<HealthController>().HealthDeduct(3 , string.Empty);
                  }

	}
	void Attack9Event1(string end)
	{
		
			  if(end=="Attack9End1"&&distance<3f)
                  {
                        Player.GetComponent<HealthController>().HealthDeduct(10 , string.Empty);
                  }
	}
	void Attack9Event2(string end)
	{
		
			  if(end=="Attack9End2"&&distance<3f)
                  {
                        Player.GetComponent<HealthController>().HealthDeduct(4 , string.Empty);
                  }
	}
	void Attack9Event3(string end)
	{
	
			  if(end=="Attack9End3"&&distance<3f)
                  {
                        Player.GetComponent<HealthController>().HealthDeduct(2 , string.Empty);
                  }
	}
	void AttackXiapiEvent(string end)
	{
		
			  if(end=="AttackXiapiEventEnd"&&distance<3f)
                  {
                        Player.GetComponent<HealthController>().HealthDeduct(2 , string.Empty);
                  }
	}
	/// <summary>
	/// Scheduled by Invoke in Update; passes 1 and null to the camera follower, shows the gameplay
	/// UI and enables the chase logic.
	/// </summary>
	void SwitchPlayer()
{AbstractTargetFollower.inis.FindAndTargetPlayer (1,null);
		hud.DisplayGameplayUI (true);
		anim.SetBool ("Idle", true);
		IsSwitch1 = true;
        shadow.SetActive(true);
	}
	/// <summary>
	/// Any collision counts as landing and queues a reactive Attack2.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		IsArrive = true;
		IsSwitch2 = true;
	}

}
