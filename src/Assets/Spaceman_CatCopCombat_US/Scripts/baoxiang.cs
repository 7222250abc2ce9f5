/*
 * A chest that opens once on Player collision, guarded by the open bool. It shows lin, pays 100
 * coins and removes its minimap item after 2 s, and plays particles after 4 s. Update destroys it
 * 3 s after the Open animation completes.
 */
using UnityEngine;

public class baoxiang : MonoBehaviour {
	public Animator ani;
	public GameObject lin;
	public GameObject parti;
	private int rewardCoin;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo info=ani.GetCurrentAnimatorStateInfo(0);
		if(info.normalizedTime>1.0f&&info.IsName("Open")){
			Destroy(gameObject,3);
		}
	}
	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag=="Player" && !ani.GetBool("open")) {
			ani.SetBool("open",true);
			lin.SetActive(true);
			Invoke ("jinbi", 2);
			Invoke ("Texiao", 4);
		}
	}

	public void jinbi(){
		CoinAnimation.Instance.GetPlay(0,10,false);
		rewardCoin = GameData.GetRewardCoin() + 100;
		GameData.SetRewardCoin(rewardCoin);
		GetComponent<bl_MiniMapItem> ().DestroyItem (true);
	}

	void Texiao(){
		parti.GetComponent<ParticleSystem> ().Play ();
	}
}
