/*
 * Drives parkour stage markers and reward chests, telling them apart by the GameObject name. A
 * player collision with a stage marker shows its mask, and for every marker but the last, its
 * stage object. Touching a chest reveals its enemy group, plays the effect and grants one reward
 * through the Hudscript singleton. Each frame, Update hides the mask once the enemy group has no
 * children left, and the third and fifth markers then raise their tip panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ParkourReward : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		// The enemy container's child count is the only completion test, so an EnemyObj that
		// starts with no children hides the mask from the first frame.
		if (this.EnemyObj.transform.childCount == 0)
		{
			this.Maskobj.SetActive(false);
			// IsTips makes the tip panel open only once per marker, even though the child-count
			// condition stays true on every later frame.
			if (base.gameObject.name == "lve3" && !this.IsTips)
			{
				Hudscript.inst.ParkourTipsPanel.SetActive(true);
				Hudscript.inst.ParkourTipsPanel.transform.GetChild(0).gameObject.SetActive(true);
				this.IsTips = true;
			}
			else if (base.gameObject.name == "lve5" && !this.IsTips)
			{
				Hudscript.inst.ParkourTipsPanel.SetActive(true);
				// The fifth marker hides the first tip before showing the second, because both
				// share the same panel.
				Hudscript.inst.ParkourTipsPanel.transform.GetChild(0).gameObject.SetActive(false);
				Hudscript.inst.ParkourTipsPanel.transform.GetChild(1).gameObject.SetActive(true);
				this.IsTips = true;
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			Debug.Log(base.gameObject.name);
			// Stage markers only reveal objects; they are never destroyed or made triggers, so
			// later collisions show the same objects again.
			if (base.gameObject.name == "lve1" || base.gameObject.name == "lve2" || base.gameObject.name == "lve3" || base.gameObject.name == "lve4" || base.gameObject.name == "lve5")
			{
				this.Maskobj.SetActive(true);
				if (base.gameObject.name != "lve5")
				{
					this.StageObj.SetActive(true);
				}
			}
			if (base.gameObject.name == "baoxiang1" || base.gameObject.name == "baoxiang2" || base.gameObject.name == "baoxiang3" || base.gameObject.name == "baoxiang4" || base.gameObject.name == "baoxiang5")
			{
				this.EnemyObj.SetActive(true);
				this.RewardEffect.Play();
				this.anim.enabled = true;
				if (base.gameObject.name == "baoxiang1")
				{
					Hudscript.inst.ThunderQuantao();
				}
				else if (base.gameObject.name == "baoxiang2")
				{
					// Both elf chests set quantaoID to 999 before spawning; the elf appears at the
					// chest position and joins Hudscript's ElvesList.
					Hudscript.quantaoID = 999;
					GameObject elves = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Elves/TreatmentElves"));
					elves.transform.position = base.gameObject.transform.position;
					Hudscript.inst.ElvesList.Add(elves);
					PlayerPrefs.SetInt("TreatmentElves", 1);
				}
				else if (base.gameObject.name == "baoxiang3")
				{
					Hudscript.inst.Load3Ultimate(1);
				}
				else if (base.gameObject.name == "baoxiang4")
				{
					Hudscript.quantaoID = 999;
					GameObject elves = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Elves/AttackElves"));
					elves.transform.position = base.gameObject.transform.position;
					Hudscript.inst.ElvesList.Add(elves);
					PlayerPrefs.SetInt("AttackElves", 1);
				}
				else if (base.gameObject.name == "baoxiang5")
				{
					Hudscript.inst.LoadUltimate(1);
				}
				// Making the box a trigger stops further solid collisions during the one second
				// before the chest is destroyed.
				base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
				UnityEngine.Object.Destroy(base.gameObject, 1f);
			}
		}
	}

	public GameObject Maskobj;

	public GameObject EnemyObj;

	public Animator anim;

	public GameObject StageObj;

	public ParticleSystem RewardEffect;

	private bool IsTips;

	private GameObject AsteroidThunder;
}
