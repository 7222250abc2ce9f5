/*
 * Tracks hit points for the player or an enemy and drives its hit reaction, health bar and death.
 * HealthDeduct is the main entry point. It checks the isHit gate, subtracts damage according to
 * the caller string and PlayerPrefs flags, and updates the bar. On the first drop to zero it runs
 * the death sequence, which starts PlayerGap to fail the level or Gap to count the kill and remove
 * the enemy. OnIsdeath repeats that death sequence without the damage path, and state is shared
 * through the static Constants counters and the Hudscript instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NavMeshBuilder = UnityEngine.AI.NavMeshBuilder;
using NavMeshAgent = UnityEngine.AI.NavMeshAgent;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//Health Manager for both Player and Enemy. Attatch this to Player instead
public class HealthController : MonoBehaviour
{
	public GameObject playerMouth;
	/// <summary>
	/// Starting power, captured in Start, so bar ratios stay relative to the initial value; for
	/// example, power 7.5 of 15 gives a fill of 0.5.
	/// </summary>
	private float total_power;
	public float power = 15f;
	public GameObject healthBar;
	public int reward;
	public bool isPlayer, isDead;
	/// <summary>
	/// Gate for HealthDeduct: while it is false, every damage call is ignored.
	/// </summary>
	public bool isHit=true;
	public GameObject powerUpEffect, bloodStain;
	private Hudscript hud;
	public AudioSource deathSound, powerUpSound;
	private Animator anim;
	public GameObject HPobj;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		
		hud = FindObjectOfType<Hudscript> ();
		
		total_power = power;
    }
public	bool revive;
	private int durableIndex;
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// Hides bloodStain half a second after the coroutine is started.
    /// </summary>
    IEnumerator BloodGap ()
	{
		yield return new WaitForSeconds (0.5f);
		bloodStain.SetActive (false);
	}

	IEnumerator PlayerGap ()
	{
		hud.gameplayUI.SetActive (false);
		hud.controlFreakUI.SetActive (false);
		hud.isLevelEnd = true;
		yield return new WaitForSeconds (0.1f);
		hud.LevelFailed ();
	}

    /// <summary>
    /// Counts the kill at once but checks for level completion only after three seconds, so the
    /// completion screen follows the last kill by that delay. Enemies whose EnemyType is 1 are
    /// deactivated instead of destroyed.
    /// </summary>
    IEnumerator Gap ()
	{
		Constants.enemiesKilled++;
		yield return new WaitForSeconds (3f);
		if (Constants.enemiesKilled == Constants.totalEnemies) {
			if (!Constants.isEscapeLevel) {
				Constants.levelComplete = true;
				hud.isLevelEnd = true;
				hud.reward = hud.reward + hud.levelReward;
				hud.LevelComplete ();
			}
		}
        if (this.gameObject.GetComponent<EnemyAI>().EnemyType == 1)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
	}
	/// <summary>
	/// Damage-over-time tick: reopens the isHit gate and deals 2 more damage as an "Enemy" hit,
	/// which can schedule the next tick in turn.
	/// </summary>
	private void continuedHP()
	{
		isHit = true;
		HealthDeduct(2f,"Enemy");
	}
	public void HealthDeduct (float damage, string r = "")
	{
		
	    if (isHit == true)
	    {
            // Hits marked "Enemy" close the isHit gate for one second, until DisableIsHit reopens
            // it, so repeated calls in that window do nothing.
            if (r == "Enemy")
            {
                isHit = false;
                anim.SetBool("isGettingHit", true);
                Invoke("DisableIsHit", 1f);
                power -= damage;
                Hudscript.inst.FistSound.Play();
                  // With any of these flags set, a surviving target gets continuedHP one second
                  // later, repeating 2-point ticks until power reaches zero; for example, 15 power
                  // after a 5 hit takes five more ticks.
                  if (PlayerPrefs.GetInt("QuantaoFire") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex") == 1)
                  {
                      if (power <= 0f)
                      {
                      }
                      else
                      {
                          Invoke("continuedHP", 1f);
                      }
                  }
            }
            else if (this.gameObject.tag == "Player")
            {
                // Armored player: unless an Ultimate flag is set, each hit adds to hujiaIndex,
                // which is shown out of 150. At 150 with QuantaoArmor, the armor is removed and
                // the counter is reset. Damage is then halved, so an 80 hit costs 40.
                if (PlayerPrefs.GetInt("QuantaoArmor") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex") == 1 || PlayerPrefs.GetInt("3Ultimate") == 1 || PlayerPrefs.GetInt("3UltimateIndex") == 1)
                {
                    if (PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("3Ultimate") == 1)
                    {}
                    else
                    {
                        Hudscript.hujiaIndex++;
                       
                        Hudscript.inst.durableNumberPanelTrue();
                        Hudscript.inst.durableNumberText.text = Hudscript.hujiaIndex + "/150";
                        if (Hudscript.hujiaIndex >= 150f && PlayerPrefs.GetInt("QuantaoArmor") == 1)
                        {
                            Hudscript.inst.quantaoDestroy();
                            
                            Hudscript.hujiaIndex = 0;
                            Hudscript.inst.durableNumberPanelFalse();
                        }
                    }

                    damage =damage* 0.5f;
                    power -= damage;
                    if (power <= 0f)
                    {
                        // When "shijian" is "1", a lethal hit pauses the game, refills power to
                        // 100 and shows DeathPanel, returning before the death sequence; OnIsdeath
                        // sets the time scale back to 1.
                        if (PlayerPrefs.GetString("shijian") == "1")
                        {
                            Time.timeScale = 0;
                            power = 100f;
                            hud.DeathPanel.SetActive(true);
                            hud.DisplayGameplayUI(false);
                            return;
                        }
                    }
                }
                else
                {
                    power -= damage;
                    if (power <= 0f)
                    {
                        if (PlayerPrefs.GetString("shijian") == "1")
                        {
                            Time.timeScale = 0;
                            power = 100f;
                            hud.DeathPanel.SetActive(true);
                            hud.DisplayGameplayUI(false);
                            return;
                        }
                    }
                    
                }
            }
            else
            {
                power -= damage;
            }

            // Clamped at zero so bar fills and scales never go negative.
            if (power < 0f)
                power = 0f;
        
           
            if (!isPlayer)
            {
                GetComponent<EnemyAI>().bloodsplatter();
                if (healthBar.GetComponent<Image>() != null)
                    healthBar.GetComponent<Image>().fillAmount = power / total_power;
                else
                    healthBar.transform.localScale = new Vector3(power / total_power, 1.0098f, 1.0098f);
            }
            else
            {
                hud.UpdateHealthBar(power);
                GameObject blood = Instantiate(bloodStain, playerMouth.transform.position, playerMouth.transform.rotation);
            }

            // isDead ensures the death sequence runs once even if more damage arrives afterwards.
            if (power <= 0f && !isDead)
            {
                isDead = true;
                if (r == "Enemy")
                {
                    int noNum = PlayerPrefs.GetInt("DeadEnemy") + 1;
                    PlayerPrefs.SetInt("DeadEnemy", noNum);
                    
                    // Range(0, 10) on integers returns 0 to 9, so matching 4 drops a Medical
                    // pickup one time in ten.
                    var random = UnityEngine.Random.Range(0, 10);

                    if (random == 4)
                    {
                        GameObject HP = Instantiate(Resources.Load<GameObject>("prop/Medical"));
                        HP.transform.position = new Vector3(transform.position.x, 10.60f, transform.position.z);
                        HP.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                     // A key drops only on level 4, from an enemy whose L_Arm object is named
                     // "L_Arm_weapon".
                     if (GetComponent<EnemyAI>().L_Arm.name == "L_Arm_weapon" && Constants.selectedLevel == 4)
                    {
                        GameObject key = Instantiate(Resources.Load<GameObject>("prop/key"));
                        key.name = "key";
                        key.transform.position = new Vector3(transform.position.x,11f, transform.position.z);
                        key.transform.localEulerAngles = new Vector3(0, 90, 90);
                    }
                }
				
                anim.SetBool("isDead", true);
                if (GetComponent<bl_MiniMapItem>())
                {
                    GetComponent<bl_MiniMapItem>().DestroyItem(true);
                }
			
                if (GetComponent<EnemyAI>())
                {
                    GameData.SetRewardCoin(GameData.GetRewardCoin() + reward);
                    hud.rewardText.text = GameData.GetRewardCoin().ToString();
                    GetComponent<EnemyAI>().enabled = false;
                }
                if (GetComponent<NavMeshAgent>())
                    GetComponent<NavMeshAgent>().Stop();

                deathSound.Play();
                // levelComplete guards against starting PlayerGap twice.
                if (isPlayer && !Constants.levelComplete)
                {
                    Constants.levelComplete = true;
                    StartCoroutine(PlayerGap());
                }
                else if (!isPlayer)
                {
                    hud.reward = hud.reward + reward;
                    healthBar.SetActive(false);
                    StartCoroutine(Gap());
                }
            }
        }
		
	}
	
	public void DisableIsHit()
	{
		anim.SetBool ("isGettingHit", false);
		isHit = true;
	}
	
	/// <summary>
	/// Runs the death sequence directly, without the isDead check or loot drops, and resets
	/// Time.timeScale to 1.
	/// </summary>
	public void OnIsdeath()
	{
		Time.timeScale = 1f;
		isDead = true;
		anim.SetBool ("isDead", true);
		if (GetComponent<bl_MiniMapItem>())
		{
			GetComponent<bl_MiniMapItem>().DestroyItem(true);
		}
		
		if (GetComponent<EnemyAI>())
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + reward);
			hud.rewardText.text = GameData.GetRewardCoin().ToString();
			GetComponent <EnemyAI> ().enabled = false;
		}
		if (GetComponent<NavMeshAgent> ())
			GetComponent <NavMeshAgent> ().Stop ();
		
		deathSound.Play ();
		if (isPlayer && !Constants.levelComplete) {
			Constants.levelComplete = true;
			StartCoroutine (PlayerGap ());
		} else {
			hud.reward = hud.reward + reward;
			healthBar.SetActive (false);
			StartCoroutine (Gap ());
		}
	}
	
}
