/*
 * A street-vendor enemy whose HealthDeduct lowers power, refreshes its health-bar fill and, at
 * zero, plays the death animation and destroys the vendor two seconds later. Start gives vendors
 * named NPC_Selling4, 5 and 6 iron IDs 1, 2 and 3. In each Update, a disturbed, living vendor
 * whose ID matches the shared IsIronID sends that ID to Elves and sets Elves.kaishi. Its death
 * clears kaishi, sends the ID once more and raises IsIronManNpcDeath for Elves to read.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 街边小贩 NPC_Selling1..6（层14），由拳头 KillEverything 打
/// 被打：扣血、打击音效，变成被打扰(IsSelling)；铁人小贩(NPC_Selling4..6)把铁人ID交给铁人精灵(Elves 类型4)，那一对铁人攻击英雄
/// 死亡：铁人小贩死后它的一对铁人加入英雄(Elves 类型4 变 类型3)
/// </summary>
public class NPC : MonoBehaviour
{
	public static bool Issiwang1;//有铁人小贩被打的信号（KillEverything 设置，Elves 读取）
	public static bool IsIronManNpcDeath;//铁人小贩死亡，它的铁人加入英雄（Elves 读取后清除）
	public static int IsIronID;//最近被打的铁人小贩ID 1..3（KillEverything 设置）

	public bool IsSelling;//被打扰
	public float power = 300f;
	public GameObject healthBar;

	private float total_power;
	private int IronID;//本小贩的铁人ID，0 不是铁人小贩
	private Animator anim;

	void Awake()
	{
		total_power = power;
	}

	void Start()
	{
		anim = GetComponent<Animator>();
		total_power = power;
		if (transform.name == "NPC_Selling4")
		{
			IronID = 1;
		}
		else if (transform.name == "NPC_Selling5")
		{
			IronID = 2;
		}
		else if (transform.name == "NPC_Selling6")
		{
			IronID = 3;
		}
	}

	void Update()
	{
		//最近被打的铁人小贩：把ID交给铁人精灵，它那一对铁人每帧攻击英雄
		if (IsSelling && power > 0 && IronID != 0 && IronID == IsIronID)
		{
			SendID();
			Elves.kaishi = true;
		}
	}

	public void HealthDeduct(float damage, string r = "")
	{
		// Hits after death are ignored, so Death runs only once.
		if (power <= 0)
		{
			return;
		}
		power -= damage;
		if (power < 0)
		{
			power = 0;
		}
		Hudscript.inst.FistSound.Play();
		healthBar.GetComponent<Image>().fillAmount = power / total_power;
		if (power == 0)
		{
			Death();
		}
	}

	void Death()
	{
		IsSelling = false;
		healthBar.SetActive(false);
		if (anim != null)
		{
			anim.SetBool("Death", true);
		}
		if (IronID != 0)
		{
			//铁人小贩死亡：停止攻击，它的一对铁人加入英雄
			IsIronID = IronID;
			SendID();
			Elves.kaishi = false;
			IsIronManNpcDeath = true;
		}
		Destroy(gameObject, 2f);
	}

	//把本小贩的铁人ID发给精灵
	void SendID()
	{
		Elves elves = Elves.elvesins;
		if (elves == null)
		{
			elves = FindObjectOfType<Elves>();
		}
		if (elves != null)
		{
			elves.testnpc(IronID);
		}
	}
}
