/*
 * Runs the in-level HUD and much of the level flow as a singleton reached through inst. Start
 * picks one of two modes from the "shijian" pref. The timed mode starts the countdown coroutine.
 * The free mode shows NPCs and the guide, and restores ultimate glove effects. Update refreshes
 * counters and bars each frame, spawns enemies as the guilt value fills, and replays held attack
 * buttons. Button handlers drive attacks, car lifting, pausing and the end screens. Glove effects
 * and elf ownership are flagged in PlayerPrefs and coins live in GameData; every glove purchase
 * first calls quantaoDestroy to clear the previous effect and its flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class Hudscript : MonoBehaviour
{
	/// <summary>
	/// Length of the countdown in seconds; Timer counts remTime down from this, and the time bar
	/// fill is remTime divided by it.
	/// </summary>
	public float totalTime = 100f;

	/// <summary>
	/// Maximum health used as the divisor for the health bar fill in UpdateHealthBar.
	/// </summary>
	public float totalHealth_player = 100f;

	/// <summary>
	/// Found in Start; the lift and throw coroutines read carToBeLifted, liftCarParent and
	/// carTransform from it.
	/// </summary>
	private CarLift carLift;

	public GameObject pauseScreen;

	public GameObject levelFailedScreen;

	public GameObject levelCompleteScreen;

	public GameObject timesUpScreen;

	public AudioSource completeSound;

	public AudioSource failedSound;

	public AudioSource rewardSound;

	public AudioSource hitSound;

	public AudioSource clockTickingSound;

	public AudioSource heartBeatSound;

	public AudioSource buttonClickedSound;

	public AudioSource gameplaySound;

	public AudioSource FistSound;

	public GameObject gameplayUI;

	public GameObject controlFreakUI;

	public GameObject JoystickRegion;

	public GameObject TimebarBG;

	public GameObject TextBG1;

	public GameObject Timebg;

	public GameObject TextBg;

	public GameObject HPbg;

	public GameObject NPC;

	public GameObject JQNPC;

	public GameObject PropPanel;

	public GameObject xingxing;

	public GameObject xingxing1;

	public GameObject QuantaoPanel;

	public GameObject durableNumberPanel;

	public GameObject QuantaoPanelContent;

	public GameObject GuidePanel;

	public GameObject GuideObj;

	public GameObject MissionDetails;

	public GameObject DefensePanel;

	public GameObject DialogBoxPanel;

	public GameObject DialogBoxTipsPanel;

	public GameObject ThiefPos;

	public GameObject building;

	public GameObject building5;

	public GameObject Lvel4Image;

	public GameObject Lvel4Text;

	private Animator anim;

	[HideInInspector]
	public GameObject Player;

	public Image PlayerHealthBar;

	public Image timeBar;

	public Image ZuieBar;

	public Image BuildingBar;

	public Image BuildingBarBG;

	/// <summary>
	/// Seconds left in the countdown, decremented once per second by Timer.
	/// </summary>
	public float remTime;

	public Text No_of_enemies;

	public int reward;

	public int levelReward;

	public Text Xuie;

	public GameObject XuieBg;

	public Slider bar;

	/// <summary>
	/// Shared instance; Start assigns it only when it is still null, so the first HUD to start
	/// keeps it.
	/// </summary>
	public static Hudscript inst;

	/// <summary>
	/// Found by type in Start and not read anywhere in this class.
	/// </summary>
	private HealthController hud;

	/// <summary>
	/// Character component whose IsAnimEnd flag gates attacks: each attack sets it true, and no new
	/// attack starts until it is false again. Its LeftQuantao and RightQuantao transforms are where
	/// glove effects are attached.
	/// </summary>
	private ThirdPersonCharacter hud1;

	public static int Aggressivity = 1;

	public static int ID = 1;

	private bool orangeZ;

	public static int L_Arm_weapon;

	public static int R_Arm_weapon;

	public static int L_leg;

	public static int R_leg;

	/// <summary>
	/// Compared against BuildingIdenx in Buildingbar to drain the building bar.
	/// </summary>
	public static int AttackIdenx;

	public static int BuildingIdenx;

	private int PutongIndex;

	private int FireIndex;

	private int TreatmentIndex;

	private int ThunderIndex;

	/// <summary>
	/// Count of collected items; OnOK and OnClose(1) turn exactly 5 into the ultimate glove and
	/// reset it to 0.
	/// </summary>
	public static int SaidanCollect;

	/// <summary>
	/// Selection highlights for the shop; each selection method lights one index and switches off
	/// the others. The methods touch indices 0 to 7, or 0 to 8 for the IronMan elf.
	/// </summary>
	public GameObject[] SelectImage;

	public GameObject[] GuidePanelImage;

	public Text durableNumberText;

	public static int TrueDie;

	public bool TreeAttackBool;

	public bool TreeExplosion;

	public GameObject IronManNpc;

	public GameObject Scene2Car;

	public GameObject Scene3Car;

	public GameObject Scene4Car;

	public GameObject Scene2NPC;

	public GameObject Scene3NPC;

	public GameObject Scene4NPC;

	public GameObject ParkourObj;

	public GameObject DeathPanel;

	public GameObject ParkourTipsPanel;

	public Text CoinText;

	public bool IsBuilding;

	private int GuiltValueLvl = 1;

	private Vector3 worldPos;

	/// <summary>
	/// Not read or written anywhere in this class.
	/// </summary>
	private bool shexian;

	private AnimatorStateInfo animatorInfo;

	public bool specialAttackPressed;

	public GameObject LiftBtn;

	public GameObject ThrowBtn;

	public GameObject kickBtn;

	public GameObject punchBtn;

	/// <summary>
	/// Set while a car is held between OnLiftingPressed and the throw coroutine.
	/// </summary>
	public bool carIsLifted;

	/// <summary>
	/// Set by Paused and cleared by OnResumePressed; Timer only counts while it is false.
	/// </summary>
	private bool isPaused;

	/// <summary>
	/// Set by TimesUp so the time-up screen and sounds run at most once; Timer also checks it
	/// before ticking or ending the level.
	/// </summary>
	public bool isLevelEnd;

	public Text rewardText;

	private Sprite Tab3Img;

	public GameObject PropPanelImage;

	public GameObject PropPanelText;

	private int id;

	/// <summary>
	/// Current shop choice read by OnOKQuantao: 1 to 9 pick an item, and 999 marks an elf that is
	/// already owned, so nothing is bought.
	/// </summary>
	public static int quantaoID;

	private GameObject FireAsteroid;

	private GameObject FireAsteroid1;

	private GameObject AsteroidThunder;

	private GameObject AsteroidThunder1;

	private GameObject Treatment;

	private GameObject Treatment1;

	private GameObject putong;

	private GameObject putong1;

	private GameObject Armor;

	private GameObject zhongji;

	private GameObject zhongji1;

	/// <summary>
	/// Every elf spawned by a purchase or by the IronMan dialog is added here.
	/// </summary>
	public List<GameObject> ElvesList = new List<GameObject>();

	/// <summary>
	/// Glove durability counter, reset to 0 whenever the glove effects are cleared; quantaoDestroy
	/// shows it out of 150.
	/// </summary>
	public static float durableIndex;

	public static float hujiaIndex;

	public int SceneIndex = 1;

	/// <summary>
	/// Page of the guide panel, kept in 0 to 3 by OnGuideLift and OnGuideRight.
	/// </summary>
	private int GuideIndex;

	public GameObject MaskPanel;

	/// <summary>
	/// Button highlighted by Yindao; only id 1 assigns it (the kick button).
	/// </summary>
	private GameObject MaskObj;

	/// <summary>
	/// Pulsing copy of MaskObj made by Yindao; the kick handlers destroy it to end that guide step.
	/// </summary>
	private GameObject CopyObject;

	public bool Isfuhuo;

	private float Ping;

	/// <summary>
	/// Held state of the kick button; while true, Update keeps retriggering kicks through
	/// OnLongPress.
	/// </summary>
	private bool IsStart;

	/// <summary>
	/// Held state of the punch button, replayed the same way through OnLongPressBxing.
	/// </summary>
	private bool IsStartBxing;

	private float LastTime;

	private void Start()
	{
		// Clears the boss death flag that BlastBoosEnemy sets, so each level starts without it.
		PlayerPrefs.SetInt("LoadBlewBossDeath", 0);
		// Level 3 keeps the scene-2 car and NPC in their scene state; every other level switches
		// them on.
		if (Constants.selectedLevel != 3)
		{
			Scene2Car.SetActive(true);
			Scene2NPC.SetActive(true);
		}
		// Resets the persisted guilt level to 1 so escalation in Update starts again every level.
		PlayerPrefs.SetInt("GuiltValueLvl", GuiltValueLvl);
		SaidanCollect = 0;
		hud1 = UnityEngine.Object.FindObjectOfType<ThirdPersonCharacter>();
		hud = UnityEngine.Object.FindObjectOfType<HealthController>();
		// Must run before any other script reads Hudscript.inst.
		if (inst == null)
		{
			inst = this;
		}
		// Unlocks attacks, because every attack handler waits for IsAnimEnd to be false.
		hud1.IsAnimEnd = false;
		// Restores normal time, because LevelFailed and Paused leave timeScale at 0 when the scene
		// is reloaded.
		Time.timeScale = 1f;
		// Picks the spawned player by the selected character index; the animator below drives
		// every attack trigger.
		Player = UnityEngine.Object.FindObjectOfType<LevelSpawner>().Player[Constants.selectedCharacter];
		anim = Player.GetComponent<Animator>();
		// Any value other than "1" selects the timed mode: countdown, health and time panels, with
		// NPCs and the guide hidden.
		if (PlayerPrefs.GetString("shijian") != "1")
		{
			Android_Unity_Ads.TDData("进入游戏", "进入关卡模式：" + Constants.selectedMission + "-" + Constants.selectedLevel);
			Timebg.SetActive(true);
			TextBg.SetActive(true);
			HPbg.SetActive(true);
			StartCoroutine(UpdateTimerBarHandler());
			XuieBg.SetActive(false);
			NPC.SetActive(false);
			JQNPC.SetActive(false);
			xingxing.SetActive(false);
			xingxing1.SetActive(false);
			MissionDetails.SetActive(true);
			IronManNpc.SetActive(false);
			ThiefPos.SetActive(false);
		}
		else
		{
			// The first login in the free mode shows the guide once and stores the flag so it is
			// not shown again.
			if (PlayerPrefs.GetInt("Firstlogin") == 0)
			{
				GuideObj.SetActive(true);
				PlayerPrefs.SetInt("Firstlogin", 1);
			}
			else
			{
				GuideObj.SetActive(false);
			}
			MissionDetails.SetActive(false);
			gameplayUI.SetActive(true);
			controlFreakUI.SetActive(true);
			TextBg.SetActive(false);
			Timebg.SetActive(false);
			HPbg.SetActive(false);
			TimebarBG.SetActive(false);
			TextBG1.SetActive(false);
			NPC.SetActive(true);
			JQNPC.SetActive(true);
			xingxing.SetActive(true);
			xingxing1.SetActive(true);
			GuidePanel.SetActive(true);
			IronManNpc.SetActive(true);
			// Restores a persisted ultimate glove: "Ultimate" reattaches both effects and starts
			// healing, "3Ultimate" reattaches them without healing.
			if (PlayerPrefs.GetInt("Ultimate") == 1)
			{
				LoadUltimate(0);
				InvokeRepeating("AddBlood", 0f, 1f);
			}
			else if (PlayerPrefs.GetInt("3Ultimate") == 1)
			{
				Debug.Log("11");
				Load3Ultimate(0);
			}
		}
		rewardText.text = reward.ToString();
		carLift = UnityEngine.Object.FindObjectOfType<CarLift>();
		isLevelEnd = false;
		// A stored value of 0 is treated as unset and replaced by the default 0.5 for both the
		// camera and its slider.
		if (PlayerPrefs.GetFloat("CameraIndex") == 0f)
		{
			LayerBlankingDistance.ints.CameraIndex(0.5f);
			bar.value = 0.5f;
		}
		else
		{
			LayerBlankingDistance.ints.CameraIndex(PlayerPrefs.GetFloat("CameraIndex"));
			bar.value = PlayerPrefs.GetFloat("CameraIndex");
		}
		// Clears the persisted glove flags and durability, so glove effects do not carry into a
		// new level unless the ultimate path above restored them.
		destroyquantao();
		KillEverything.diduizhi_1 = 0f;
		KillEverything.diduizhi = 0f;
		// Elf ownership is reset each level, so the elf shop entries become buyable again.
		PlayerPrefs.SetInt("TreatmentElves", 0);
		PlayerPrefs.SetInt("AttackElves", 0);
		PlayerPrefs.SetInt("IronManElves", 0);
	}

	/// <summary>
	/// Drains the building bar as attacks accumulate: fill = 1 - AttackIdenx / BuildingIdenx. For
	/// example, 3 attacks out of 10 gives 0.7. It hides the bar's background only when the fill is
	/// exactly 1, that is, with no attacks counted.
	/// </summary>
	public void Buildingbar()
	{
		float attacks = AttackIdenx;
		BuildingBar.fillAmount = 1f - attacks / BuildingIdenx;
		if (BuildingBar.fillAmount == 1f)
		{
			BuildingBarBG.gameObject.SetActive(value: false);
		}
	}

	private void Update()
	{
		// Keyboard or controller punch, separate from the on-screen punch handlers.
		if (Input.GetButtonDown("Punch"))
		{
			anim.SetTrigger("punch");
		}
		No_of_enemies.text = ("敌人: " + Constants.enemiesKilled + "/" + Constants.totalEnemies).ToString();
		Buildingbar();
		Xuie.text = "罪恶值 " + KillEverything.diduizhi_1;
		float diduizhi_ = KillEverything.diduizhi_1;
		// The guilt bar fills over 10 points; for example, 4 points gives a fill of 0.4.
		ZuieBar.fillAmount = diduizhi_ / 10f;
		// Reaching 10 points raises the persisted guilt level by one. The level branches below
		// then spawn enemies and reset the points to 0, so each 10 points counts once.
		if (diduizhi_ >= 10f)
		{
			GuiltValueLvl = PlayerPrefs.GetInt("GuiltValueLvl") + 1;
			PlayerPrefs.SetInt("GuiltValueLvl", GuiltValueLvl);
			Debug.Log("犯罪等级" + PlayerPrefs.GetInt("GuiltValueLvl"));
		}
		// Level 2 sets the guilt icon every frame and, when the bar is full, sends 1 or 2
		// helicopters, but only when JumpH is exactly 30.
		if (PlayerPrefs.GetInt("GuiltValueLvl") == 2)
		{
			TipsPanel(bo: true, "UI/", "Z2", 2);
			if (diduizhi_ >= 10f)
			{
				if (PlayerPrefs.GetFloat("JumpH") == 30f)
				{
					Helicopter(UnityEngine.Random.Range(1, 3));
				}
				KillEverything.diduizhi_1 = 0f;
			}
		}
		else if (PlayerPrefs.GetInt("GuiltValueLvl") == 3)
		{
			// Level 3 adds 1 or 2 zombies beside the player, and the same number of helicopters
			// when JumpH is 30.
			TipsPanel(bo: true, "UI/", "Z3", 2);
			if (diduizhi_ >= 10f)
			{
				int spawnCount = UnityEngine.Random.Range(1, 3);
				BlastEnemy(spawnCount);
				if (PlayerPrefs.GetFloat("JumpH") == 30f)
				{
					Helicopter(spawnCount);
				}
				KillEverything.diduizhi_1 = 0f;
			}
		}
		else if (PlayerPrefs.GetInt("GuiltValueLvl") > 3 && diduizhi_ >= 10f)
		{
			int enemyCount = UnityEngine.Random.Range(2, 4);
			int helicopterCount = UnityEngine.Random.Range(1, 2);
			BlastEnemy(enemyCount);
			if (PlayerPrefs.GetFloat("JumpH") == 30f)
			{
				Helicopter(helicopterCount);
			}
			KillEverything.diduizhi_1 = 0f;
		}
		// While the pause screen is open, the camera slider applies live and is saved, so Start
		// can restore it next level.
		if (pauseScreen.activeInHierarchy)
		{
			LayerBlankingDistance.ints.CameraIndex(bar.value);
			PlayerPrefs.SetFloat("CameraIndex", bar.value);
		}
		rewardText.text = GameData.GetRewardCoin().ToString();
		// Hiding the gameplay UI clears both held-button flags, so a press held through a pause or
		// end screen does not keep attacking.
		if (!gameplayUI.activeSelf)
		{
			IsStart = false;
			IsStartBxing = false;
		}
		OnLongPress();
		OnLongPressBxing();
	}

	/// <summary>
	/// Sets the playback speed of one named clip on a legacy Animation component. A null component
	/// returns early, and a clip name that is missing returns a null state that the if skips.
	/// </summary>
	public void SetAnimationSpeed(Animation ani, string name, float speed)
	{
		Debug.Log(ani);
		if (null == ani)
		{
			return;
		}
		AnimationState state = ani[name];
		if (state)
		{
			state.speed = speed;
		}
	}

	/// <summary>
	/// Plays a left or right punch with equal chance, and sets IsAnimEnd first so repeated taps are
	/// ignored until the character clears it.
	/// </summary>
	public void OnPunchPress()
	{
		if (!hud1.IsAnimEnd)
		{
			hud1.IsAnimEnd = true;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				anim.SetTrigger("punchL");
			}
			else
			{
				anim.SetTrigger("punchR");
			}
		}
	}

	/// <summary>
	/// Any kick also ends the kick-button guide step by removing the pulsing copy, hiding the mask
	/// and giving back the joystick.
	/// </summary>
	public void OnKickPressed()
	{
		if (CopyObject != null)
		{
			UnityEngine.Object.Destroy(CopyObject);
		}
		if (MaskPanel.activeSelf)
		{
			MaskPanel.SetActive(value: false);
			JoystickRegion.SetActive(value: true);
		}
		if (!hud1.IsAnimEnd)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				anim.SetTrigger("kickL");
			}
			else
			{
				anim.SetTrigger("kickR");
			}
			hud1.IsAnimEnd = true;
		}
	}

	public void OnSpecialAttackPressed()
	{
		anim.SetTrigger("SpecialAttack");
		specialAttackPressed = true;
	}

	/// <summary>
	/// Starts a lift on the car found by CarLift. Turning off the car's collider, and then kick and
	/// punch, keeps the held car from being hit or used in another attack until it is thrown.
	/// </summary>
	public void OnLiftingPressed()
	{
		anim.SetBool("isLifting", value: true);
		LiftBtn.SetActive(value: false);
		carIsLifted = true;
		carLift.carToBeLifted.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(LiftingWait());
		kickBtn.SetActive(value: false);
		punchBtn.SetActive(value: false);
	}

	/// <summary>
	/// Waits 1 second for the lift animation, then makes the car kinematic, parents it to the lift
	/// holder and snaps it to carTransform before the throw button is shown.
	/// </summary>
	private IEnumerator LiftingWait()
	{
		yield return new WaitForSeconds(1f);
		// Child 1 of the car holds a second collider, which is also turned off while the car is
		// carried.
		carLift.carToBeLifted.transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;
		carLift.carToBeLifted.GetComponent<Rigidbody>().isKinematic = true;
		carLift.carToBeLifted.transform.SetParent(carLift.liftCarParent.transform);
		carLift.carToBeLifted.transform.position = carLift.carTransform.position;
		carLift.carToBeLifted.transform.rotation = carLift.carTransform.rotation;
		ThrowBtn.SetActive(value: true);
	}

	public void OnThrowPressed()
	{
		anim.SetTrigger("Throw");
		anim.SetBool("isLifting", value: false);
		ThrowBtn.SetActive(value: false);
		kickBtn.SetActive(value: true);
		punchBtn.SetActive(value: true);
		StartCoroutine(carThrowWait());
	}

	/// <summary>
	/// Releases the car 0.3 s into the throw animation. The carTransform collider stays on for 0.3
	/// s after release, and the enemyKiller collider is turned off after another 1.5 s, so the full
	/// sequence lasts 2.1 s.
	/// </summary>
	private IEnumerator carThrowWait()
	{
		yield return new WaitForSeconds(0.3f);
		carLift.carToBeLifted.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
		carLift.carToBeLifted.GetComponent<Rigidbody>().isKinematic = false;
		carLift.carToBeLifted.transform.parent = null;
		carLift.carTransform.GetComponent<BoxCollider>().enabled = true;
		carLift.carToBeLifted.GetComponent<ThrowingCarModule>().thisCarIsThrown = true;
		carIsLifted = false;
		yield return new WaitForSeconds(0.3f);
		carLift.carTransform.GetComponent<BoxCollider>().enabled = false;
		yield return new WaitForSeconds(1.5f);
		carLift.carToBeLifted.GetComponent<ThrowingCarModule>().enemyKiller.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Ends the level as a win: stops gameplay audio, swaps to the complete screen, shows an
	/// interstitial unless PaymentSuccess is "100", posts the coin total, and unlocks progress.
	/// </summary>
	public void LevelComplete()
	{
		completeSound.Play();
		gameplaySound.Stop();
		clockTickingSound.Stop();
		heartBeatSound.Stop();
		DisplayGameplayUI(value: false);
		levelCompleteScreen.SetActive(value: true);
		if (PlayerPrefs.GetString("PaymentSuccess") != "100")
		{
			Android_Unity_Ads.ChaPing_Id = 1000;
			Android_Unity_Ads.ChaPingShow();
			Debug.Log("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
		Debug.Log("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		postScore(GameData.GetRewardCoin());
		Android_Unity_Ads.onCompleted("成功" + Constants.selectedLevel);
		// Only beating the highest unlocked level unlocks the next one, so replaying an older
		// level changes nothing.
		if (Constants.selectedLevel == GameData.GetCurrentLevel())
		{
			GameData.SetCurrentLevel(GameData.GetCurrentLevel() + 1);
		}
		// Checked after the increment. For example, beating level 4 while at level 4 makes the
		// current level 5, and 5 % 5 == 0 advances the mission when the selected mission is the
		// current one.
		if (GameData.GetCurrentLevel() % 5 == 0 && Constants.selectedMission == GameData.GetCurrentMission())
		{
			GameData.SetCurrentMission(GameData.GetCurrentMission() + 1);
		}
	}

	/// <summary>
	/// Unlike TimesUp, this stops time by setting timeScale to 0, and it has no isLevelEnd guard.
	/// </summary>
	public void LevelFailed()
	{
		failedSound.Play();
		gameplaySound.Stop();
		clockTickingSound.Stop();
		heartBeatSound.Stop();
		DisplayGameplayUI(value: false);
		levelFailedScreen.SetActive(value: true);
		if (PlayerPrefs.GetString("PaymentSuccess") != "100")
		{
			Android_Unity_Ads.ChaPing_Id = 1000;
			Android_Unity_Ads.ChaPingShow();
			Debug.Log("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
		Time.timeScale = 0f;
	}

	public void TimesUp()
	{
		if (!isLevelEnd)
		{
			gameplaySound.Stop();
			clockTickingSound.Stop();
			heartBeatSound.Stop();
			failedSound.Play();
			DisplayGameplayUI(value: false);
			timesUpScreen.SetActive(value: true);
			isLevelEnd = true;
		}
	}

	/// <summary>
	/// Sets timeScale to 0 and isPaused, which Timer checks. OnResumePressed undoes both.
	/// </summary>
	public void Paused()
	{
		pauseScreen.SetActive(value: true);
		Android_Unity_Ads.HengFuClose(1);
		if (PlayerPrefs.GetString("PaymentSuccess") != "100")
		{
			Android_Unity_Ads.ChaPing_Id = 1000;
			Android_Unity_Ads.ChaPingShow();
			Debug.Log("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
		buttonClickedSound.Play();
		Time.timeScale = 0f;
		DisplayGameplayUI(value: false);
		isPaused = true;
	}

	/// <summary>
	/// Restores time before reloading, since a paused or failed level left timeScale at 0.
	/// </summary>
	public void OnRestartPressed()
	{
		Time.timeScale = 1f;
		buttonClickedSound.Play();
		SceneManager.LoadScene("LoadingScene");
	}

	public void OnMenuPressed()
	{
		buttonClickedSound.Play();
		Time.timeScale = 1f;
		SceneManager.LoadScene("MenuScene");
	}

	public void OnResumePressed()
	{
		buttonClickedSound.Play();
		Time.timeScale = 1f;
		pauseScreen.SetActive(value: false);
		DisplayGameplayUI(value: true);
		isPaused = false;
	}

	public void OnNextPressed()
	{
		buttonClickedSound.Play();
		// Both branches of this expression give false, so reload always ends up false.
		Android_Unity_Ads.reload = ((!Android_Unity_Ads.reload) ? Android_Unity_Ads.reload : (!Android_Unity_Ads.reload));
		// The level number is capped at 20; at 20 the GamePlay scene is loaded again with the same
		// level.
		if (Constants.selectedLevel < 20)
		{
			Constants.selectedLevel++;
			Debug.Log(Constants.selectedLevel);
			Android_Unity_Ads.onBegin("进入" + Constants.selectedLevel);
		}
		SceneManager.LoadSceneAsync("GamePlay");
	}

	public void DisplayGameplayUI(bool value)
	{
		if (value)
		{
			controlFreakUI.SetActive(value: true);
			gameplayUI.SetActive(value: true);
		}
		else
		{
			controlFreakUI.SetActive(value: false);
			gameplayUI.SetActive(value: false);
		}
	}

	/// <summary>
	/// Writes the health into the player's HealthController as well as the bar. The hit sound plays
	/// on every call, including each second of AddBlood healing. The heartbeat plays only for 0
	/// &lt; health &lt; 30.
	/// </summary>
	public void UpdateHealthBar(float currentHealth)
	{
		Player.GetComponent<HealthController>().power = currentHealth;
		PlayerHealthBar.fillAmount = currentHealth / totalHealth_player;
		hitSound.Play();
		if (currentHealth < 30f && currentHealth > 0f)
		{
			heartBeatSound.Play();
		}
		else
		{
			heartBeatSound.Stop();
		}
	}

	/// <summary>
	/// Starts Timer one second after Start, through this wrapper coroutine.
	/// </summary>
	public IEnumerator UpdateTimerBarHandler()
	{
		yield return new WaitForSeconds(1f);
		StartCoroutine(Timer());
	}

	public void UpdateTimerBar(float time)
	{
		timeBar.fillAmount = time / totalTime;
	}

	/// <summary>
	/// Counts remTime down once per second from totalTime. The clock ticks while 0 &lt; remTime
	/// &lt; 10. At 0, if the level has not ended, it deals 100 damage to the player, waits 2
	/// seconds and shows the time-up screen.
	/// </summary>
	private IEnumerator Timer()
	{
		remTime = totalTime;
		while (remTime > 0f)
		{
			if (!isPaused)
			{
				yield return new WaitForSeconds(1f);
				remTime -= 1f;
				UpdateTimerBar(remTime);
				if (remTime < 10f && remTime > 0f)
				{
					if (!isLevelEnd)
					{
						clockTickingSound.Play();
					}
				}
				else
				{
					clockTickingSound.Stop();
				}
			}
		}
		if (remTime <= 0f && !isLevelEnd)
		{
			clockTickingSound.Stop();
			Player.GetComponent<HealthController>().HealthDeduct(100f, string.Empty);
			Debug.Log("2");
			yield return new WaitForSeconds(2f);
			TimesUp();
		}
	}

	/// <summary>
	/// Reports the score only for an authenticated local user; the callback only logs the result.
	/// </summary>
	public void postScore(int score)
	{
		Debug.LogError("leaderboard working");
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(score, "LEADERBOARD_ID", delegate(bool success)
			{
				if (success)
				{
					Debug.Log("Score post Success");
				}
				else
				{
					Debug.Log("Score post Failed");
				}
			});
		}
	}

	public void UpdateScore()
	{
		rewardSound.Play();
		rewardText.text = reward.ToString();
	}

	/// <summary>
	/// ID 1 shows the prop panel with the sprite loaded from imgLujing + imgName, and shows text as
	/// "text/5" when text is not empty. ID 2 only swaps the guilt icon. Any other ID only loads the
	/// sprite.
	/// </summary>
	public void TipsPanel(bool bo, string imgLujing, string imgName, int ID, string text = "")
	{
		id = ID;
		Tab3Img = Resources.Load(imgLujing + imgName, typeof(Sprite)) as Sprite;
		if (ID == 1)
		{
			if (bo)
			{
				PropPanel.SetActive(bo);
				PropPanelImage.GetComponent<Image>().sprite = Tab3Img;
			}
			if (text != string.Empty)
			{
				PropPanelText.GetComponent<Text>().text = text + "/5";
			}
		}
		else if (ID == 2)
		{
			XuieBg.GetComponent<Image>().sprite = Tab3Img;
		}
	}

	/// <summary>
	/// When all 5 items are collected, confirming replaces the current glove with the ultimate
	/// glove. UltimateIndex is set after LoadUltimate, because its quantaoDestroy resets that flag
	/// to 0.
	/// </summary>
	public void OnOK()
	{
		PropPanel.SetActive(value: false);
		if (SaidanCollect == 5)
		{
			quantaoDestroy();
			LoadUltimate(1);
			PlayerPrefs.SetInt("UltimateIndex", 1);
			SaidanCollect = 0;
		}
	}

	/// <summary>
	/// j 1 closes the prop panel with the same conversion as OnOK, j 2 closes the shop panel, and
	/// any other value does nothing.
	/// </summary>
	public void OnClose(int j)
	{
		if (j == 1)
		{
			PropPanel.SetActive(value: false);
			if (SaidanCollect == 5)
			{
				quantaoDestroy();
				LoadUltimate(1);
				PlayerPrefs.SetInt("UltimateIndex", 1);
				SaidanCollect = 0;
			}
		}
		else if (j == 2)
		{
			QuantaoPanel.SetActive(value: false);
		}
	}

	/// <summary>
	/// Attaches the ultimate effect to both fists and starts healing 1 point per second. Index 1
	/// first clears the current glove; Start passes 0 because the level has just cleared the flags.
	/// </summary>
	public void LoadUltimate(int index)
	{
		if (index == 1)
		{
			quantaoDestroy();
		}
		for (int i = 0; i < 2; i++)
		{
			if (i == 0)
			{
				zhongji = UnityEngine.Object.Instantiate(Resources.Load("Effects/zhongji")) as GameObject;
				zhongji.transform.parent = hud1.LeftQuantao.transform;
				zhongji.transform.localPosition = new Vector3(0f, 0f, 0f);
				zhongji.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				zhongji.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			else
			{
				zhongji1 = UnityEngine.Object.Instantiate(Resources.Load("Effects/zhongji1")) as GameObject;
				zhongji1.transform.parent = hud1.RightQuantao.transform;
				zhongji1.transform.localPosition = new Vector3(0f, 0f, 0f);
				zhongji1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				zhongji1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
		}
		InvokeRepeating("AddBlood", 0f, 1f);
	}

	/// <summary>
	/// Same attachment as LoadUltimate, but both fists use the "Effects/zhongji" prefab and no
	/// healing is started.
	/// </summary>
	public void Load3Ultimate(int index)
	{
		if (index == 1)
		{
			quantaoDestroy();
		}
		for (int i = 0; i < 2; i++)
		{
			if (i == 0)
			{
				zhongji = UnityEngine.Object.Instantiate(Resources.Load("Effects/zhongji")) as GameObject;
				zhongji.transform.parent = hud1.LeftQuantao.transform;
				zhongji.transform.localPosition = new Vector3(0f, 0f, 0f);
				zhongji.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				zhongji.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			else
			{
				zhongji1 = UnityEngine.Object.Instantiate(Resources.Load("Effects/zhongji")) as GameObject;
				zhongji1.transform.parent = hud1.RightQuantao.transform;
				zhongji1.transform.localPosition = new Vector3(0f, 0f, 0f);
				zhongji1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				zhongji1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
		}
	}

	private void HpClose()
	{
		Player.GetComponent<HealthController>().HPobj.SetActive(value: false);
	}

	/// <summary>
	/// Spawns j helicopters at one fixed world position; j of 0 or less spawns none.
	/// </summary>
	private void Helicopter(int j)
	{
		for (int i = 0; i < j; i++)
		{
			GameObject helicopter = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Helicopter/Helicopter"));
			helicopter.transform.position = new Vector3(45.97f, 78.45f, -348.4f);
			helicopter.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Each zombie appears 50 units along +x from the player, at the player's height and depth.
	/// </summary>
	private void BlastEnemy(int j)
	{
		for (int i = 0; i < j; i++)
		{
			GameObject zombie = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Enemy/zombie"));
			zombie.transform.position = new Vector3(Player.transform.position.x + 50f, Player.transform.position.y, Player.transform.position.z);
			zombie.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Spawns the zombie prefab as a boss, scaled by 10 with EnemyType 8. SceneIndex 1 to 3 picks
	/// its position, and any other value leaves the prefab's own position. It also sets the prefs
	/// that track whether this boss has died.
	/// </summary>
	private void BlastBoosEnemy()
	{
		GameObject boss = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Enemy/zombie"));
		switch (SceneIndex)
		{
		case 1:
			boss.transform.position = new Vector3(159.1f, 10.9f, -291.1f);
			break;
		case 2:
			boss.transform.position = new Vector3(159.1f, 10.9f, -876.1f);
			break;
		case 3:
			boss.transform.position = new Vector3(159.1f, 10.9f, 282.1f);
			break;
		}
		boss.transform.localScale = new Vector3(10f, 10f, 10f);
		boss.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		boss.GetComponent<CapsuleCollider>().enabled = true;
		boss.GetComponent<BoxCollider>().enabled = false;
		boss.GetComponent<EnemyAiNew>().EnemyType = 8;
		PlayerPrefs.SetInt("LoadBlewBossDeath", 1);
		PlayerPrefs.SetInt("BlewBossDeath", 0);
	}

	/// <summary>
	/// Each shop selector sets quantaoID and lights one highlight. This one maps to id 1, highlight
	/// 0; the others map as 2 to 1, 3 to 5, 4 to 4, 5 to 2, 6 to 3, 7 to 6, 8 to 7 and 9 to 8.
	/// </summary>
	public void Zhiliao()
	{
		quantaoID = 1;
		for (int i = 0; i < 8; i++)
		{
			if (i == 0)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void QuantaoPutong()
	{
		quantaoID = 2;
		for (int i = 0; i < 8; i++)
		{
			if (i == 1)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void QuantaoFire()
	{
		quantaoID = 3;
		for (int i = 0; i < 8; i++)
		{
			if (i == 5)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void QuantaoTreatment()
	{
		quantaoID = 4;
		for (int i = 0; i < 8; i++)
		{
			if (i == 4)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void QuantaoThunder()
	{
		quantaoID = 5;
		for (int i = 0; i < 8; i++)
		{
			if (i == 2)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void QuantaoArmor()
	{
		quantaoID = 6;
		for (int i = 0; i < 8; i++)
		{
			if (i == 3)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// If the attack elf is already owned, this marks the choice as 999 so OnOKQuantao buys
	/// nothing, and leaves the highlights as they were.
	/// </summary>
	public void OnAttackElves()
	{
		if (PlayerPrefs.GetInt("AttackElves") == 1)
		{
			quantaoID = 999;
			return;
		}
		quantaoID = 7;
		for (int i = 0; i < 8; i++)
		{
			if (i == 6)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void OnTreatmentElves()
	{
		if (PlayerPrefs.GetInt("TreatmentElves") == 1)
		{
			quantaoID = 999;
			return;
		}
		quantaoID = 8;
		for (int i = 0; i < 8; i++)
		{
			if (i == 7)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	public void OnIronManElves()
	{
		if (PlayerPrefs.GetInt("IronManElves") == 1)
		{
			quantaoID = 999;
			return;
		}
		quantaoID = 9;
		for (int i = 0; i < 9; i++)
		{
			if (i == 8)
			{
				SelectImage[i].SetActive(value: true);
			}
			else
			{
				SelectImage[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Buys the chosen item only when the balance covers its price: heal 100, normal glove 100,
	/// fire 1000, treatment 700, thunder 500, armor 600, and elves 200, 500 or 5000. A purchase the
	/// player cannot afford changes nothing and leaves the panel open.
	/// </summary>
	public void OnOKQuantao()
	{
		if (quantaoID == 1)
		{
			if (GameData.GetRewardCoin() >= 100)
			{
				Debug.Log("售货机");
				// Healing: full health stays at 100, 50 to 99 becomes 100, and below 50 gains 50
				// (for example, 30 becomes 80).
				if (Player.GetComponent<HealthController>().power == 100f)
				{
					Player.GetComponent<HealthController>().power = 100f;
				}
				else if (Player.GetComponent<HealthController>().power < 100f && Player.GetComponent<HealthController>().power >= 50f)
				{
					Player.GetComponent<HealthController>().power = 100f;
				}
				else if (Player.GetComponent<HealthController>().power < 50f)
				{
					Player.GetComponent<HealthController>().power += 50f;
				}
				Player.GetComponent<HealthController>().HPobj.SetActive(value: true);
				int value = GameData.GetRewardCoin() - 100;
				GameData.SetRewardCoin(value);
				// The health overlay shown above is hidden again two seconds later by HpClose.
				Invoke("HpClose", 2f);
				UpdateHealthBar(Player.GetComponent<HealthController>().power);
				QuantaoPanel.SetActive(value: false);
			}
		}
		else if (quantaoID == 2)
		{
			if (GameData.GetRewardCoin() >= 100)
			{
				// Clears the old glove first, so its prefs flag is reset before this glove's flag
				// is set below.
				quantaoDestroy();
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 100);
				for (int i = 0; i < 2; i++)
				{
					if (i == 0)
					{
						putong = UnityEngine.Object.Instantiate(Resources.Load("Effects/putong")) as GameObject;
						putong.transform.parent = hud1.LeftQuantao.transform;
						putong.transform.localPosition = new Vector3(0f, 0f, 0f);
						putong.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
						putong.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					}
					else
					{
						putong1 = UnityEngine.Object.Instantiate(Resources.Load("Effects/putong")) as GameObject;
						putong1.transform.parent = hud1.RightQuantao.transform;
						putong1.transform.localPosition = new Vector3(0f, 0f, 0f);
						putong1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
						putong1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					}
				}
				PlayerPrefs.SetInt("Ordinary", 1);
				// Counts purchases of this glove in a persisted counter that is incremented on
				// each purchase.
				PutongIndex = PlayerPrefs.GetInt("OrdinaryIndex") + 1;
				PlayerPrefs.SetInt("OrdinaryIndex", PutongIndex);
				QuantaoPanel.SetActive(value: false);
			}
		}
		else if (quantaoID == 3)
		{
			if (GameData.GetRewardCoin() >= 1000)
			{
				quantaoDestroy();
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 1000);
				for (int j = 0; j < 2; j++)
				{
					if (j == 0)
					{
						FireAsteroid = UnityEngine.Object.Instantiate(Resources.Load("Effects/Huo")) as GameObject;
						FireAsteroid.transform.parent = hud1.LeftQuantao.transform;
						FireAsteroid.transform.localPosition = new Vector3(0f, 0f, 0f);
						FireAsteroid.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
						FireAsteroid.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					else
					{
						FireAsteroid1 = UnityEngine.Object.Instantiate(Resources.Load("Effects/Huo")) as GameObject;
						FireAsteroid1.transform.parent = hud1.RightQuantao.transform;
						FireAsteroid1.transform.localPosition = new Vector3(0f, 0f, 0f);
						FireAsteroid1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
						FireAsteroid1.transform.localScale = new Vector3(1f, 1f, 1f);
					}
				}
				PlayerPrefs.SetInt("QuantaoFire", 1);
				FireIndex = PlayerPrefs.GetInt("QuantaoFireIndex") + 1;
				PlayerPrefs.SetInt("QuantaoFireIndex", FireIndex);
				QuantaoPanel.SetActive(value: false);
			}
		}
		else if (quantaoID == 4)
		{
			if (GameData.GetRewardCoin() >= 700)
			{
				quantaoDestroy();
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 700);
				for (int k = 0; k < 2; k++)
				{
					if (k == 0)
					{
						Treatment = UnityEngine.Object.Instantiate(Resources.Load("Effects/Zhiliao")) as GameObject;
						Treatment.transform.parent = hud1.LeftQuantao.transform;
						Treatment.transform.localPosition = new Vector3(0f, 0f, 0f);
						Treatment.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
						Treatment.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}
					else
					{
						Treatment1 = UnityEngine.Object.Instantiate(Resources.Load("Effects/Zhiliao")) as GameObject;
						Treatment1.transform.parent = hud1.RightQuantao.transform;
						Treatment1.transform.localPosition = new Vector3(0f, 0f, 0f);
						Treatment1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
						Treatment1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}
				}
				PlayerPrefs.SetInt("QuantaoTreatment", 1);
				// The treatment glove heals 1 point per second until quantaoDestroy cancels
				// AddBlood.
				InvokeRepeating("AddBlood", 0f, 1f);
				TreatmentIndex = PlayerPrefs.GetInt("QuantaoTreatmentIndex") + 1;
				PlayerPrefs.SetInt("QuantaoTreatmentIndex", TreatmentIndex);
				QuantaoPanel.SetActive(value: false);
			}
		}
		else if (quantaoID == 5)
		{
			if (GameData.GetRewardCoin() >= 500)
			{
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 500);
				ThunderQuantao();
				ThunderIndex = PlayerPrefs.GetInt("QuantaoThunderIndex") + 1;
				PlayerPrefs.SetInt("QuantaoThunderIndex", ThunderIndex);
				QuantaoPanel.SetActive(value: false);
			}
		}
		else if (quantaoID == 6)
		{
			if (GameData.GetRewardCoin() >= 600)
			{
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 600);
				quantaoDestroy();
				Armor = UnityEngine.Object.Instantiate(Resources.Load("Effects/hudun")) as GameObject;
				// The armor is attached to the character body 1.5 units up, not to the fists.
				Armor.transform.parent = ((Component)hud1).gameObject.transform;
				Armor.transform.localPosition = new Vector3(0f, 1.5f, 0f);
				Armor.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				PlayerPrefs.SetInt("QuantaoArmor", 1);
				// The armor count reuses the ThunderIndex field but is stored under its own key.
				ThunderIndex = PlayerPrefs.GetInt("QuantaoArmorIndex") + 1;
				PlayerPrefs.SetInt("QuantaoArmorIndex", ThunderIndex);
				QuantaoPanel.SetActive(value: false);
			}
		}
		else if (quantaoID == 7)
		{
			if (GameData.GetRewardCoin() >= 200)
			{
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 200);
				// Setting 999 right after the purchase blocks a second confirm from buying the
				// same elf again.
				quantaoID = 999;
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Elves/AttackElves"));
				// Elves spawn at this HUD object's position, not at the player's.
				gameObject.transform.position = ((Component)this).gameObject.transform.position;
				ElvesList.Add(gameObject);
				PlayerPrefs.SetInt("AttackElves", 1);
			}
		}
		else if (quantaoID == 8)
		{
			if (GameData.GetRewardCoin() >= 500)
			{
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 500);
				quantaoID = 999;
				GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Elves/TreatmentElves"));
				gameObject2.transform.position = ((Component)this).gameObject.transform.position;
				ElvesList.Add(gameObject2);
				PlayerPrefs.SetInt("TreatmentElves", 1);
			}
		}
		else if (quantaoID == 9)
		{
			if (GameData.GetRewardCoin() >= 5000)
			{
				GameData.SetRewardCoin(GameData.GetRewardCoin() - 5000);
				quantaoID = 999;
				GameObject gameObject3 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Elves/IronMan"));
				gameObject3.GetComponent<Elves>().ElvesType = 3;
				gameObject3.transform.position = ((Component)this).gameObject.transform.position;
				ElvesList.Add(gameObject3);
				PlayerPrefs.SetInt("IronManElves", 1);
			}
		}
		else if (quantaoID == 999)
		{
			Debug.Log("已拥有小精灵 无法购买");
		}
	}

	/// <summary>
	/// Attaches the thunder effect to both fists. quantaoDestroy runs first because it clears every
	/// glove flag, including QuantaoThunder, which is then set back to 1.
	/// </summary>
	public void ThunderQuantao()
	{
		quantaoDestroy();
		for (int i = 0; i < 2; i++)
		{
			if (i == 0)
			{
				AsteroidThunder = UnityEngine.Object.Instantiate(Resources.Load("Effects/Lei")) as GameObject;
				AsteroidThunder.transform.parent = hud1.LeftQuantao.transform;
				AsteroidThunder.transform.localPosition = new Vector3(0f, 0f, 0f);
				AsteroidThunder.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				AsteroidThunder.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			else
			{
				AsteroidThunder1 = UnityEngine.Object.Instantiate(Resources.Load("Effects/Lei")) as GameObject;
				AsteroidThunder1.transform.parent = hud1.RightQuantao.transform;
				AsteroidThunder1.transform.localPosition = new Vector3(0f, 0f, 0f);
				AsteroidThunder1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				AsteroidThunder1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
		}
		PlayerPrefs.SetInt("QuantaoThunder", 1);
	}

	/// <summary>
	/// Removes every glove effect that exists and resets durability to 0/150 along with the
	/// persisted glove flags. Healing is cancelled only if a treatment or ultimate effect was
	/// present.
	/// </summary>
	public void quantaoDestroy()
	{
		durableIndex = 0f;
		durableNumberText.text = durableIndex + "/150";
		destroyquantao();
		if (FireAsteroid1 != null)
		{
			UnityEngine.Object.Destroy(FireAsteroid1);
		}
		if (AsteroidThunder1 != null)
		{
			UnityEngine.Object.Destroy(AsteroidThunder1);
		}
		if (FireAsteroid != null)
		{
			UnityEngine.Object.Destroy(FireAsteroid);
		}
		if (AsteroidThunder != null)
		{
			UnityEngine.Object.Destroy(AsteroidThunder);
		}
		if (Treatment != null)
		{
			UnityEngine.Object.Destroy(Treatment);
			CancelInvoke("AddBlood");
		}
		if (Treatment1 != null)
		{
			UnityEngine.Object.Destroy(Treatment1);
			CancelInvoke("AddBlood");
		}
		if (putong1 != null)
		{
			UnityEngine.Object.Destroy(putong1);
		}
		if (putong != null)
		{
			UnityEngine.Object.Destroy(putong);
		}
		if (Armor != null)
		{
			UnityEngine.Object.Destroy(Armor);
		}
		if (zhongji != null)
		{
			UnityEngine.Object.Destroy(zhongji);
			CancelInvoke("AddBlood");
		}
		if (zhongji1 != null)
		{
			UnityEngine.Object.Destroy(zhongji1);
			CancelInvoke("AddBlood");
		}
	}

	/// <summary>
	/// Resets only the persisted flags and durability, without touching objects; Start uses it when
	/// no effects exist yet.
	/// </summary>
	private void destroyquantao()
	{
		durableIndex = 0f;
		PlayerPrefs.SetInt("Ordinary", 0);
		PlayerPrefs.SetInt("QuantaoTreatment", 0);
		PlayerPrefs.SetInt("QuantaoThunder", 0);
		PlayerPrefs.SetInt("QuantaoFire", 0);
		PlayerPrefs.SetInt("QuantaoArmor", 0);
		PlayerPrefs.SetInt("UltimateIndex", 0);
		PlayerPrefs.SetInt("3UltimateIndex", 0);
	}

	/// <summary>
	/// Heals 1 point per call while health is below 99, so health reaches at most 99 this way. It
	/// refreshes the bar on every call.
	/// </summary>
	private void AddBlood()
	{
		if (Player.GetComponent<HealthController>().power < 99f)
		{
			Player.GetComponent<HealthController>().power += 1f;
		}
		UpdateHealthBar(Player.GetComponent<HealthController>().power);
	}

	/// <summary>
	/// Moves forward through guide pages 0 to 3 and wraps from 3 back to 0. Pages past index 3 are
	/// always hidden.
	/// </summary>
	public void OnGuideLift()
	{
		GuideIndex++;
		if (GuideIndex > 3)
		{
			GuideIndex = 0;
		}
		for (int i = 0; i < GuidePanelImage.Length; i++)
		{
			if (i == GuideIndex)
			{
				GuidePanelImage[GuideIndex].SetActive(value: true);
			}
			else
			{
				GuidePanelImage[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Moves back through the guide pages, wrapping from 0 to 3.
	/// </summary>
	public void OnGuideRight()
	{
		if (GuideIndex > 0)
		{
			GuideIndex--;
		}
		else
		{
			GuideIndex = 3;
		}
		for (int i = 0; i < GuidePanelImage.Length; i++)
		{
			if (i == GuideIndex)
			{
				GuidePanelImage[GuideIndex].SetActive(value: true);
			}
			else
			{
				GuidePanelImage[i].SetActive(value: false);
			}
		}
	}

	public void OnGuideClose()
	{
		GuidePanel.SetActive(value: false);
	}

	/// <summary>
	/// Highlights a button for the guide by masking the screen and pulsing a copy of it. Id 1 picks
	/// the kick button and places the player at a set x facing 90 degrees. Other ids reuse the
	/// previous MaskObj.
	/// </summary>
	public void Yindao(int id)
	{
		MaskPanel.SetActive(value: true);
		if (id == 1)
		{
			MaskObj = kickBtn;
			Player.transform.localPosition = new Vector3(211.4f, Player.transform.localPosition.y, Player.transform.localPosition.z);
			Player.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		}
		// The copy first takes the original's parent so the anchors, size and local transform
		// copied below match. It is then moved under this HUD object.
		CopyObject = UnityEngine.Object.Instantiate(MaskObj);
		CopyObject.transform.parent = MaskObj.transform.parent;
		CopyObject.GetComponent<RectTransform>().anchorMin = MaskObj.GetComponent<RectTransform>().anchorMin;
		CopyObject.GetComponent<RectTransform>().anchorMax = MaskObj.GetComponent<RectTransform>().anchorMax;
		CopyObject.GetComponent<RectTransform>().sizeDelta = MaskObj.GetComponent<RectTransform>().sizeDelta;
		CopyObject.transform.localPosition = MaskObj.transform.localPosition;
		CopyObject.transform.localRotation = MaskObj.transform.localRotation;
		CopyObject.transform.localScale = MaskObj.transform.localScale;
		CopyObject.transform.parent = base.transform;
		// Pulses the copy between its scale and 1.2 every 0.5 s until it is destroyed by a kick.
		LeanTween.scaleX(CopyObject, 1.2f, 0.5f).setLoopPingPong();
		LeanTween.scaleY(CopyObject, 1.2f, 0.5f).setLoopPingPong();
	}

	/// <summary>
	/// Shows the message for one second, after which ReduceCoinTime hides it.
	/// </summary>
	public void ReduceCoin(string str)
	{
		CoinText.gameObject.SetActive(value: true);
		CoinText.text = str;
		Invoke("ReduceCoinTime", 1f);
	}

	private void ReduceCoinTime()
	{
		CoinText.gameObject.SetActive(value: false);
	}

	public void OnDeath()
	{
		DeathPanel.SetActive(value: false);
		Player.GetComponent<HealthController>().OnIsdeath();
	}

	public void OnDeathShipin()
	{
		Android_Unity_Ads.ShiPin_Id = 2;
		Android_Unity_Ads.m_Android_Unity_Ads.ShiPinShow();
	}

	/// <summary>
	/// The durability panel opens and closes only in the "shijian" == "1" mode.
	/// </summary>
	public void durableNumberPanelTrue()
	{
		if (PlayerPrefs.GetString("shijian") == "1")
		{
			durableNumberPanel.SetActive(value: true);
		}
	}

	public void durableNumberPanelFalse()
	{
		if (PlayerPrefs.GetString("shijian") == "1")
		{
			durableNumberPanel.SetActive(value: false);
		}
	}

	/// <summary>
	/// Called every frame from Update; while the punch button is held, it starts a new punch
	/// whenever IsAnimEnd is false again.
	/// </summary>
	private void OnLongPressBxing()
	{
		if (IsStartBxing && !hud1.IsAnimEnd)
		{
			hud1.IsAnimEnd = true;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				anim.SetTrigger("punchL");
			}
			else
			{
				anim.SetTrigger("punchR");
			}
		}
	}

	/// <summary>
	/// Per-frame kick repeat for a held kick button. It also ends the kick guide step, as
	/// OnKickPressed does.
	/// </summary>
	private void OnLongPress()
	{
		if (IsStart)
		{
			if (CopyObject != null)
			{
				UnityEngine.Object.Destroy(CopyObject);
			}
			if (MaskPanel.activeSelf)
			{
				MaskPanel.SetActive(value: false);
				JoystickRegion.SetActive(value: true);
			}
			if (!hud1.IsAnimEnd)
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					anim.SetTrigger("kickL");
				}
				else
				{
					anim.SetTrigger("kickR");
				}
				hud1.IsAnimEnd = true;
			}
		}
	}

	public void OnPointerDown1()
	{
		LongPress(bStart: true);
	}

	public void OnPointerDown2()
	{
		LongPressBxing(bStart: true);
	}

	/// <summary>
	/// The release is ignored unless a press was recorded.
	/// </summary>
	public void OnPointerUp1()
	{
		if (IsStart)
		{
			LongPress(bStart: false);
		}
	}

	public void OnPointerUp2()
	{
		if (IsStartBxing)
		{
			LongPressBxing(bStart: false);
		}
	}

	public void LongPress(bool bStart)
	{
		IsStart = bStart;
	}

	public void LongPressBxing(bool bStart)
	{
		IsStartBxing = bStart;
	}

	public void OnDefensePanelClose()
	{
		TowerDefense.insta.ReturnPlot2();
		DefensePanel.SetActive(value: false);
	}

	/// <summary>
	/// Closing this dialog sends the tower's character away and grants the IronMan elf for free,
	/// marking it owned exactly as a 5000-coin purchase would.
	/// </summary>
	public void OnDialogBoxPanelClose()
	{
		TowerDefense.insta.IsFlyAway = true;
		DialogBoxPanel.SetActive(value: false);
		quantaoID = 999;
		GameObject ironMan = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Elves/IronMan"));
		ironMan.GetComponent<Elves>().ElvesType = 3;
		ironMan.transform.position = base.gameObject.transform.position;
		ElvesList.Add(ironMan);
		PlayerPrefs.SetInt("IronManElves", 1);
	}

	public void OnDialogBoxTipsPanelClose()
	{
		DialogBoxTipsPanel.SetActive(value: false);
	}

	public void OnParkourTipsPanelClose()
	{
		ParkourTipsPanel.SetActive(value: false);
	}
}
