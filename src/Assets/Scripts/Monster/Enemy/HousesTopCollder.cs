/*
 * Drives a stationary enemy that wakes when the player first touches it and then cycles attacks
 * while contact continues. The collision callbacks set the shared flags IsFuhuo, IsGo, IsWake and
 * isAttack. Update reads the Animator's layer-0 state, and Invoke schedules the next move, so
 * timing lives in delayed calls rather than in a state field. Left and right attacks alternate
 * until 50 seconds of contact time have built up. Then a sweep runs, and Idle resets the timer.
 */
using System;
using UnityEngine;


public class HousesTopCollder : MonoBehaviour
{
	public Animator anim;

	public BoxCollider Lbox;

	public BoxCollider Rbox;

	public GameObject obj;

	public GameObject Headobj;

	public bool isAttack;

	public bool IsGo;

	public bool IsFuhuo;

	public bool IsLeftAttack;

	private GameObject Player;

	public bool IsWake;

	public bool IsRightAttack = true;

	private AnimationClip clip;

	private AnimationEvent evt;

	private AnimationClip[] clips;

	public GameObject effect_right;

	public GameObject effect_left;

	/// <summary>
	/// Seconds counted only while IsGo is set and IsWake is clear; Idle sets it back to zero after
	/// each sweep.
	/// </summary>
	private float time;

	private float distance;

	private GameObject zidan;

	private void Start()
	{
		this.Player = GameObject.FindGameObjectWithTag("Player");
	}

	private void Update()
	{
		// OnCollisionExit sets IsWake, which freezes the attack cycle until OnCollisionStay clears
		// it.
		if (this.IsWake)
		{
			return;
		}
		if (this.IsGo)
		{
			AnimatorStateInfo currentAnimatorStateInfo = this.anim.GetCurrentAnimatorStateInfo(0);
			bool inLeftState = currentAnimatorStateInfo.IsName("L");
			bool inRightState = currentAnimatorStateInfo.IsName("R");
			bool inIdleState = currentAnimatorStateInfo.IsName("idle");
			this.time += Time.deltaTime;
			// Example: past 50 s the Idle bool is requested, and once the idle clip runs past one
			// loop (normalizedTime > 1) the sweep starts; Idle() later zeroes time so this branch
			// is left.
			if (this.time > 50f)
			{
				this.anim.SetBool("Idle", true);
				if (inIdleState && currentAnimatorStateInfo.normalizedTime > 1f)
				{
					this.Sweepattack();
				}
			}
			else
			{
				// A finished L clip queues the right attack two seconds later and a finished R
				// clip queues the left one, which gives the alternation.
				if (inLeftState && currentAnimatorStateInfo.normalizedTime > 1f)
				{
					this.effect_right.SetActive(true);
					this.effect_left.SetActive(false);
					base.Invoke("Rightattack", 2f);
				}
				if (inRightState && currentAnimatorStateInfo.normalizedTime > 1f)
				{
					this.effect_right.SetActive(false);
					this.effect_left.SetActive(true);
					base.Invoke("Liftattack", 2f);
				}
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		// IsFuhuo limits the wake-up to the first player contact.
		if (other.gameObject.tag == "Player" && !this.IsFuhuo)
		{
			this.anim.enabled = true;
			// text() activates the two attack colliders one second after waking.
			base.Invoke("text", 1f);
			this.anim.SetBool("Fuhuo", true);
			this.IsFuhuo = true;
			if (PlayerPrefs.GetInt("AttackElves") == 1 || PlayerPrefs.GetInt("IronManElves") == 1)
			{
				Elves.elvesins.HousesObj(this.Headobj);
				Elves.elvesins.HousesObjBool(false);
			}
		}
	}

	private void OnCollisionExit(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			Debug.Log("2");
			this.IsWake = true;
			this.IsGo = false;
			this.isAttack = false;
			this.anim.SetBool("Idle", true);
			if (PlayerPrefs.GetInt("AttackElves") == 1 || PlayerPrefs.GetInt("IronManElves") == 1)
			{
				Elves.elvesins.HousesObjBool(true);
			}
		}
	}

	private void OnCollisionStay(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			this.IsGo = true;
			this.IsWake = false;
			// The isAttack guard stops a new Liftattack from being queued every physics step; exit
			// clears it so the next contact restarts the cycle.
			if (!this.isAttack)
			{
				this.isAttack = true;
				base.Invoke("Liftattack", 3f);
			}
			if (PlayerPrefs.GetInt("AttackElves") == 1 || PlayerPrefs.GetInt("IronManElves") == 1)
			{
				Elves.elvesins.HousesObjBool(false);
			}
		}
	}

	private void Liftattack()
	{
		// A Liftattack queued before the player left does nothing, because OnCollisionExit cleared
		// isAttack.
		if (!this.isAttack)
		{
			return;
		}
		this.IsLeftAttack = true;
		this.IsRightAttack = false;
		this.anim.SetBool("Fuhuo", false);
		this.anim.SetBool("Idle", false);
		this.anim.SetBool("LiftAttack", true);
		this.anim.SetBool("RightAttack", false);
		this.effect_right.SetActive(false);
		this.effect_left.SetActive(true);
	}

	private void Rightattack()
	{
		this.IsRightAttack = true;
		this.IsLeftAttack = false;
		this.anim.SetBool("RightAttack", true);
		this.anim.SetBool("LiftAttack", false);
		this.effect_right.SetActive(true);
		this.effect_left.SetActive(false);
	}

	private void Sweepattack()
	{
		this.anim.SetBool("Sao", true);
		this.anim.SetBool("Idle", false);
		this.anim.SetBool("RightAttack", false);
		this.anim.SetBool("LiftAttack", false);
		Debug.Log("扫射");
		// With triggers off, both boxes act as solid colliders during the sweep; Idle makes them
		// triggers again four seconds later.
		this.Lbox.isTrigger = false;
		this.Rbox.isTrigger = false;
		this.effect_right.SetActive(true);
		this.effect_left.SetActive(true);
		base.Invoke("Idle", 4f);
	}

	private void Idle()
	{
		this.anim.SetBool("Sao", false);
		this.anim.SetBool("Idle", true);
		this.Lbox.isTrigger = true;
		this.Rbox.isTrigger = true;
		this.time = 0f;
		base.Invoke("Liftattack", 2f);
		this.effect_right.SetActive(false);
		this.effect_left.SetActive(false);
	}

	public void text()
	{
		this.Lbox.gameObject.SetActive(true);
		this.Rbox.gameObject.SetActive(true);
	}

	public void HousesEvent()
	{
		this.zidan = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Enemy/TrueBullet"));
		// The bullet spawns 1 unit right of and 5 units above this object, with zero rotation.
		this.zidan.transform.position = new Vector3(base.transform.position.x + 1f, base.transform.position.y + 5f, base.transform.position.z);
		this.zidan.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		this.zidan.name = "Houseszidan";
	}
}
