/*
 * Shows an achievement panel for four tiered goals (trees felled, enemies killed, buildings and
 * helicopters) and four fixed goals of 5 for other counters, all read from PlayerPrefs. Each time
 * the panel is enabled, it reloads the counts and the current tier targets and writes
 * "count/target" labels. For every goal it then shows either its claim object or its alternate.
 * OnOk, called with ids 1 to 8, pays the tier reward through GameData, moves the target to the
 * next tier and saves it under the matching "...IndexAims" key, so the next OnEnable resumes at
 * that tier. Reward labels come from uprewartd, which runs again after every change to a target.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPlane : MonoBehaviour {
	/// <summary>
	/// Static handle set in Start by the first instance only; a later instance leaves it pointing
	/// at the first.
	/// </summary>
	public static AchievementPlane inis=null;

	/// <summary>
	/// Counts are read once per OnEnable and never changed by this class, so labels and claim
	/// checks use the values saved when the panel opened.
	/// </summary>
	private int FellingTreesIndex;
	private int EnemyIndex;
	private int BuildingIndex;
	private int HelicopterIndex;
	public Text TreesText;
	public Text EnemyText;
	public Text BuildingText;
	public Text HelicopterText;
	public Text TreesrewardText;
	public Text EnemyrewardText;
	public Text BuildingrewardText;
	public Text HelicopterrewardText;

	public GameObject TreesOk;
	public GameObject TreesOk_1;
	public GameObject EnemyOk;
	public GameObject EnemyOk_1;
	public GameObject BuildingOk;
	public GameObject Building_1;
	public GameObject HelicopterOk;
	public GameObject Helicopter_1;

	public GameObject RewardTipsIag;
	public GameObject RewardTipsIag_1;
	public GameObject RewardTipsIag_2;

	/// <summary>
	/// Current tier targets; OnEnable overwrites all four from PlayerPrefs or its own defaults, so
	/// these initial values only hold until the first enable.
	/// </summary>
	private int FellingTreesIndexAims=10;
	private int EnemyIndexAims=10;
	private int BuildingIndexAims=10;
	private int HelicopterIndexAims=5;

	public GameObject PutongOk;
	public GameObject PutongOk1;
	public GameObject LeidianOk;
	public GameObject LeidianOk1;
	public GameObject ZhiliaoOk;
	public GameObject ZhiliaoOk1;
	public GameObject HuoyanOk;
	public GameObject HuoyanOk1;

	public Text PutongOkText;
	public Text LeidianOkText;
	public Text ZhiliaoOkText;
	public Text HuoyanOkText;

	/// <summary>
	/// Runs every time the panel becomes active, so the panel always reflects the latest saved
	/// counts and targets.
	/// </summary>
	void OnEnable () {
		FellingTreesIndex = PlayerPrefs.GetInt ("FellingTrees");
		EnemyIndex = PlayerPrefs.GetInt ("DeadEnemy");
		BuildingIndex = PlayerPrefs.GetInt ("FellingBuilding");
		HelicopterIndex = PlayerPrefs.GetInt ("FellingHelicopter");
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so 0 means no tier has been
		// claimed yet and the first tier target is used.
		if(PlayerPrefs.GetInt("FellingTreesIndexAims")==0){
			FellingTreesIndexAims=10;
		}else{
			FellingTreesIndexAims=PlayerPrefs.GetInt("FellingTreesIndexAims");
		}
		if(PlayerPrefs.GetInt("EnemyIndexAims")==0){
			EnemyIndexAims=10;
		}else{
			EnemyIndexAims=PlayerPrefs.GetInt("EnemyIndexAims");
		}
		if(PlayerPrefs.GetInt("BuildingIndexAims")==0){
			BuildingIndexAims=10;
		}else{
			BuildingIndexAims=PlayerPrefs.GetInt("BuildingIndexAims");
		}
		if(PlayerPrefs.GetInt("HelicopterIndexAims")==0){
			HelicopterIndexAims=10;
		}else{
			HelicopterIndexAims=PlayerPrefs.GetInt("HelicopterIndexAims");
		}


		// Example: 7 trees with a target of 10 shows "7/10".
		TreesText.text = FellingTreesIndex+"/"+FellingTreesIndexAims;
		EnemyText.text = EnemyIndex+"/"+EnemyIndexAims;; 
		BuildingText.text = BuildingIndex+"/"+BuildingIndexAims;;
		HelicopterText.text = HelicopterIndex+"/"+HelicopterIndexAims;; 

		// These four goals have a fixed target of 5 and no tiers.
		PutongOkText.text=PlayerPrefs.GetInt("OrdinaryIndex")+"/"+5;
		LeidianOkText.text=PlayerPrefs.GetInt("QuantaoThunderIndex")+"/"+5;
		ZhiliaoOkText.text=PlayerPrefs.GetInt("QuantaoTreatmentIndex")+"/"+5;
		HuoyanOkText.text=PlayerPrefs.GetInt("QuantaoFireIndex")+"/"+5;
		// The claim checks need the targets loaded above, so they must stay after the PlayerPrefs
		// reads.
		TreesAims ();
		EnemyAims ();
		BuildingAims ();
		HelicopterAims ();
		putong ();
		leidian ();
		zhiliao ();
		huoyan ();

		uprewartd ();
	}

	/// <summary>
	/// Maps each goal's current target to its reward label. For trees and enemies, targets of 10,
	/// 50 and 100 give X100, X500 and X1000; buildings use 10, 30 and 50, and helicopters 10, 15
	/// and 20, for the same rewards. A target outside these sets leaves the label as it was.
	/// </summary>
	void uprewartd(){
		if(FellingTreesIndexAims==10){
			TreesrewardText.text="X"+100;
		}else if(FellingTreesIndexAims==50){
			TreesrewardText.text="X"+500;
		}else if(FellingTreesIndexAims==100){
			TreesrewardText.text="X"+1000;
		}
		if(EnemyIndexAims==10){
			EnemyrewardText.text="X"+100;
		}else if(EnemyIndexAims==50){
			EnemyrewardText.text="X"+500;
		}else if(EnemyIndexAims==100){
			EnemyrewardText.text="X"+1000;
		}
		if(BuildingIndexAims==10){
			BuildingrewardText.text="X"+100;
		}else if(BuildingIndexAims==30){
			BuildingrewardText.text="X"+500;
		}else if(BuildingIndexAims==50){
			BuildingrewardText.text="X"+1000;
		}
		if(HelicopterIndexAims==10){
			HelicopterrewardText.text="X"+100;
		}else if(HelicopterIndexAims==15){
			HelicopterrewardText.text="X"+500;
		}else if(HelicopterIndexAims==20){
			HelicopterrewardText.text="X"+1000;
		}
	}
	
	// Use this for initialization
	void Start () {
		if(inis==null){
			inis=this;
		} 
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Shows the claim object when the count has reached the target and the final tier has not been
	/// claimed ("trueeisok" is not 1). For example, 12 trees against a target of 10 shows TreesOk,
	/// while 8 shows TreesOk_1. The other three Aims methods follow the same rule with their own
	/// keys.
	/// </summary>
	void TreesAims(){
		if (FellingTreesIndex >= FellingTreesIndexAims&&PlayerPrefs.GetInt("trueeisok") != 1) {
			TreesOk.SetActive (true);
			TreesOk_1.SetActive (false);
		} else {
			TreesOk.SetActive (false);
			TreesOk_1.SetActive (true);
		}
	}

	void EnemyAims(){
		if (EnemyIndex >= EnemyIndexAims&&PlayerPrefs.GetInt("Enemyisok") != 1) {
			EnemyOk.SetActive (true);
			EnemyOk_1.SetActive (false);
		} else {
			EnemyOk.SetActive (false);
			EnemyOk_1.SetActive (true);
		}
	}

	void BuildingAims(){
		if (BuildingIndex >= BuildingIndexAims&&PlayerPrefs.GetInt("Buildingisok") != 1) {
			BuildingOk.SetActive (true);
			Building_1.SetActive (false);
		} else {
			BuildingOk.SetActive (false);
			Building_1.SetActive (true);
		}
	}

	void HelicopterAims(){
		if (HelicopterIndex >= HelicopterIndexAims&&PlayerPrefs.GetInt("Helicopterisok") != 1) {
			HelicopterOk.SetActive (true);
			Helicopter_1.SetActive (false);
		} else {
			HelicopterOk.SetActive (false);
			Helicopter_1.SetActive (true);
		}
	}

	/// <summary>
	/// Claimable once the saved counter reaches 5 and OnOk(5) has not yet set PutongdoubleOK;
	/// leidian, zhiliao and huoyan repeat this rule with their own keys.
	/// </summary>
	void putong(){
		if (PlayerPrefs.GetInt ("OrdinaryIndex") >= 5&&PlayerPrefs.GetInt ("PutongdoubleOK")!=1) {
			PutongOk.SetActive (true);
			PutongOk1.SetActive (false);
		} else {
			PutongOk.SetActive (false);
			PutongOk1.SetActive (true);
		}
	}

	void leidian(){
		if (PlayerPrefs.GetInt ("QuantaoThunderIndex") >= 5&&PlayerPrefs.GetInt ("LeidoubleOK")!=1) {
			LeidianOk.SetActive (true);
			LeidianOk1.SetActive (false);
		} else {
			LeidianOk.SetActive (false);
			LeidianOk1.SetActive (true);
		}
	}

	void zhiliao(){
		if (PlayerPrefs.GetInt ("QuantaoTreatmentIndex") >= 5&&PlayerPrefs.GetInt ("ZhiliaodoubleOK")!=1) {
			ZhiliaoOk.SetActive (true);
			ZhiliaoOk1.SetActive (false);
		} else {
			ZhiliaoOk.SetActive (false);
			ZhiliaoOk1.SetActive (true);
		}
	}

	void huoyan(){
		if (PlayerPrefs.GetInt ("QuantaoFireIndex") >= 5&&PlayerPrefs.GetInt ("HuodoubleOK")!=1) {
			HuoyanOk.SetActive (true);
			HuoyanOk1.SetActive (false);
		} else {
			HuoyanOk.SetActive (false);
			HuoyanOk1.SetActive (true);
		}
	}

	/// <summary>
	/// The Aims methods decide whether a goal is met by showing or hiding the claim objects; OnOk
	/// pays the reward for the current target. Ids 1 to 4 are the tiered goals and 5 to 8 the fixed
	/// ones; any other id only refreshes the reward labels.
	/// </summary>
	public void OnOk(int id){
		if (id == 1) {
			// Tree tiers: at 10, pay 100 and move to 50; at 50, pay 500 and move to 100; at 100,
			// pay 1000, stay at 100 and set "trueeisok" so TreesAims never offers the claim again.
			// The tip index 1 to 3 matches the tier.
			if (FellingTreesIndexAims == 10) {
				FellingTreesIndexAims = 50;
				int coin=GameData.GetRewardCoin()+100;
				GameData.SetRewardCoin(coin);
				RewardTips(1);
			} else if (FellingTreesIndexAims == 50) {
				FellingTreesIndexAims = 100;
				int coin=GameData.GetRewardCoin()+500;
				GameData.SetRewardCoin(coin);
				RewardTips(2);
			} else if (FellingTreesIndexAims == 100) {
				FellingTreesIndexAims = 100;
				int coin=GameData.GetRewardCoin()+1000;
				GameData.SetRewardCoin(coin);
				PlayerPrefs.SetInt ("trueeisok", 1);
				RewardTips(3);
			}
			// Saving the target lets the next OnEnable resume at this tier. The label and
			// TreesAims are then redone, so with 12 trees and a new target of 50 the label reads
			// "12/50" and the claim object hides.
			PlayerPrefs.SetInt ("FellingTreesIndexAims", FellingTreesIndexAims);
			TreesText.text = FellingTreesIndex+"/"+FellingTreesIndexAims;
			Debug.Log ("树木完成");
			TreesAims ();
		} else if (id == 2) {
			if (EnemyIndexAims == 10) {
				EnemyIndexAims = 50;
				int coin=GameData.GetRewardCoin()+100;
				GameData.SetRewardCoin(coin);
				RewardTips(1);
			} else if (EnemyIndexAims == 50) {
				EnemyIndexAims = 100;
				int coin=GameData.GetRewardCoin()+500;
				GameData.SetRewardCoin(coin);
				RewardTips(2);
			} else if (EnemyIndexAims == 100) {
				EnemyIndexAims = 100;
				int coin=GameData.GetRewardCoin()+1000;
				GameData.SetRewardCoin(coin);
				PlayerPrefs.SetInt ("Enemyisok", 1);
				RewardTips(3);
			} 
			PlayerPrefs.SetInt ("EnemyIndexAims", EnemyIndexAims);
			EnemyText.text = EnemyIndex+"/"+EnemyIndexAims; 
			Debug.Log ("敌人完成");
			EnemyAims ();
		} else if (id == 3) {
			// Building tiers are 10, 30 and 50, with the same 100, 500 and 1000 rewards; at 50 the
			// target stays and "Buildingisok" ends the goal.
			if (BuildingIndexAims == 10) {
				BuildingIndexAims = 30;
				int coin=GameData.GetRewardCoin()+100;
				GameData.SetRewardCoin(coin);
				RewardTips(1);
			} else if (BuildingIndexAims == 30) {
				BuildingIndexAims = 50;
				int coin=GameData.GetRewardCoin()+500;
				GameData.SetRewardCoin(coin);
				RewardTips(2);
			} else if (BuildingIndexAims == 50) {
				int coin=GameData.GetRewardCoin()+1000;
				GameData.SetRewardCoin(coin);
				PlayerPrefs.SetInt ("Buildingisok", 1);
				RewardTips(3);
			}
			PlayerPrefs.SetInt ("BuildingIndexAims", BuildingIndexAims);
			BuildingText.text = BuildingIndex+"/"+BuildingIndexAims;
			Debug.Log ("建筑完成"+BuildingIndexAims);
			BuildingAims ();
		} else if (id == 4) {
			// Helicopter tiers are 10, 15 and 20; at 20 the target stays and "Helicopterisok" ends
			// the goal.
			if (HelicopterIndexAims == 10) {
				int coin=GameData.GetRewardCoin()+100;
				GameData.SetRewardCoin(coin);
				HelicopterIndexAims = 15;
				RewardTips(1);
			} else if (HelicopterIndexAims == 15) {
				int coin=GameData.GetRewardCoin()+500;
				GameData.SetRewardCoin(coin);
				HelicopterIndexAims = 20;
				RewardTips(2);
			} else if (HelicopterIndexAims == 20) {
				int coin=GameData.GetRewardCoin()+1000;
				GameData.SetRewardCoin(coin);
				PlayerPrefs.SetInt ("Helicopterisok", 1);
				RewardTips(3);
			} 
			PlayerPrefs.SetInt ("HelicopterIndexAims", HelicopterIndexAims);
			HelicopterText.text = HelicopterIndex+"/"+HelicopterIndexAims;
			Debug.Log ("直升机完成");
			HelicopterAims ();
		} else if (id==5) {
			// Fixed goals pay no coins. Each sets its ...double key and its ...doubleOK key; the
			// OK key is what putong and its siblings test, so the claim object stays hidden on
			// later enables.
			PlayerPrefs.SetInt ("Putongdouble",1);
			PlayerPrefs.SetInt ("PutongdoubleOK",1);
			PutongOk.SetActive (false);
			PutongOk1.SetActive (true);
		} else if(id==6){
			PlayerPrefs.SetInt ("Leidouble",1);
			PlayerPrefs.SetInt ("LeidoubleOK",1);
			LeidianOk.SetActive (false);
			LeidianOk1.SetActive (true);
		} else if(id==7){
			PlayerPrefs.SetInt ("Zhiliaodouble",1);
			PlayerPrefs.SetInt ("ZhiliaodoubleOK",1);
			ZhiliaoOk.SetActive (false);
			ZhiliaoOk1.SetActive (true);
		} else if(id==8){
			PlayerPrefs.SetInt ("Huodouble",1);
			PlayerPrefs.SetInt ("HuodoubleOK",1);
			HuoyanOk.SetActive (false);
			HuoyanOk1.SetActive (true);
		}
		// Refreshes the reward labels for the new target; for example, trees moving to 50 now read
		// X500.
		uprewartd ();
	}

	public void OnOk_1(int id){
		if (id == 1) {
			
		} 
	}

	/// <summary>
	/// Shows the tip for tier 1, 2 or 3 and schedules RewardTipsClose by name one second later; any
	/// other index shows nothing.
	/// </summary>
	void RewardTips(int index){
		if(index==1){
			RewardTipsIag.SetActive(true);
			Invoke("RewardTipsClose",1f);
		}else if(index==2){
			RewardTipsIag_1.SetActive(true);
			Invoke("RewardTipsClose",1f);
		}else if(index==3){
			RewardTipsIag_2.SetActive(true);
			Invoke("RewardTipsClose",1f);
		}
	}

	/// <summary>
	/// Hides every tip object, whichever one RewardTips showed.
	/// </summary>
	void RewardTipsClose(){
		RewardTipsIag.SetActive(false);
		RewardTipsIag_1.SetActive(false);
		RewardTipsIag_2.SetActive(false);
	}
}
