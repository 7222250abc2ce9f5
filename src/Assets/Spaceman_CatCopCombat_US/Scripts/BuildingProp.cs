/*
 * A prop that reacts when the Player-tagged object collides with it. Type 1 always gives 50 coins,
 * plays its particle object and destroys itself a second later. Any other type rolls a random
 * outcome that gives coins, heals the player or spawns gangsters beside the player.
 * HealthController, Hudscript and the Player are looked up once in Start.
 */
using UnityEngine;

public class BuildingProp : MonoBehaviour {
	private HealthController hud;
	private Hudscript hud1;
	public GameObject parti1;
	private GameObject Player;
	//1金币 其他随机
	public int BuildingPropType;
	private LevelDetails levelDef;
	// Use this for initialization
	void Start () {
		hud = FindObjectOfType(typeof(HealthController)) as HealthController;
		hud1 = FindObjectOfType(typeof(Hudscript)) as Hudscript;
		Player=GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag=="Player") {
			if(BuildingPropType==1){
				CoinAnimation.Instance.GetPlay(0,10,false);
				int coin=GameData.GetRewardCoin()+50;
				GameData.SetRewardCoin(coin);
				parti1.SetActive(true);
				Invoke("propClose",1);
			}else{
				// Random.Range on ints excludes the upper bound, so temp runs from 1 to 10: 1 to 3
				// (30%) gives coins, 4 (10%) heals and 5 to 10 (60%) spawns gangsters.
				int temp=Random.Range(1,11);
				Debug.Log(temp);
				if(temp<=3){
					CoinAnimation.Instance.GetPlay(0,10,false);
					int coin=GameData.GetRewardCoin()+50;
					GameData.SetRewardCoin(coin);
					parti1.SetActive(true);
					Invoke("propClose",1);
				}else if(temp==4){
					// Heal rule: at 100, power stays; from 50 to 99 it is capped to 100; under 50
					// it gains 50. For example, 70 becomes 100 and 30 becomes 80.
					if(Player.GetComponent<HealthController>().power==100){
						Player.GetComponent<HealthController>().power=100;
					}else if(Player.GetComponent<HealthController>().power<100&&Player.GetComponent<HealthController>().power>=50){
						Player.GetComponent<HealthController>().power=100;
					}else if(Player.GetComponent<HealthController>().power<50){
						Player.GetComponent<HealthController>().power+=50;
					}
					Player.GetComponent<HealthController>().HPobj.SetActive(true);
					Invoke("HpClose",2);
					hud1.UpdateHealthBar(Player.GetComponent<HealthController>().power);
				}else if(temp<=10&&temp>4){
					Pohuai(other.gameObject);
					Destroy(gameObject);
				}
			}
			(gameObject.GetComponent (typeof(BoxCollider)) as BoxCollider).isTrigger = true;
		}
	}
	/// <summary>
	/// Called 2 s after a heal; hides the health indicator and removes the prop.
	/// </summary>
	void HpClose(){
		Player.GetComponent<HealthController>().HPobj.SetActive(false);
		Destroy(gameObject);
	}
	void propClose(){
		Destroy(gameObject);
	}

	/// <summary>
	/// Loads the lvl21 LevelDetails prefab and spawns one GangsterJiangcha per gangster entry, each
	/// 3 units further along +x and −z from obj. The first lands at (+3, −3) and the second at (+6,
	/// −6), named SEnemy3 and SEnemy6, each with health taken from its entry.
	/// </summary>
	void Pohuai(GameObject obj){
		levelDef = Resources.Load<GameObject> ("LevelDetails/lvl" + 21).GetComponent<LevelDetails> ();
		int gpos=0;
		foreach (GangstersData gangster in levelDef.gangsters) {
			gpos+=3;
			GameObject obj1 = Instantiate (LevelSpawner.Singleton.GangsterJiangcha);
			obj1.transform.localPosition = new Vector3 (obj.transform.localPosition.x + gpos, obj.transform.localPosition.y, obj.transform.localPosition.z-gpos); 
			obj1.transform.rotation=obj.transform.rotation;
			obj1.GetComponent<HealthController>().power=gangster.health;
			obj1.name="SEnemy"+gpos.ToString();
			obj1.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
		}
	}
}
