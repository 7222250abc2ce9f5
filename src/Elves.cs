/*
 * Drives a companion unit whose behaviour depends on ElvesType. Types 1 and 3 chase the registered
 * house boss or a tagged enemy and deal damage on a one-second timer; with no target they follow
 * the player. Type 2 trails the player and heals. Type 4 stays in place and, when gated by static
 * flags and the NPC ID, attacks the player; it can also convert into a type 3 follower. The static
 * fields (HousesBoss, HousesBossBool, ID, kaishi, IronManindex) are shared by every instance and
 * set from outside through HousesObj, HousesObjBool and testnpc.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elves : MonoBehaviour {
	public GameObject obj;
	GameObject Player;
	GameObject Enemy;
	GameObject Enemy1;
	/// <summary>
	/// Only the first instance to run Awake is stored here; later instances never overwrite it.
	/// </summary>
	public static Elves elvesins;
	public GameObject AttackSystem, HitSystem, ExplosionSystem, CombustionSystem;
	HealthController hud;
	Hudscript hud1;
	Rigidbody rd;
	/// <summary>
	/// Static, so one registered boss is shared by every unit; when HousesBossBool is true, all
	/// units ignore it.
	/// </summary>
	static GameObject HousesBoss;//房子
	static bool HousesBossBool;
	Animator anim;
	static GameObject MinIronManobj;
	public GameObject instance1;
	public GameObject instance2;
	public GameObject instance3;
	float distanceE;
	public static bool kaishi = false;
	int index;
	/// <summary>
	/// Collects seconds while the player is within 10 units; it resets after each 2-point hit.
	/// </summary>
	float IronManTime;//伤害的时间
	/// <summary>
	/// Each time this reaches one second, one attack is made and it resets, giving about one hit
	/// per second at any frame rate.
	/// </summary>
	float AttackTime;//伤害的时间
	/// <summary>
	/// Counts conversions across all instances; after two, kaishi is set and the count returns to
	/// zero.
	/// </summary>
	static int IronManindex;
	public static bool Isdistance;
	public int ElvesType = 1;
	public float movementSpeed = 4;
	float ScopeDistance = 30;
	float ScopeJiaodu = 120;
	static int ID;
	/// <summary>
	/// Set per frame by ElevesName or ElevesName1 and cleared after use. A name outside the three
	/// pairs keeps its previous value, initially false.
	/// </summary>
	bool IsID;
	public int Hp = 30;
	float PosX;
	float PosZ;
	void Awake () {
		if (elvesins ==  null) {
			elvesins = this;
		}
	}
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player");
		// Type 4 keeps its scene placement; other types spawn 2 units above the player and 2 units
		// ahead on z.
		if(ElvesType != 4){
            transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 2, Player.transform.position.z + 2);
        }
		hud = FindObjectOfType<HealthController> ();
		hud1 = FindObjectOfType<Hudscript> ();
		rd = GetComponent<Rigidbody> ();
		anim = GetComponent<Animator> ();
		// Types 1 to 3 each get a health bar under the gameplay UI that tracks obj; type 4 gets
		// one only when it converts.
		if (ElvesType == 1) {
			instance1 = Instantiate (Resources.Load<GameObject> ("UI/ElvesBar"));
			instance1.transform.parent = hud1.gameplayUI.transform;
			instance1.GetComponent<HpFollow> ().target = obj;
		} else if (ElvesType == 2) {
			instance2 = Instantiate (Resources.Load<GameObject> ("UI/ElvesBar"));
			instance2.transform.parent = hud1.gameplayUI.transform;
			instance2.GetComponent<HpFollow> ().target = obj;
		} else if (ElvesType == 3) {
			instance3 = Instantiate (Resources.Load<GameObject> ("UI/ElvesBar"));
			instance3.transform.parent = hud1.gameplayUI.transform;
			instance3.GetComponent<HpFollow> ().target = obj;
		}
	}
	void Update () {
		if (ElvesType == 1 || ElvesType == 3) {
			Enemy = GameObject.FindGameObjectWithTag ("Enemy");
			Enemy1 = GameObject.FindGameObjectWithTag ("Enemy1");
			if (Enemy != null || Enemy1 != null) {
				// When a boss is registered and not flagged, it takes priority over any tagged
				// enemy. The unit stops closing at 3 units and attacks only while the player is
				// within 30.
				if (HousesBoss != null && !HousesBossBool) {
					transform.LookAt (new Vector3 (HousesBoss.transform.position.x, HousesBoss.transform.position.y + 1, HousesBoss.transform.position.z + 2));
					float distance = Vector3.Distance (transform.position, HousesBoss.transform.position);
					float distance1 = Vector3.Distance (transform.position, Player.transform.position);
					if (distance >= 3) {
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}
					if (distance1 <= 30) {
						CircleRange (HousesBoss, 0f, 20f);
					}
				} else if (Enemy == null && Enemy1 != null) {
					transform.LookAt (new Vector3 (Enemy1.transform.position.x, Enemy1.transform.position.y + 2, Enemy1.transform.position.z + 2));
					float distance = Vector3.Distance (transform.position, Enemy1.transform.position);
					if (distance >= 3) {
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}
					CircleRange (Enemy1, 0f, 20f);
				} else {
					transform.LookAt (new Vector3 (Enemy.transform.position.x, Enemy.transform.position.y + 2, Enemy.transform.position.z + 2));
					float distance = Vector3.Distance (transform.position, Enemy.transform.position);
					if (distance >= 3) {
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}
					CircleRange (Enemy, 0f, 20f);
				}
			} else if (HousesBoss != null && !HousesBossBool) {
				transform.LookAt (new Vector3 (HousesBoss.transform.position.x, HousesBoss.transform.position.y + 1, HousesBoss.transform.position.z + 2));
				float distance = Vector3.Distance (transform.position, HousesBoss.transform.position);
				float distance1 = Vector3.Distance (transform.position, Player.transform.position);
				if (distance >= 3) {
					transform.position += transform.forward * movementSpeed * Time.deltaTime;
				}
				if (distance1 <= 30) {
					CircleRange (HousesBoss, 0f, 20f);
				}
			} else {
				// Follow mode uses the x offset from GetPos and stops advancing within 10 units of
				// the player.
				GetPos (Player);
				if (anim != null) {
					anim.SetBool ("attack", false);
					anim.SetBool ("idle", false);
					anim.SetBool ("run", true);
				}
					AttackSystem.GetComponent<ParticleSystem> ().Play (false);
					transform.LookAt (new Vector3 (PosX, Player.transform.position.y + 2, Player.transform.position.z + 2));
					float distance1 = Vector3.Distance (transform.position, Player.transform.position);
					if (distance1 >= 10) {
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}
			}
		} else if (ElvesType == 2) {
			// Aims at a point offset by 2 on each axis from the player and closes to 8 units;
			// Treatment runs every frame but heals only under 50 power.
			transform.LookAt (new Vector3 (Player.transform.position.x + 2, Player.transform.position.y + 2, Player.transform.position.z + 2));
			float distance = Vector3.Distance (transform.position, Player.transform.position);
			if (distance >= 8) {
				transform.position += transform.forward * movementSpeed * Time.deltaTime;
			}
			Treatment ();
		} else if (ElvesType == 4) {
			if (kaishi || NPC.Issiwang1) {
				// The NPC flag is cleared at once, so it opens the branch for a single frame
				// unless kaishi is set.
				NPC.Issiwang1 = false;
				ElevesName ();
				if (IsID) {
					float distancently = Vector3.Distance (transform.position, Player.transform.position);
					if (distancently < 10) {
						Isdistance = true;
						transform.LookAt (Player.transform.position);
						AttackSystem.GetComponent<ParticleSystem> ().Play (true);
						IronManTime += Time.deltaTime;
						// Height is 12.57 while attacking and 12 while idle.
						transform.position = new Vector3 (transform.position.x, 12.57f, transform.position.z);
						anim.SetBool ("attack", true);
						anim.SetBool ("idle", false);
						// Each full second in range deals 2 damage; at 60 fps, that is about every
						// 61 frames.
						if (IronManTime > 1) {
							Player.GetComponent<HealthController> ().HealthDeduct (2, string.Empty);
							IronManTime = 0;
						}
					} else {
						Isdistance = false;
						transform.position = new Vector3 (transform.position.x, 12, transform.position.z);
						anim.SetBool ("idle", true);
						anim.SetBool ("attack", false);
					}
					IsID = false;
				}
			} else if (!kaishi && NPC.IsIronManNpcDeath) {
				ElevesName1 ();
				if (IsID) {
					PlayerPrefs.SetInt ("IronManElves", 1);
					// From the next frame on, this unit runs the type 3 follow/attack branch.
					ElvesType = 3;
					instance3 = Instantiate (Resources.Load<GameObject> ("UI/ElvesBar"));
					instance3.transform.parent = hud1.gameplayUI.transform;
					instance3.GetComponent<HpFollow> ().target = obj;
					Hudscript.inst.ElvesList.Add (this.gameObject);
					IsID = false;
					IronManindex++;
					// The counter is static, so two matching units (for example, IronMan1 and
					// IronMan2 with ID 1) together trigger kaishi and clear the death flag.
					if (IronManindex >= 2) {
						kaishi = true;
						NPC.IsIronManNpcDeath = false;
						IronManindex = 0;
					}
				}
			}
		}
	}
	// 范围扇形
	public void CircleRange(GameObject Enemy,float minDistance, float maxDistance){
		// A target named "Head" is treated as the house boss, taking 0.5 per second through
		// AttackHouses; other targets take 50 per second through AttackEnemy.
		if (Enemy.name == "Head") {
			AttackSystem.GetComponent<ParticleSystem> ().Play (true);
			AttackTime += Time.deltaTime;
			if (AttackTime >= 1f) {
				AttackHouses ();
				AttackTime = 0;
			}
		} else if (Enemy != null) {
			AttackSystem.GetComponent<ParticleSystem> ().Play (true);
			if (anim != null) {
				anim.SetBool ("attack", true);
			}
			AttackTime += Time.deltaTime;
			if (AttackTime >= 1f) {
				AttackEnemy ();
				AttackTime = 0;
			}
		}
	}
	//攻击BOSS 友方
	void AttackHouses(){
		// Damages the static HousesBoss, not the GameObject passed to CircleRange.
		if (HousesBoss != null) {
			if (anim != null) {
				anim.SetBool ("attack", true);
			}
			HousesBoss.GetComponent<Houseshp> ().HealthDeduct (0.5f, string.Empty);
		}
	}
	// 攻击敌人
	void AttackEnemy(){
		// Damage lands only while the target's power is above 0. An Enemy1 named "NpcDeformed"
		// uses NpcDeformed; any other name uses EnemyAiNew.
		if (Enemy1 != null && Enemy == null) {
			if (Enemy1.name == "NpcDeformed") {
				if (Enemy1.GetComponent<NpcDeformed> ().power > 0) {
					Enemy1.GetComponent<NpcDeformed> ().HealthDeduct (50, string.Empty);
				}
			} else {
				if (Enemy1.GetComponent<EnemyAiNew> ().power > 0) {
					Enemy1.GetComponent<EnemyAiNew> ().HealthDeduct (50, string.Empty);
				}
			}
		} else if (Enemy != null) {
			if (Enemy.GetComponent<HealthController> ().power > 0) {
				Enemy.GetComponent<HealthController> ().HealthDeduct (50, string.Empty);
			}
		}
	}
	// 治疗
	void Treatment(){
		// Below 50 power, this adds 30 (for example, 40 becomes 70), shows HPobj and hides it 2
		// seconds later. Every heal queues its own HpClose.
		if (Player.GetComponent<HealthController> ().power < 50) {
			AttackSystem.GetComponent<ParticleSystem> ().Play (true);
			Player.GetComponent<HealthController> ().power += 30;
			Player.GetComponent<HealthController> ().HPobj.SetActive (true);
			Invoke ("HpClose",2.0f);
			hud1.UpdateHealthBar (Player.GetComponent<HealthController>().power);
		}
	}
	void HpClose(){
		Player.GetComponent<HealthController> ().HPobj.SetActive (false);
	}
	//判断是否打boss 和 是否死亡
	public void HousesObj(GameObject obj){
		// These setters write static fields, so calling them on any instance, such as elvesins,
		// affects all units.
		HousesBoss = obj;
	}
	public void IronManObj(GameObject obj){
		MinIronManobj = obj;
	}
	public void HousesObjBool(bool IsLeave){
		HousesBossBool = IsLeave;
	}
	//当NPCID 发送过来的时候
	public void testnpc(int id){
		ID = id;
	}

	//识别ID名称 
	void ElevesName1(){
		// Name pairs map to IDs: IronMan1/2 to 1, IronMan3/4 to 2, and IronMan5/6 to 3.
		if (transform.name == "IronMan1" || transform.name == "IronMan2") {
			if (ID == 1) {
				IsID = true;
			} else {
				IsID = false;
			}
		} else if (transform.name == "IronMan3" || transform.name == "IronMan4") {
			if (ID == 2) {
				IsID = true;
			} else {
				IsID = false;
			}
		} else if (transform.name == "IronMan5" || transform.name == "IronMan6") {
			if (ID == 3) {
				IsID = true;
			} else {
				IsID = false;
			}
		}
	}
	//识别ID名称 
	void ElevesName(){
		if (transform.name == "IronMan1" || transform.name == "IronMan2") {
			if (ID == 1) {
				IsID = true;
			} else {
				IsID = false;
			}
		} else if (transform.name == "IronMan3" || transform.name == "IronMan4") {
			if (ID == 2) {
				IsID = true;
			} else {
				IsID = false;
			}
		} else if (transform.name == "IronMan5" || transform.name == "IronMan6") {
			if (ID == 3) {
				IsID = true;
			} else {
				IsID = false;
			}
		}
		}

	/// <summary>
	/// Type 1 uses the player's x directly. For type 3, IronMan1 uses -5, IronMan2 uses -4 and
	/// others use -3; other types keep the previous PosX.
	/// </summary>
	void GetPos(GameObject obj){
		if (ElvesType == 1) {
			PosX = obj.transform.position.x;
		} else if (ElvesType == 3) {
			if (gameObject.name == "IronMan1") {
				PosX = obj.transform.position.x - 5f;
			} else if (gameObject.name == "IronMan2") {
				PosX = obj.transform.position.x - 4f;
			} else {
				PosX = obj.transform.position.x - 3f;
			}
		}
	}
}
