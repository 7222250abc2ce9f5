/*
 * An enemy that, in each Update, runs at the tower (TypeNpc 2) or at the player, unless it is
 * stunned or dead. Type 2 has its power reset to 100 in Start. It explodes within 8 units of the
 * tower, deals 10 to the TowerDefense, dies a second later and adds to the shared
 * TowerDefense.TowerDefenseIndex. Other types hit the player for 1 each second in range and die
 * with a two-second animation. HealthDeduct lowers power, refreshes the bar and calls Death at
 * zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 变形NPC敌人（层16，名字 "NpcDeformed"，预制体 Enemy/Missile），同 EnemyAiNew
/// TypeNpc 2：塔防导弹，冲向 TowerDefenseLead 在塔上爆炸，死亡时计入 TowerDefense.TowerDefenseIndex
/// 其他类型：追打英雄；3 运输者不会被眩晕
/// </summary>
public class NpcDeformed : MonoBehaviour
{
	public int TypeNpc = 1;
	public float movementSpeed = 4f;//移动速度
	public float power = 800f;
	public GameObject healthBar;
	public GameObject bloodSplashEffect;
	public GameObject mouth;
	public bool IsVertigo = false;//是否眩晕
	public GameObject IsVertigoObj;
	public GameObject ExplosionEffect;

	private float total_power;
	private GameObject Player;
	private GameObject Defense;//塔
	private Animator anim;
	private float IsVertigoTime;//眩晕时间
	private float AttackTime;
	private bool IsExplode;
	private bool IsDeath;

	void Awake()
	{
		// Gives total_power a value even before Start runs, so an early hit does not divide the
		// bar fill by zero.
		total_power = power;
	}

	void Start()
	{
		anim = GetComponent<Animator>();
		Player = GameObject.FindGameObjectWithTag("Player");
		if (TypeNpc == 2)
		{
			Defense = GameObject.FindGameObjectWithTag("TowerDefenseLead");
			// Set after Awake, so total_power is set again below and the bar measures against 100.
			power = 100f;
		}
		total_power = power;
	}

	void Update()
	{
		if (IsDeath || IsExplode)
		{
			return;
		}
		// Type 3 ignores the stun, and the flag is cleared below.
		if (IsVertigo && TypeNpc != 3)
		{
			//眩晕4秒
			IsVertigoObj.SetActive(true);
			if (anim != null)
			{
				anim.enabled = false;
			}
			IsVertigoTime += Time.deltaTime;
			// The stun ends once more than 4 seconds of frame time have built up; the animator is
			// only switched back on in a later frame.
			if (IsVertigoTime > 4)
			{
				IsVertigoObj.SetActive(false);
				IsVertigo = false;
				IsVertigoTime = 0;
			}
			return;
		}
		IsVertigo = false;
		if (anim != null)
		{
			anim.enabled = true;
		}
		if (TypeNpc == 2)
		{
			MissileDefense();
		}
		else
		{
			AttackPlayer();
		}
	}

	//塔防导弹：冲向塔，到了就爆炸
	void MissileDefense()
	{
		if (Defense == null)
		{
			Destroy(gameObject);
			return;
		}
		Vector3 target = new Vector3(Defense.transform.position.x, transform.position.y, Defense.transform.position.z);
		// Distance is measured flat, since the target takes this NPC's own height.
		if (Vector3.Distance(transform.position, target) > 8)
		{
			SetRun(true);
			transform.LookAt(target);
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
		}
		else
		{
			// Explosion sets IsExplode before its first yield, so the next Update returns early
			// and the explosion starts only once.
			StartCoroutine(Explosion());
		}
	}

	IEnumerator Explosion()
	{
		IsExplode = true;
		SetRun(false);
		ExplosionEffect.SetActive(true);
		if (GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().Play();
		}
		Defense.GetComponent<TowerDefense>().HealthDeduct(10, string.Empty);
		yield return new WaitForSeconds(1.0f);
		Death();
	}

	//追打英雄
	void AttackPlayer()
	{
		Vector3 target = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z);
		if (Vector3.Distance(transform.position, target) > 2)
		{
			SetRun(true);
			AttackTime = 0;
			transform.LookAt(target);
			// While the KillEverything on the player's Quantao.Co has jitui set, the NPC turns
			// toward the player but does not advance.
			if (!Player.GetComponent<Quantao>().Co.GetComponent<KillEverything>().jitui)
			{
				transform.position += transform.forward * movementSpeed * Time.deltaTime;
			}
		}
		else
		{
			SetRun(false);
			AttackTime += Time.deltaTime;
			// The first hit lands after one full second in range; stepping out of range resets the
			// timer.
			if (AttackTime >= 1)
			{
				AttackTime = 0;
				Player.GetComponent<HealthController>().HealthDeduct(1, string.Empty);
			}
		}
	}

	void SetRun(bool run)
	{
		if (anim != null)
		{
			anim.SetBool("run", run);
			anim.SetBool("Attack", !run);
		}
	}

	public void HealthDeduct(float damage, string r = "")
	{
		if (IsDeath || power <= 0)
		{
			return;
		}
		power -= damage;
		if (power < 0)
		{
			power = 0;
		}
		Hudscript.inst.FistSound.Play();
		bloodsplatter();
		// The bar is either an Image fill or an x scale. For example, 400 of 800 power gives 0.5.
		if (healthBar.GetComponent<Image>() != null)
		{
			healthBar.GetComponent<Image>().fillAmount = power / total_power;
		}
		else
		{
			healthBar.transform.localScale = new Vector3(power / total_power, 1.1f, 1.1f);
		}
		if (power == 0)
		{
			Death();
		}
	}

	void Death()
	{
		// Both Explosion and HealthDeduct lead here, so the guard keeps the counting and
		// destruction to one run.
		if (IsDeath)
		{
			return;
		}
		IsDeath = true;
		power = 0;
		healthBar.SetActive(false);
		if (TypeNpc == 2)
		{
			//塔防导弹计数，同 EnemyAiNew 9-12
			TowerDefense.TowerDefenseIndex++;
			// Only the count reaching exactly 54 sets IsEnemyDeath.
			if (TowerDefense.TowerDefenseIndex == 54f)
			{
				TowerDefense.insta.IsEnemyDeath = true;
			}
			Destroy(gameObject);
		}
		else
		{
			if (anim != null)
			{
				// Turned back on in case a stun had switched the animator off, so the death
				// animation can play.
				anim.enabled = true;
				anim.SetBool("Death", true);
			}
			Destroy(gameObject, 2f);
		}
	}

	void bloodsplatter()
	{
		// Each splash is destroyed after one second.
		GameObject blood = UnityEngine.Object.Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);
		Destroy(blood, 1f);
	}
}
