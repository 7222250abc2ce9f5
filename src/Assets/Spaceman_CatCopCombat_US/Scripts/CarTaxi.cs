/*
 * Drives a taxi with a NavMeshAgent and NavMeshMovementTraffic. For CarType 1, Update watches
 * Carhp: at 4 the car speeds up to 7 and shows its fire effect. At 0 it opens the door, moves
 * TaxiNpc out with its exit animation, stops navigation and starts CarCVombustion, which after 4 s
 * drops a Medical prop and swaps the car for its DestructionPrefab. Other types re-enable a
 * disabled agent after one second.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 出租车
/// </summary>
public class CarTaxi : MonoBehaviour {
	public Animator anim;
	public GameObject TaxiNpc;
	public GameObject TaxiNpc1;
	private float TimeIndex;
	/// <summary>
	/// 车类型 1着火出租车
	/// </summary>
	public int CarType;
	private GameObject CVombustionEffect;
	private GameObject explosionEffect;

	private GameObject CarObj;
	private GameObject CarObjDoor;

	public GameObject TaxiNpcPos;
	public GameObject NPCObj;
	public int Carhp=5;

	/// <summary>
	/// Resets the door animation to closed and restarts movement on every enable. The fire effect
	/// is only found in Start, hence the null check on the first enable.
	/// </summary>
	void OnEnable(){
		anim.SetBool("guan",true);
		anim.SetBool("Kai",false);
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		GetComponent<NavMeshMovementTraffic>().enabled = true;
		if(CarType==1&&CVombustionEffect!=null){
			CVombustionEffect.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		// Child objects are looked up by name, so a type 1 prefab must contain all four.
		if(CarType==1){
			CarObj = this.transform.Find ("jiuhuche").gameObject;
			CarObjDoor = this.transform.Find ("chemen").gameObject;
			CVombustionEffect = this.transform.Find ("ParticleEffect").gameObject;
			NPCObj= this.transform.Find ("NPCObj").gameObject;
		}
	}
	// Update is called once per frame
	void Update () {
		if(CarType==1){
			if(Carhp==4){
				GetComponent<UnityEngine.AI.NavMeshAgent>().speed=7;
				CVombustionEffect.SetActive(true);
			}else if(Carhp==0){
				//易损出租车爆炸
				TaxiNpc.transform.parent=TaxiNpcPos.transform;
				TaxiNpc.GetComponent<TaxiNpc>().TaxiNpcType=1;
				anim.enabled=true;
				anim.SetBool("Kai",true);
				anim.SetBool("guan",false);
				TaxiNpc.SetActive(true);
				TaxiNpc.GetComponent<Animator>().SetBool("xia",true);
				GetComponent<NavMeshMovementTraffic>().enabled = false;
				GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
				StartCoroutine (CarCVombustion());
				// Clearing CarType keeps the Carhp 0 branch from running again on the next frame.
				CarType=0;
			}
		}else{
			if(!GetComponent<UnityEngine.AI.NavMeshAgent>().enabled){
				// Accumulates frame time while the agent is off and re-enables it once a second
				// has passed.
				TimeIndex+=Time.deltaTime;
				if(TimeIndex>=1){
					TimeIndex=0;
					GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
				}
			}
		}
	}

	IEnumerator CarCVombustion(){
		yield return new WaitForSeconds(4);
		GameObject TrueEnemy = Instantiate (Resources.Load<GameObject> ("prop/Medical"));
		// The Medical prop is placed at the car's x and z, at a fixed height of 10.6.
		TrueEnemy.transform.position = new Vector3 (transform.position.x, 10.6f, transform.position.z);
		TrueEnemy.transform.localEulerAngles = new Vector3(0,0,0);
		gameObject.SetActive (false);
		GameObject car = Instantiate(gameObject.GetComponent<NavMeshMovementTraffic>().DestructionPrefab, gameObject.transform.position, gameObject.transform.rotation);
	}
}
