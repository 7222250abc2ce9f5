/*
 * Drives many enemy and NPC behaviours from one component, chosen by the integer EnemyType. Each
 * frame Update picks a branch that turns toward the player, a tagged enemy or the tower-defense
 * target, sets Animator bools and moves along transform.forward. While IsVertigo is set, movement
 * stops and a stun marker shows. Damage enters through HealthDeduct, which updates the health bar
 * from power/total_power and runs a type-specific death at zero. Animation events call NewEvent to
 * spawn bullets, or the other event handlers to take player health. Exploding types run
 * EnemyEffect, which arms the Collider object and reads its EnemyExplosion.isTrigger to deal
 * damage once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine.UI;
using CnControls;
public class EnemyAiNew : MonoBehaviour {
	/// <summary>
	/// Every move multiplies it by Time.deltaTime, so it is distance per second. TreeDefense and
	/// BlewDefense use a fixed 3 instead, and the type-7 charge uses a fixed 10.
	/// </summary>
	public int movementSpeed = 10;//移动速度
	/// <summary>
	/// Selects the branch in Start, Update and HealthDeduct. HealthDeduct rewrites 5 and 8 to 1, so
	/// those enemies switch to the exploding behaviour when their health runs out.
	/// </summary>
	public int EnemyType = 0;
	/// <summary>
	/// Exploding types set it to false once they reach their target, and from then on Update starts
	/// EnemyEffect every frame. For type 3, false means a nearby enemy was reached and CircleRange
	/// runs instead.
	/// </summary>
	private bool isMobile = true;
	private GameObject Player;
	private GameObject Defense;
	private NavMeshAgent _mNavMeshAgent;
	private GameObject zidan;
	private bool IsAttack = false;

	public GameObject healthBar;
	public GameObject healthBarObj;
	public GameObject bloodSplashEffect;
	public GameObject mouth;

	/// <summary>
	/// Current health. Start overrides it for the tower-defense types before total_power is taken.
	/// </summary>
	public float power = 800f;
	/// <summary>
	/// Maximum health used for the bar ratio. For example, power 400 of 800 gives a bar of 0.5.
	/// </summary>
	private float total_power;

	private GameObject TrueEnemy;//忠诚体大树boss
	public GameObject TrueEnemyAttackSystem;
	public GameObject TreeEnemyObjMesh;
	
	private GameObject EnemyObj;//检测敌人
	private GameObject TreeEnemyObj;
	public GameObject AttackSystem;
	
	public bool IsVertigo = false;
	public GameObject IsVertigoObj;

	private Animator anim;
	
	public GameObject Collider;
	public GameObject ExplosionEffect;
	/// <summary>
	/// Player position truncated to whole units, used only once at spawn to aim type 7.
	/// </summary>
	private int Cx;
	private int Cy;
	private int Cz;
	private float AttackTime;
	private float distance;
	private float ctime;
	private float Ctime;
	private float Ctime1;
	/// <summary>
	/// True only during the type-7 charge phase. OnCollisionStay checks it before knocking the
	/// player back.
	/// </summary>
	private bool daoda;
	private float IsVertigoTime;
	private float BlewBossTime;

	private float height;
	private AnimatorStateInfo animatorInfo;
	/// <summary>
	/// index, index1 and index2 count entries into one-shot sections of EnemyEffect. That coroutine
	/// is started many times, so the == 1 checks keep the sound, the saved counter and the damage
	/// to a single occurrence.
	/// </summary>
	private int index = 0;
	private int index1 = 0;
	private int index2 = 0;
	private int BlewBossIndex;
	/// <summary>
	/// Set when a type-8 enemy is killed, so its explosion does not bump the saved BlewBossDeath
	/// counter.
	/// </summary>
	private bool BlewBossDeath;
	private int rewardCoin;
	
	private AnimationClip[] clips;
	private AnimationClip clip;
	private AnimationEvent evt;
	
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
		Player = GameObject.FindGameObjectWithTag("Player");
		// Tower-defense types target the object tagged TowerDefenseLead and replace the inspector
		// health: 10 and 12 get 3000, while 9 and 11 get 100.
		if(EnemyType == 9 || EnemyType == 10 || EnemyType == 11 || EnemyType == 12)
		{
			Defense = GameObject.FindGameObjectWithTag("TowerDefenseLead");
			if(EnemyType == 10 || EnemyType == 12)
			{
				power = 3000f;
			}
			else
			{
				power = 100f;
			}
		}
		// One shared event, whose "end" parameter matches the check in NewEvent. Its function name
		// is filled in when it is first attached to a clip.
		evt = new AnimationEvent();
		evt.stringParameter = "end";
		// Taken after the overrides above, so the bar ratio uses the final maximum.
		total_power = power;

		// Type 7 faces the player once at spawn, so its first charge in Update runs straight along
		// this heading.
		if(EnemyType == 7)
		{
			Cx = (int)Player.transform.position.x;
			Cy = (int)Player.transform.position.y;
			Cz = (int)Player.transform.position.z;
			transform.LookAt(new Vector3(Cx, Cy, Cz));
		}
		if(EnemyType == 5)
		{
			healthBarObj.SetActive(true);
		}
	}
	
	void Update () 
	{
		if(!IsVertigo)
		{
			// Re-enabled every frame because the stun branch below disables it.
			GetComponent<Animator>().enabled = true;
			if(EnemyType == 1)
			{
				if(!isMobile)
				{  
					anim.SetBool("Attack",false);
					
					// Runs every frame after stopping; the counters inside EnemyEffect keep its
					// effects to one each.
					StartCoroutine(EnemyEffect());
				}
				else
				{
					// Aims at a point at height 11, one unit past the player on z, and then steps
					// forward along that facing.
					transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z + 1));
					transform.position += transform.forward * movementSpeed * Time.deltaTime;

					distance = Vector3.Distance (transform.position, Player.transform.position);
					
					// Within 2 units the enemy stops and sets "xiao"; from the next frame the
					// !isMobile branch takes over.
					if(distance <= 2)
					{
						isMobile = false;
						anim.SetBool("xiao", true);
					}
					else
					{
						
					}    
				}
			}else if(EnemyType == 2)
			{
				Ray ray = new Ray(transform.position, Player.transform.position - transform.position);//ray光线起点原点位置 射线的方向位置
				RaycastHit hit;//射线碰到的物体保存在此变量中
				// Only hit.transform is used below. It stays null when nothing lies within 25
				// units along the ray, and the thing hit need not be the player.
				Physics.Raycast(ray,out hit,25);//ray 光线  hit  hit.collider.name 如果碰到物体Name输出物体的名字
				
				
				Vector3 dir = Player.transform.position - transform.position;//向量Z轴朝前
				Debug.DrawRay(transform.position, dir, Color.green);//DrawRay 绘制光线 光线起点位置 光线方向位置 光线颜色;
				distance = Vector3.Distance (transform.position, Player.transform.position);

				// Type 2 turns toward the player while at least 2 units away and walks while at
				// least 20 away. Closer than 20, it attacks if the ray hit something.
				if(power > 0)
				{
						if(distance >= 2)
						{
							transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z + 1));//transform.LookAt 面朝向某个目标transform {保持z轴方向朝向目标位置} 点击的点位置>z轴要朝向的点
						}
						
						if(distance >= 20)
						{
							anim.SetBool("attackbool",false);
							transform.position += transform.forward * movementSpeed * Time.deltaTime;//隐含Z轴移动 相加 position为Z向量位置
						}
						else 
						{
							if(hit.transform != null)
							{
								anim.SetBool("attackbool",true);
								// The event is attached to the controller's first clip only once,
								// because clip is set here and never cleared.
								if(clip == null)
								{
									clip = anim.runtimeAnimatorController.animationClips[0];
									evt.functionName = "NewEvent";
									clip.AddEvent(evt);
								}
							}
						}
				}
			}
			else if(EnemyType == 3)
			{
				// Type 3 looks up any object tagged Enemy every frame.
				EnemyObj = GameObject.FindGameObjectWithTag("Enemy");
				if(EnemyObj != null)
				{
					transform.LookAt(new Vector3(EnemyObj.transform.position.x, 11f, EnemyObj.transform.position.z));
					// This is the distance between the player and the enemy, not from this object.
					// This object walks toward the enemy while that gap is 2 to 5 units, and stops
					// once the enemy is within 2 of the player.
					float Enemydistance = Vector3.Distance (Player.transform.position, EnemyObj.transform.position);
					if(isMobile)
					{
						if(Enemydistance <= 5)
						{
							if(Enemydistance >= 2)
							{
								anim.SetBool("runbool",true);
								anim.SetBool("idlebool",false);
								transform.position += transform.forward * movementSpeed * Time.deltaTime;
							}else
							{
								isMobile = false;
							}
						}
						else
						{
							// With the enemy far from the player, it plays the attack particles
							// and follows the player, halting 8 units away.
							TrueEnemyAttackSystem.GetComponent<ParticleSystem>().Play (false);

							transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z));
							distance = Vector3.Distance (transform.position, Player.transform.position);
							
							if(distance >= 8)
							{
								anim.SetBool("runbool",true);
								anim.SetBool("idlebool",false);
								transform.position += transform.forward * movementSpeed * Time.deltaTime;
							}else 
							{
								anim.SetBool("idlebool",true);
								anim.SetBool("runbool",false);
							}
						}
					}else
					{
						for (int i = 1; i < 2 ; i++) 
						{
							// Once stopped, the explosion in CircleRange is set off, and it
							// destroys this object 0.5 seconds later.
							CircleRange();
						}
					}
				}else
				{
					TrueEnemyAttackSystem.GetComponent<ParticleSystem>().Play (false);
					transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z));
					distance = Vector3.Distance (transform.position, Player.transform.position);
					
					if(distance >= 8)
					{
						anim.SetBool("runbool",true);
						anim.SetBool("idlebool",false);
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}else 
					{
						anim.SetBool("idlebool",true);
						anim.SetBool("runbool",false);
					}
				}
			}
			else if(EnemyType == 4)
			{
				// Type 4 lives 120 seconds, then removes its minimap item, spawns an explosion
				// effect from Resources and destroys itself.
				AttackTime += Time.deltaTime;
				
				if(AttackTime >= 120f)
				{
					gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
					GameObject efeect = (GameObject)Instantiate(Resources.Load("Effects/NukeVerticalExplosionFire"),gameObject.transform.position,gameObject.transform.rotation);
					efeect.transform.localScale = new Vector3(1,1,1);
					Destroy(gameObject);
				}
				EnemyObj = GameObject.FindGameObjectWithTag("Enemy");
				if(EnemyObj != null)
				{
					Ray ray = new Ray(transform.position, EnemyObj.transform.position - transform.position);//ray光线起点原点位置 射线的方向位置
					RaycastHit hit;//射线碰到的物体保存在此变量中
					Physics.Raycast(ray,out hit,25);//ray 光线  hit  hit.collider.name 如果碰到物体Name输出物体的名字
					Vector3 dir = EnemyObj.transform.position - transform.position;//向量Z轴朝前
					Debug.DrawRay(transform.position, dir, Color.green);//DrawRay 绘制光线 光线起点位置 光线方向位置 光线颜色;
					// Follows a point 2 units to the side of the player.
					transform.LookAt(new Vector3(Player.transform.position.x + 2f, 11f, Player.transform.position.z + 1));
					distance = Vector3.Distance (transform.position, Player.transform.position);
					float EnemyDistance = Vector3.Distance (EnemyObj.transform.position, Player.transform.position);
					// Catching up with the player comes first when 8 or more units away. Otherwise
					// it attacks if the enemy is within 4 units of the player and the ray hit
					// something, and else it idles.
					if(distance >= 8)
					{
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
						anim.SetBool("runbool",true);
						anim.SetBool("idlebool",false);
					}else if(EnemyDistance <= 4)
					{
						
						if(hit.transform != null)
						{
							anim.SetBool("attackbool",true);
							if(clip == null)
							{
								clip = anim.runtimeAnimatorController.animationClips[0];
								evt.functionName = "NewEvent";
								clip.AddEvent(evt);
							}
						}
						
					}else 
					{
						anim.SetBool("idlebool",true);
						anim.SetBool("runbool",false);
					}
				}else
				{
					anim.SetBool("attackbool",false);
					transform.LookAt(new Vector3(Player.transform.position.x + 2f, 11f, Player.transform.position.z));
					distance = Vector3.Distance (transform.position, Player.transform.position);
					
					if(distance >= 8)
					{
						anim.SetBool("runbool",true);
						anim.SetBool("idlebool",false);
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}else 
					{
						anim.SetBool("idlebool",true);
						anim.SetBool("runbool",false);
					}
				}
			}
			else if(EnemyType == 5)
			{   
				transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z+1));
				distance = Vector3.Distance (transform.position, Player.transform.position);
				if(distance <= 2)
				{
					anim.SetBool("Attack",true);
				}else
				{
					// Type 5 stands still while the player's KillEverything.jitui flag is true,
					// but keeps facing the player.
					if(!Player.GetComponent<Quantao>().Co.GetComponent<KillEverything>().jitui)
					{    
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
						
					}
					
					anim.SetBool("Attack",false);
				}
			}
			else if(EnemyType == 6)
			{   
				transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z+1));
				distance = Vector3.Distance (transform.position, Player.transform.position);
				// Type 6 never moves: it attacks within 8 units and otherwise plays AttackSystem.
				if(distance <= 8)
				{
					
					anim.SetBool("Attack",true);
				}else
				{
					AttackSystem.GetComponent<ParticleSystem>().Play (false);
					anim.SetBool("Attack",false);
				}
			}
			else if(EnemyType == 7)
			{   
				// Once dead, type 7 does nothing more while its death animation plays and the
				// delayed Destroy runs.
				if(power <= 0)
				{
					return;
				}
				// Ctime cycles every 10 seconds. For the first 2 seconds the enemy charges forward
				// at 10 per second with y held at 10.5, then it chases and melees. For example,
				// 9.98 + 0.03 resets to 0, so the next frame charges again along the facing left
				// by the chase.
				Ctime += Time.deltaTime; 
				if(Ctime < 2)
				{
					daoda = true;
					anim.SetBool("Chong",true);
					anim.SetBool("Run",false);
					anim.SetBool("LAttack",false);
					anim.SetBool("RAttack",false);
					anim.SetBool("Idle",false);
					
					transform.position += transform.forward * 10 * Time.deltaTime;
					transform.position = new Vector3(transform.position.x,10.5f,transform.position.z);
				}
				else
				{
					transform.LookAt(new Vector3(Player.transform.position.x, 10.5f, Player.transform.position.z+1));
					distance = Vector3.Distance (transform.position, Player.transform.position);
					daoda = false;
					if(distance >= 3)
					{
						anim.SetBool("Run",true);
						anim.SetBool("LAttack",false);
						anim.SetBool("RAttack",false);
						anim.SetBool("Chong",false);
						
						if(!Player.GetComponent<Quantao>().Co.GetComponent<KillEverything>().jitui)
						{    
							transform.position += transform.forward * movementSpeed * Time.deltaTime;
						}
						
						Ctime1 = 0;
					}else if(distance < 3)
					{
						Ctime1 += Time.deltaTime;
						// The enemy must stay within 3 units for more than 0.1 s before attacking.
						// Random.Range(0,2) gives 0 or 1, picking the left or right attack.
						if(Ctime1 > 0.1f)
						{                         
							anim.SetBool("Run",false);
							anim.SetBool("Chong",false);
							if(Random.Range(0,2) == 0)
							{
								anim.SetBool("LAttack",true);
							}
							else
							{
								anim.SetBool("RAttack",true);
							}
						}
					}
					if(Ctime >= 10)
					{
						Ctime = 0;
					}
				}
			}else if(EnemyType == 8)
			{
				BlewBoss();
			}
			else if(EnemyType == 9 || EnemyType == 10)
			{
				BlewDefense();
			}
			else if(EnemyType == 11 | EnemyType == 12)
			{
				TreeDefense();
			}
		}else
		{
			// Stun handling: objects named Thief are unaffected. TaxiNpc only shows the marker,
			// with no timer. Others freeze their Animator for just over 4 seconds, then clear
			// IsVertigo.
			if(transform.name != "Thief")
			{
				if(transform.name == "TaxiNpc")
				{
					IsVertigoObj.SetActive(true);
				}else
				{
					IsVertigoObj.SetActive(true);
					GetComponent<Animator>().enabled = false;
					IsVertigoTime += Time.deltaTime;
					if(IsVertigoTime > 4)
					{
						IsVertigoObj.SetActive(false);
						IsVertigo = false;
						IsVertigoTime = 0;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Walks toward the defense target at 3 per second until within 20 units, then attacks. The
	/// clip event then spawns bullets, which NewEvent marks as Type 1 for these types. The enemy
	/// destroys itself if the target is gone.
	/// </summary>
	void TreeDefense()
	{
		if(Defense != null)
		{
			transform.LookAt(new Vector3(Defense.transform.position.x, 11f, Defense.transform.position.z + 1));
			distance = Vector3.Distance (transform.position, Defense.transform.position);
			if(distance > 20)
			{
				anim.SetBool("attackbool",false);
				transform.position += transform.forward * 3 * Time.deltaTime;
			}else
			{
				anim.SetBool("attackbool",true);
				if(clip == null)
				{
					clip = anim.runtimeAnimatorController.animationClips[0];
					evt.functionName = "NewEvent";
					clip.AddEvent(evt);
				}
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Same explode-on-arrival flow as type 1, but aimed at the defense target at 3 per second and
	/// stopping within 8 units.
	/// </summary>
	void BlewDefense()
	{
		if(!isMobile)
		{  
			anim.SetBool("Attack",false);
			
			StartCoroutine(EnemyEffect());
		}
		else
		{
			if(Defense != null)
			{
				transform.LookAt(new Vector3(Defense.transform.position.x, 11f, Defense.transform.position.z + 1));
				transform.position += transform.forward * 3 * Time.deltaTime;
				distance = Vector3.Distance (transform.position, Defense.transform.position);
				
				if(distance <= 8)
				{
					isMobile = false;
					anim.SetBool("xiao", true);
				}
				else
				{
					
				}
			}else
			{
				Destroy(gameObject);
			}
		}
	}
	
	
	
	/// <summary>
	/// The Animator runs only while the player is within 15 units. Attack is set during the first 5
	/// seconds of time spent in range, and after that nothing changes it.
	/// </summary>
	void BlewBoss()
	{
		transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z + 1));
		distance = Vector3.Distance (transform.position, Player.transform.position);
		if(distance <= 15)
		{
			BlewBossTime += Time.deltaTime;
			GetComponent<Animator>().enabled = true;
			if(BlewBossTime > 5)
			{
				
			}else
			{
				anim.SetBool("Attack",true);
			}
			
		}else
		{
			GetComponent<Animator>().enabled = false;       
		}
	}
	
	/// <summary>
	/// Animation event handler: takes 1 player health only when the event string matches. The three
	/// handlers that follow work the same way with their own strings.
	/// </summary>
	public void ChongLattEvent(string str)
	{
		if(str == "ChongLend")
		{
			Player.GetComponent<HealthController>().HealthDeduct(1,string.Empty);
		}
	}
	public void ChongRattEvent(string str)
	{
		if(str == "ChongRend")
		{
			Player.GetComponent<HealthController>().HealthDeduct(1,string.Empty);
		}
	}
	
	/// <summary>
	/// Plays the attack particles together with the player hit.
	/// </summary>
	public void HuanxiongEvent(string str)
	{
		if(str == "Huanxiongend")
		{
			AttackSystem.GetComponent<ParticleSystem>().Play (true);
			Player.GetComponent<HealthController>().HealthDeduct(1,string.Empty);
		}
	}
	
	public void ZombieEvents(string str)
	{
		if(str == "ZombieAttackEnd")
		{
			Player.GetComponent<HealthController>().HealthDeduct(1,string.Empty);
		}        
	}
	
	/// <summary>
	/// Called by the shared clip event. Spawns a TrueBullet 1 unit to the right of this object and
	/// 5 units above it; type 4 renames it, and types 11 and 12 set its Type to 1.
	/// </summary>
	public void NewEvent(string str)
	{
		if(str == "end")
		{
			zidan = (GameObject)Instantiate(Resources.Load("Enemy/TrueBullet"));
			zidan.transform.position = new Vector3(transform.position.x  + 1,transform.position.y + 5,transform.position.z);
			zidan.transform.localEulerAngles = new Vector3(0f,0f,0f);
			if(EnemyType == 4)
			{
				zidan.name = "Zibaozidan";
			}
			
			if(EnemyType == 11 || EnemyType == 12)
			{
				zidan.GetComponent<TrueBullet>().Type = 1;
			}
		}

	}
	/// <summary>
	/// Timeline: it starts the 3-second EnemyDestroy, then after 2 seconds plays "da", shows the
	/// explosion collider and effect, and applies damage if the target is inside. Each start
	/// launches another EnemyDestroy, and the first one to finish removes the object.
	/// </summary>
	IEnumerator EnemyEffect()
    {

        index2++;
        if (index2 == 1)
        {
            GetComponent<AudioSource>().Play();
        }
        StartCoroutine("EnemyDestroy");
        yield return new WaitForSeconds(2.0F);
        anim.SetBool("da", true);
        Collider.SetActive(true);
        ExplosionEffect.SetActive(true);
        index1++;
        if ((EnemyType != 9) && (EnemyType != 10) && (index1 == 1) && !BlewBossDeath)
        {
            // Increments the saved "BlewBossDeath" count once per exploding non-tower enemy,
            // except one that was a type-8 enemy.
            BlewBossIndex = (PlayerPrefs.GetInt("BlewBossDeath") + 1);
            PlayerPrefs.SetInt("BlewBossDeath", BlewBossIndex);
        }

        // Read once, 2 seconds after this start. EnemyExplosion sets it while the player or
        // TowerDefenseLead stays in the trigger.
        if (Collider.GetComponent<EnemyExplosion>().isTrigger)
        {
            index++;
            if (index == 1)
            {
                if (EnemyType == 9 || EnemyType == 10)
                {
                    // Defense attackers scaled to 2 deal 100 damage to the tower; others deal 10.
                    if (transform.localScale.x == 2)
                    {
                        Defense.GetComponent<TowerDefense>().HealthDeduct(100, string.Empty);
                    }
                    else
                    {
                        Defense.GetComponent<TowerDefense>().HealthDeduct(10, string.Empty);
                    }
                }
                else
                {
                    Player.GetComponent<HealthController>().HealthDeduct(49, string.Empty);
                }
            }
        }
    }
	
	IEnumerator EnemyDestroy()
    {
        yield return new WaitForSeconds(3.0F);
        // Every defense enemy that dies adds to the shared index. The kill that brings it to 54
        // raises IsEnemyDeath.
        if (EnemyType == 9 || EnemyType == 10)
        {
            TowerDefense.TowerDefenseIndex++;
            if (TowerDefense.TowerDefenseIndex == 54f)
            {
                TowerDefense.insta.IsEnemyDeath = true;
            }
        }
        Destroy(gameObject);
        
    }
	
	
	public void HealthDeduct(float damage,string RecordingHealth = "")
	{  
		// Hits after death are ignored, so the death branch runs once.
		if(power <= 0)
		{
			return;
		}
		
		power -= damage;
		
		Hudscript.inst.FistSound.Play();
		
		bloodsplatter();
		
		// The bar is either a filled Image or a transform scaled on x.
		if(healthBar.GetComponent<Image>() != null)
		{
			healthBar.GetComponent<Image>().fillAmount = power/total_power;
		}else
		{
			healthBar.transform.localScale = new Vector3(power/total_power, 1.1f,1.1f);
		}
		
		if(power <= 0)
		{
			if(EnemyType == 2 || EnemyType == 3 || EnemyType == 4)
			{
				healthBar.SetActive(false);
				
				Hudscript.TrueDie++;
				
				anim.SetBool("deathbool", true);
				
				// Picks 0 or 1 at random, then forces whichever tree enemy is not yet present. For
				// example, TreeAttackBool true and TreeExplosion false gives 1, so an explosion
				// tree spawns. If both already exist, nothing spawns.
				int Heath = Random.Range(0,2);
				
				if(Hudscript.inst.TreeAttackBool && !Hudscript.inst.TreeExplosion)
				{
					Heath = 1;
				}else if(!Hudscript.inst.TreeAttackBool && Hudscript.inst.TreeExplosion)
				{
					Heath = 0;
				}
				
				if(Heath == 0)
				{
					if(!Hudscript.inst.TreeAttackBool)
					{
						TrueEnemy = (GameObject)Instantiate(Resources.Load("Enemy/TreeEnemyAttack"));
						TrueEnemy.transform.position = new Vector3(transform.position.x + 2f,10.56f,transform.position.z);
						TrueEnemy.transform.localEulerAngles = new Vector3(0,0,0);
						Hudscript.inst.TreeAttackBool = true;  
					}
				}else
				{
					if(!Hudscript.inst.TreeExplosion)
					{
						TrueEnemy = (GameObject)Instantiate(Resources.Load("Enemy/TreeEnemyExplosion"));
						TrueEnemy.transform.position = new Vector3(transform.position.x + 2f,10.56f,transform.position.z);
						TrueEnemy.transform.localEulerAngles = new Vector3(0,0,0);
						Hudscript.inst.TreeExplosion = true;  
					}
				}
				
				// TrueDie is reset within the same call that incremented it.
				Hudscript.TrueDie = 0;
				power = 0;
				gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
				StartCoroutine("EnemyTrueEffect");
			}else if(EnemyType == 5)
			{
				// isMobile is still true, so the enemy keeps walking at the player and explodes
				// within 2 units.
				EnemyType = 1;
			}
			else if(EnemyType == 6)
			{
				anim.SetBool("Death",true);		    
				
				Destroy(gameObject,2f);
			}
			else if(EnemyType == 7)
			{
				anim.SetBool("Idle",false);
				anim.SetBool("Run",false);
				anim.SetBool("LAttack",false);
				anim.SetBool("Chong",false);
				anim.SetBool("RAttack",false);
				anim.SetBool("Death",true);	 
				Destroy(gameObject,2f);	
			}
			else if(EnemyType == 8)
			{
				// The enemy explodes at once, and BlewBossDeath makes EnemyEffect skip the saved
				// counter. LoadBlewBossDeath is reset to 0.
				EnemyType = 1;
				isMobile = false;
				anim.SetBool("xiao", true);
				BlewBossDeath = true;                
				PlayerPrefs.SetInt("LoadBlewBossDeath", 0);
			}
			else if(EnemyType == 9 || EnemyType == 10 || EnemyType == 11 || EnemyType == 12)
			{
				TowerDefense.TowerDefenseIndex++;
				if(TowerDefense.TowerDefenseIndex == 54f )
				{
					TowerDefense.insta.IsEnemyDeath = true;
				}
				Destroy(gameObject);
			}
			else if(EnemyType == 13)
			{
				anim.SetBool("Death",true);
				CheckpointSystem.Interest.IsComplete = true;
			}
			else if(EnemyType == 0)
			{
				// The taxi NPC is recycled instead of destroyed: its transform is reset, it is
				// hidden, and power is restored to 1000. Type 1 reparents it into its car. Types 2
				// and 3 replace the car and pay 200 coins only when both of the car's NPCs are
				// inactive. Other types just replace the car.
				if(transform.name == "TaxiNpc")
				{
					gameObject.transform.localPosition = new Vector3(0,0,0);
					gameObject.transform.localEulerAngles = new Vector3(0,0,0);
					
					gameObject.SetActive(false);
					healthBar.transform.localScale = new Vector3(1.1f, 1.1f,1.1f);
					power = 1000;	
					if(gameObject.GetComponent<TaxiNpc>().TaxiNpcType == 1)
					{
						gameObject.transform.parent = gameObject.GetComponent<TaxiNpc>().Cheanim.GetComponent<CarTaxi>().NPCObj.transform;
						gameObject.GetComponent<TaxiNpc>().Cheanim.GetComponent<CarTaxi>().Carhp = 5;
						gameObject.GetComponent<TaxiNpc>().Cheanim.GetComponent<CarTaxi>().CarType = 1;
					}else if(gameObject.GetComponent<TaxiNpc>().TaxiNpcType == 2 || gameObject.GetComponent<TaxiNpc>().TaxiNpcType == 3)
					{
						if(!gameObject.GetComponent<TaxiNpc>().CarObj.TaxiNpc.gameObject.activeSelf && !gameObject.GetComponent<TaxiNpc>().CarObj.TaxiNpc1.gameObject.activeSelf)
						{
							Refresh(gameObject.GetComponent<TaxiNpc>().Cheanim.gameObject);
							rewardCoin = GameData.GetRewardCoin() + 200;
							GameData.SetRewardCoin(rewardCoin);
							CoinAnimation.Instance.GetPlay(0,10,false, null);
						}
					}
					else
					{
						Refresh(gameObject.GetComponent<TaxiNpc>().Cheanim.gameObject);
					}
					
				}else
				{
					Destroy(gameObject,1f);
				}
			}
		}
	}
	
	/// <summary>
	/// Death timeline for types 2 to 4: attack particles at 1 second, mesh turned black at 2
	/// seconds, and the object destroyed at 5 seconds.
	/// </summary>
	IEnumerator EnemyTrueEffect()
	{
		StartCoroutine("EnemyTrueMashEffect");
		yield return new WaitForSeconds(1.0F);
		TrueEnemyAttackSystem.SetActive(true);
	}
	
	IEnumerator EnemyTrueMashEffect()
	{
		StartCoroutine("EnemyTrueDestroy");
		yield return new WaitForSeconds(2.0F);
		TreeEnemyObjMesh.GetComponent<Renderer>().material.color = Color.black;
	}
	
	
	IEnumerator EnemyTrueDestroy()
	{
		yield return new WaitForSeconds(5.0F);
		Destroy(gameObject);
	}
	
	public void bloodsplatter()
	{
		bloodSplashEffect.transform.localScale = new Vector3(2f,2f,2f);
		Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);
		
	}    
	
	/// <summary>
	/// Arms the explosion collider and effect, removes the minimap item and schedules AttackEnemy.
	/// </summary>
	public void CircleRange()
	{
		Collider.SetActive(true);
		TrueEnemyAttackSystem.SetActive(true);
		gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
		Invoke("AttackEnemy", 0.5f);
	}
	
	void AttackEnemy()
	{
		// Clears the flag so a later death can spawn another explosion tree.
		Hudscript.inst.TreeExplosion = false;
		Destroy(gameObject);
	}
	
	void RotateFollow()
	{
		// Points from the player to this object with y flattened, and turns 30% of the way toward
		// that direction on each call.
		Vector3 dir = transform.position - Player.transform.position;
		dir.y = 0;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 0.3f);
	}
	
	void OnCollisionStay(Collision other)
	{
		// While charging and touching the player, each contact step lifts the player to y 15,
		// shifts them 5 units on x and takes 10 health.
		if (EnemyType == 7 && other.gameObject.tag == "Player" && daoda)
		{
			Vector3 pos = Player.transform.localPosition;
			pos.y = 15.0f;
			pos.x = Player.transform.localPosition.x + 5f;
			Player.transform.localPosition = pos;
			Player.GetComponent<HealthController>().HealthDeduct(10, string.Empty);
		}
		
	}
	
	
	void Refresh(GameObject obj)
	{
		// Swaps the car for its destruction prefab at the same pose, then hides the car.
		GameObject target = Instantiate(obj.GetComponent<NavMeshMovementTraffic>().DestructionPrefab, obj.transform.position, obj.transform.rotation);
		obj.SetActive(false);
	}
	
	
}
