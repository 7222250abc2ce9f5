/*
 * Controls a passenger who leaves a taxi, chases and attacks the player, then returns to a
 * waypoint and hides. An animation event (TaxiNpcXiaEvent) sets AnimatorXiaEnd, which gates all
 * movement. The fanhui flag switches the passenger from chasing to returning. The TaxiNpcollider
 * trigger marks the waypoint as reached, and the next Update resets all state and deactivates the
 * object. EnemyAiNew.IsVertigo freezes the passenger for 4 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TaxiNpc : MonoBehaviour
{
	private void OnEnable()
	{
		// Re-enabling waits for the exit animation event again before the passenger moves.
		this.AnimatorXiaEnd = false;
		base.gameObject.GetComponent<EnemyAiNew>().IsVertigo = false;
	}

	private void Start()
	{
		this.Player = GameObject.FindGameObjectWithTag("Player");
		this.anim = base.GetComponent<Animator>();
		this.HealthBarObj.SetActive(false);
	}

	private void Update()
	{
		if (!base.gameObject.GetComponent<EnemyAiNew>().IsVertigo)
		{
			if (this.AnimatorXiaEnd)
			{
				// Distance is measured in full 3D, so height differences also count toward the 10
				// and 2 unit thresholds.
				float distance = Vector3.Distance(base.transform.position, this.Player.transform.position);
				if (!this.fanhui)
				{
					if (this.TaxiNpcType == 2 || this.TaxiNpcType == 3)
					{
						this.timexiache += Time.deltaTime;
						if (this.TaxiNpcType == 2)
						{
							// Targets are fixed at y 11, so the passenger turns only horizontally;
							// type 3 aims one unit off in x and z.
							base.transform.LookAt(new Vector3(this.Player.transform.position.x, 11f, this.Player.transform.position.z));
						}
						else if (this.TaxiNpcType == 3)
						{
							base.transform.LookAt(new Vector3(this.Player.transform.position.x + 1f, 11f, this.Player.transform.position.z + 1f));
						}
						if (distance > 10f)
						{
							this.anim.SetBool("xiayou", false);
							this.anim.SetBool("xiazuo", false);
							this.anim.SetBool("Attack", false);
							this.anim.SetBool("run", true);
							this.anim.SetBool("idle", false);
							// Movement pauses while the player's KillEverything.jitui is set, but
							// the run animation keeps playing.
							if (!this.Player.GetComponent<Quantao>().Co.GetComponent<KillEverything>().jitui)
							{
								// The passenger moves 8 units per second; for example, at 60 fps
								// that is about 0.13 units per frame.
								base.transform.position += base.transform.forward * 8f * Time.deltaTime;
							}
						}
						else
						{
							this.anim.SetBool("run", false);
							this.anim.SetBool("Attack", true);
							this.anim.SetBool("xiayou", false);
							this.anim.SetBool("xiazuo", false);
						}
					}
					else
					{
						base.transform.LookAt(new Vector3(this.Player.transform.position.x, 11f, this.Player.transform.position.z + 1f));
						if (distance < 2f)
						{
							this.anim.SetBool("run", false);
							this.anim.SetBool("Attack", true);
						}
						else if (this.Player.transform.position.y < 12f)
						{
							this.anim.SetBool("xia", false);
							this.anim.SetBool("Attack", false);
							this.anim.SetBool("run", true);
							this.anim.SetBool("idle", false);
							if (!this.Player.GetComponent<Quantao>().Co.GetComponent<KillEverything>().jitui)
							{
								base.transform.position += base.transform.forward * 8f * Time.deltaTime;
							}
						}
						else
						{
							this.anim.SetBool("xia", false);
							this.anim.SetBool("Attack", false);
							this.anim.SetBool("run", true);
							this.anim.SetBool("idle", false);
						}
					}
				}
				// Only types 0, 2 and 3 return to the waypoint; any other type keeps chasing.
				if (this.TaxiNpcType == 0 || this.TaxiNpcType == 2 || this.TaxiNpcType == 3)
				{
					// Straying more than 30 units from the waypoint starts the return trip and
					// enables the waypoint object, which holds the trigger collider.
					if (Vector3.Distance(base.transform.position, this.wayPoints.transform.position) > 30f)
					{
						this.fanhui = true;
						this.wayPoints.gameObject.SetActive(true);
					}
					if (this.fanhui)
					{
						if (!this.wayPointsBool)
						{
							this.anim.SetBool("xia", false);
							this.anim.SetBool("Attack", false);
							this.anim.SetBool("run", true);
							base.transform.LookAt(this.wayPoints.transform);
							base.transform.position += base.transform.forward * 8f * Time.deltaTime;
						}
						else
						{
							this.anim.SetBool("idle", true);
							this.Cheanim.SetBool("guan", true);
							this.anim.SetBool("xia", false);
							this.anim.SetBool("Attack", false);
							this.anim.SetBool("run", false);
							this.Cheanim.SetBool("Kai", false);
							// Deactivating happens before the resets, but the rest of this block
							// still runs in the same frame; the local position and rotation are
							// zeroed so the next exit starts from the taxi.
							base.gameObject.SetActive(false);
							this.fanhui = false;
							this.AnimatorXiaEnd = false;
							this.wayPointsBool = false;
							this.HealthBarObj.SetActive(false);
							this.wayPoints.gameObject.SetActive(false);
							base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
							base.transform.localPosition = new Vector3(0f, 0f, 0f);
							// Re-enables the taxi's traffic navigation so the car drives on after
							// the passenger is stored.
							this.Cheanim.gameObject.GetComponent<NavMeshMovementTraffic>().enabled = true;
						}
					}
				}
			}
		}
		else
		{
			// The animator is disabled during the stun; nothing in this method turns it back on.
			this.anim.enabled = false;
			this.IsVertigoTime += Time.deltaTime;
			// The stun lasts just over 4 s of accumulated frame time; then both the stun flag and
			// its effect object are cleared.
			if (this.IsVertigoTime > 4f)
			{
				base.gameObject.GetComponent<EnemyAiNew>().IsVertigoObj.SetActive(false);
				base.gameObject.GetComponent<EnemyAiNew>().IsVertigo = false;
				this.IsVertigoTime = 0f;
			}
		}
	}

	public void TaxiNpcXiaEvent(string end)
	{
		if (end == "TaxiNpcXiaEnd")
		{
			this.AnimatorXiaEnd = true;
			this.fanhui = false;
			this.HealthBarObj.SetActive(true);
		}
	}

	public void TaxiAttackEvent(string end)
	{
		if (end == "TaxiAttackEnd")
		{
			if (this.TaxiNpcType == 2 || this.TaxiNpcType == 3)
			{
				// Types 2 and 3 deal 0.5 damage per attack event; other types deal 2.
				this.Player.GetComponent<HealthController>().HealthDeduct(0.5f, string.Empty);
			}
			else
			{
				this.Player.GetComponent<HealthController>().HealthDeduct(2f, string.Empty);
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "TaxiNpcollider")
		{
			this.wayPointsBool = true;
		}
	}

	private GameObject Player;

	public bool AnimatorXiaEnd;

	public Animator anim;

	public Animator Cheanim;

	public CarTaxi CarObj;

	public GameObject HealthBarObj;

	private bool fanhui;

	public Transform wayPoints;

	private bool wayPointsBool;

	public int TaxiNpcType;

	private float timexiache;

	private float IsVertigoTime;
}
