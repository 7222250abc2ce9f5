using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases and attacks a target found by tag; EnemyType 1 targets the "CarTaxi" object with fixed
/// ranges and speed, every other type targets the player.
/// </summary>
public class EnemyAI : MonoBehaviour {

	public float followThreshold; // how close should be before we detect movement.
	public float attackThreshold; // how close should be before we atake.
	public bool isAttacking = true;
    public bool isAlert;
	public float fwdSpeed = 5.0f;
    public GameObject bloodSplashEffect;
    public Transform mouth;
    public GameObject L_Arm, R_Arm, Leg;
    private Transform Player; // we need to see the player
    private Transform Ambulance;
    private Animator anim; // for when the AI moves
    private NavMeshAgent navComponent;  // for NavMesh stuff.
    AnimatorStateInfo animatorInfo;
    public bool IsVertigo;//是否眩晕
    public GameObject IsVertigoObj;
    public int EnemyType = 0;//0 玩家类型 1 救护车 2 保险箱
    float distanceE;
    float IsVertigoTime;//眩晕时间
    void Start () {
		anim = GetComponent<Animator>();
		navComponent = GetComponent<NavMeshAgent>();
		if (EnemyType == 1) {
			Player = GameObject.FindGameObjectWithTag ("CarTaxi").transform;
			followThreshold = 500f;
			attackThreshold = 5f;
			navComponent.speed = 5.5f;
		} else {
            Player = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}
	
	void Update () {
		if(!IsVertigo){
			Vector3 relPlayerPos = Player.transform.position - transform.position; // first we get the vector to the playero
			distanceE = Vector3.Distance (Player.transform.position, transform.position);
			// Once the target comes within followThreshold, isAlert stays true and the chase goes
			// on at any distance; nothing in this class clears it.
			if(Vector3.Distance (Player.transform.position, transform.position) < followThreshold || isAlert){
				isAlert = true;
				// Flattened so the turn stays level; the attack check below then uses horizontal
				// distance, while the follow check used full 3D distance.
				relPlayerPos.y = 0f;

				// Get us looking in the Player's direction using a spherical Lerp.
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (relPlayerPos), 0.01f);

				navComponent.SetDestination (Player.transform.position);  //Change the point the AI moves toward
				anim.SetBool("isIdle", false);

				//Check if the distance vector from the player is bigger than the attack threshold
				if(relPlayerPos.magnitude > attackThreshold){
					anim.SetBool("isRunning", true); // S et the animation state to Our Running Animation
					anim.SetBool("isIdle", false);
					anim.SetBool ("isAttacking", false);
				}
				else{
					//Else if the AI is close enough to attack the player...
					if(EnemyType == 1){
						// Type 1 stops attacking once Checkpoint.AmbulanceHP reaches 0; other
						// types stop once the player's power does.
						if (Checkpoint.AmbulanceHP > 0 && isAttacking) {
							isAttacking = false;  // Make it so the AI doesn't attack until the next attack solicitation.
							Invoke ("DisableisAttack", 1.0f); // Enable the AI to attack anain in 'AttackRepeatTime' seconds.
							gameObject.transform.LookAt (Player.transform.position);
							Attack (); // Attack the player.
							anim.SetBool ("isRunning", false); // Set the animation state to Our Attack Animation
						} else {
							anim.SetBool ("isAttacking", false);
							anim.SetBool ("isIdle", true);	
						}
					}else if (Player.GetComponent<HealthController> ().power > 0 && isAttacking) { // if not in low power mode.
						isAttacking = false;  // Make it so the AI doesn't attack until the next attack solicitation.
						Invoke ("DisableisAttack", 1.0f); // Enable the AI to attack anain in 'AttackRepeatTime' seconds.
						gameObject.transform.LookAt (Player.transform.position);
						Attack (); // Attack the player.
						anim.SetBool("isRunning",  false); // Set the animation state to Our Attack Animation
					} else {
						anim.SetBool ("isAttacking", false);
						anim.SetBool ("isIdle", true);
					}
				}
			}
		}
		// While stunned, the chase block is skipped; after more than 4 seconds the marker is
		// hidden and the timer reset.
		if(IsVertigo){
			if (IsVertigoObj != null) {
				IsVertigoObj.SetActive (true);
			}
			IsVertigoTime+=Time.deltaTime;
			if (IsVertigoTime > 4) {
				if (IsVertigoObj != null) {
					IsVertigoObj.SetActive (false);
				}
				IsVertigo = false;
				IsVertigoTime = 0;
			}
		}
	}

    public void bloodsplatter()
    {
        Instantiate(bloodSplashEffect,mouth.transform.position, Quaternion.identity);
    }

	void DisableisAttack(){
		isAttacking = true; // Enable AI to attack.
	}

	void Attack(){
		// The int overload excludes the upper bound, so rand is 0, 1 or 2, one per attack style.
		int rand = Random.Range (0, 3); // Generate a "random" int to choose an attack type.
		if (rand == 0) {
			anim.SetBool ("isAttacking",true);
		} else if (rand == 1) {
			anim.SetTrigger ("leftPunch"); // Play the Left Arm Attack animation
		}else if(rand == 2){
			anim.SetTrigger ("rightPunch"); // Play the Right Arm Attack animation
		}
	}

	/// <summary>
	/// Each limb collider stays on only between its enable and disable calls; All_colliders_disable
	/// switches all three off at once.
	/// </summary>
	public void L_Arm_collider_enable(){
		L_Arm.GetComponent<Collider> ().enabled = true; // enable collider for the Left Arm Attack
	}

	public void L_Arm_collider_disable(){
		L_Arm.GetComponent<Collider> ().enabled = false; // disable collider.
	}

	public void R_Arm_collider_enable(){
		R_Arm.GetComponent<Collider> ().enabled = true; // enable collider for the Right Arm Attack
	}
	public void R_Arm_collider_disable(){
		R_Arm.GetComponent<Collider> ().enabled = false; // disable the collider
	}
	public void Leg_collider_enable(){
		Leg.GetComponent<Collider> ().enabled = true; //enable the collider for the full body attack
	}
	public void Leg_collider_disable(){
		Leg.GetComponent<Collider> ().enabled = false; // disable the collider
	}
	public void All_colliders_disable(){
		L_Arm.GetComponent<Collider> ().enabled = false;
		R_Arm.GetComponent<Collider> ().enabled = false;
		Leg.GetComponent<Collider> ().enabled = false;
	}
}
