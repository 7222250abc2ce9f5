/*
 * A pickup that, on Player contact, plays its particles and the coin animation. After 0.6 s it
 * adds 50 coins (type 0) or 10 (type 1) and destroys itself. A JQNPC collision removes it with no
 * reward.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public GameObject parti;
	//0金币1现金
	public int CoinType;
	private int rewardCoin;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter( Collider other) {
		if(other.gameObject.tag=="Player"){
			parti.GetComponent<ParticleSystem>().Play();
			CoinAnimation.Instance.GetPlay(0,10,false);
			// Cancelling first means repeated contacts reschedule des rather than paying twice.
			CancelInvoke("des");
			Invoke("des",0.6f);
		}
	}
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag=="JQNPC"){
			Destroy(gameObject);
		}else if(other.gameObject.tag=="Player"){
			parti.GetComponent<ParticleSystem>().Play();
			(gameObject.GetComponent (typeof(BoxCollider)) as BoxCollider).isTrigger = true;
			CoinAnimation.Instance.GetPlay(0,10,false);
			CancelInvoke("des");
			Invoke("des",0.6f);
		}
	}
	public void des(){
		if (CoinType == 0) {
			rewardCoin = GameData.GetRewardCoin() + 50;
		} else if (CoinType == 1) {
			rewardCoin = GameData.GetRewardCoin () + 10;
		}
		GameData.SetRewardCoin(rewardCoin);
		Destroy(gameObject);
	}
}
