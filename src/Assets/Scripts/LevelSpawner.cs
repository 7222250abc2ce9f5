/*
 * Sets up the GamePlay level in Awake. It resets the shared Constants counters, then does one of
 * two things. If PlayerPrefs "shijian" is "1" (written by Menu.pohuai), it places the selected
 * character at a fixed point; otherwise it builds the level from a LevelDetails prefab under
 * Resources. During play, Update watches KillEverything.diduizhi and spawns an extra wave through
 * Pohuai each time it reaches 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelSpawner : MonoBehaviour {
	public static LevelSpawner Singleton = null;
	public GameObject[] Player;
	public GameObject Enemy;
	public GameObject Gangster;
	public GameObject EnemyJiangcha;
	public GameObject GangsterJiangcha;
	private LevelDetails levelDef ;
	private Hudscript hud;
	public GameObject finish;
	public int selectedLevel;
	public instructions ins;
	public GameObject Liftables;
	private GameObject Ambulance;
	private Transform AmbulanceEnemy;
	private Transform AmbulanceEnemy1;
	void Awake ()
        {
		hud = FindObjectOfType<Hudscript> ();
		
		Constants.levelComplete = false;
		Constants.isEscapeLevel = false;
		finish.SetActive (false);
		Constants.enemiesKilled = 0;
		Constants.totalEnemies = 0;
		// The first instance keeps Singleton; later ones do not replace it.
		if (Singleton == null) {
			Singleton = this;
		}

		if(PlayerPrefs.GetString ("shijian")=="1")
                {
                    Player[Constants.selectedCharacter].SetActive(true);
                    Player[Constants.selectedCharacter].transform.position = new Vector3(188.78f, 10.57f, -293.94f);
                }
                else
                {
                    Spawning();
                }
               
	}
	
	void Update ()
        {
		// The counter is reset after each wave, so every time it reaches 5, one wave spawns.
		if (KillEverything.diduizhi >= 5) {
			Debug.Log ("刷怪");
			Pohuai ();
			KillEverything.diduizhi = 0;
		}
	}
	void Pohuai()
	{
	
			// Uses the lvl21 definition whatever level is selected.
			levelDef = Resources.Load<GameObject>("LevelDetails/lvl"+21).GetComponent<LevelDetails>();
		
			int gangcount=0;
			foreach(GangstersData gg in levelDef.gangsters)
			{
			// Offsets grow by 3 per entry: the first gangster spawns 3 units along +x and -z from
			// the player, the second 6, and so on.
			gangcount+=3;
			
				GameObject gangster = Instantiate(GangsterJiangcha);
				gangster.transform.localPosition= new Vector3(Player[Constants.selectedCharacter].transform.localPosition.x+gangcount,Player[Constants.selectedCharacter].transform.localPosition.y,Player[Constants.selectedCharacter].transform.localPosition.z-gangcount);
				gangster.transform.rotation = gg.transform.rotation;
				gangster.GetComponent<HealthController> ().power = gg.health;

				gangster.name = "PEnemy" + gangcount.ToString ();
				gangster.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			
		}

	}
	void Spawning(){
		levelDef = Resources.Load<GameObject>("LevelDetails/lvl"+Constants.selectedLevel).GetComponent<LevelDetails>();
		// Levels 3–5 add a prefab through LoadLeve, which also sets totalEnemies with 10 extra;
		// other levels count only the listed enemies and gangsters.
		if (Constants.selectedLevel == 3) {
			LoadLeve ("3");;
		} else if (Constants.selectedLevel == 4) {
			LoadLeve ("4");
		} else if (Constants.selectedLevel == 5) {
			hud.building5.SetActive (true);
			LoadLeve ("5");
		} else {
			Constants.totalEnemies = levelDef.enemies.Length + levelDef.gangsters.Length;
		}
		Player[Constants.selectedCharacter].SetActive (true);
		Player[Constants.selectedCharacter].transform.position = levelDef.player.position;
		Player[Constants.selectedCharacter].transform.rotation = levelDef.player.rotation;
		hud.levelReward = levelDef.reward;
		// Bonus seconds stored under RoleTime extend the level timer; a missing key adds 0.
		hud.totalTime = levelDef.timer+ PlayerPrefs.GetInt ("RoleTime");

		foreach(EnemyData e in levelDef.enemies)
		{
			GameObject enemy = Instantiate(Enemy);
			enemy.transform.position = e.transform.position;
			enemy.transform.rotation = e.transform.rotation;
			enemy.GetComponent<HealthController> ().power = e.health;
			// In level 3, enemies start inactive under the ambulance's Enemy child, which LoadLeve
			// finds earlier, so LoadLeve must run before these loops.
			if (Constants.selectedLevel == 3) {
				enemy.GetComponent<EnemyAI> ().EnemyType = 1;
				enemy.gameObject.SetActive (false);
				enemy.transform.parent = AmbulanceEnemy;
			}
		}
		
		foreach(GangstersData g in levelDef.gangsters)
		{
			GameObject gangster = Instantiate(Gangster);
			gangster.transform.position = g.transform.position;
			gangster.transform.rotation = g.transform.rotation;
			gangster.GetComponent<HealthController> ().power = g.health;
			if (Constants.selectedLevel == 3) {
				gangster.GetComponent<EnemyAI> ().EnemyType = 1;
				gangster.gameObject.SetActive (false);
				gangster.transform.parent = AmbulanceEnemy1;
			}
		}
		// The finish marker, hidden in Awake, is shown only when the definition provides a finish
		// point.
		if (levelDef.finish != null)
		{
			finish.transform.position = levelDef.finish.position;
			finish.SetActive(true);
		}
		ins.mainString=levelDef.mainString;
	}
	void LoadLeve(string leve)
	{
		hud.TextBG1.SetActive (false);
		hud.Scene2Car.SetActive (false);
		// Loads the level prefab from Resources/Level by its number string.
		Ambulance = Instantiate (Resources.Load<GameObject>("Level/" + leve));
		Constants.totalEnemies = levelDef.enemies.Length + levelDef.gangsters.Length+10;

		if (leve == "3") {
				AmbulanceEnemy = Ambulance.transform.Find ("Enemy");
				AmbulanceEnemy1 = Ambulance.transform.Find ("Enemy1");
		} else if (leve == "4") {
			hud.building.SetActive (false);
			hud.Lvel4Image.SetActive (true);
		} else if (leve == "5") {
			
		}

	}
}
