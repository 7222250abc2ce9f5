/*
 * Drives the Defense object: it is pushed down at 15 units/s until a short ray finds object 02 or
 * a 1 s timeout snaps it to a fixed point. Both paths play the landing animation and JumpEffect,
 * switch to Attack 2 s later, and show DefensePanel 4 s after that. The static IsPlayer flag, set
 * when a zombie or TreeEnemy1 enters the trigger, is what TowerDefense reads to start this
 * sequence. The DefenseEnd animation event deals 3000 damage to every EnemyObj child, and
 * ReturnPlo2 hands control back and destroys Defense.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class TowerDefenseCollider : MonoBehaviour
{
    RaycastHit hitInfo;
    public GameObject JumpEffect;
    public AudioSource JumpSound;
    public AudioSource Roar3;
    public GameObject DefensePanel; 
    public GameObject Defense;
    public GameObject luoeffect;
    private bool Isdimian;
    private float timeIsdimian;
    /// <summary>
    /// Shared with TowerDefense, which runs its Defense branch every frame while this is true.
    /// </summary>
    public static bool IsPlayer;
    public static TowerDefenseCollider inst = null;
    public static bool death;
    void Start()
    {
        if (inst == null)
        {
            inst = this;
        }
    }

    void OnEnable()
    {
        
    }
    void Update()
    {
        // Only the object named Defense runs the drop, and Isdimian stops it after landing.
        if (transform.name == "Defense" && !Isdimian)
        {
            transform.GetComponent<Rigidbody>().velocity = new Vector3(0, -15, 0);
            // The ray starts 0.1 above the pivot and is 0.1 long, so it only detects a surface at
            // or just above the pivot.
            if (Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out hitInfo, 0.1f))
            {
                if (hitInfo.collider.gameObject.name == "02")
                {
                    Isdimian = true;
                    GetComponent<Animator>().SetBool("down", true);
                    GetComponent<Animator>().SetBool("Idle", true);
                    specialAttackEffect();
                    Invoke("siwang", 2);
                }
                else
                {
                    // Any other surface, or no hit in the else branch, feeds the same timer, so
                    // after 1 s in total the object is placed at the fixed landing point.
                    timeIsdimian += Time.deltaTime;
                    if (timeIsdimian >= 1)
                    {
                        transform.position = new Vector3(152, 10.68f, -346.3f);
                        Isdimian = true;
                        timeIsdimian = 0;
                        GetComponent<Animator>().SetBool("down", true);
                        GetComponent<Animator>().SetBool("Idle", true);
                        specialAttackEffect();
                        Invoke("siwang", 2);
                    }
                }
            }
            else
            {
                timeIsdimian += Time.deltaTime;
                if (timeIsdimian >= 1)
                {
                    transform.position = new Vector3(152, 10.68f, -346.3f);
                    Isdimian = true;
                    timeIsdimian = 0;
                    GetComponent<Animator>().SetBool("down", true);
                    GetComponent<Animator>().SetBool("Idle", true);
                    specialAttackEffect();
                    Invoke("siwang", 2);
                }
            }
        }
    }
    /// <summary>
    /// Invoked with a string argument. AI components are re-enabled before the 3000 damage because
    /// TowerDefense disabled them while IsPlayer was set.
    /// </summary>
    void DefenseEvent(string end)
    {
        if (end == "DefenseEnd")
        {
            foreach (Transform child in TowerDefense.insta.EnemyObj.transform)
            {
                if(child.name == "NpcDeformed")
                {
                    child.gameObject.GetComponent<NpcDeformed>().enabled = true;
                    child.gameObject.GetComponent<NpcDeformed>().HealthDeduct(3000, string.Empty);
                }
                else
                {
                    child.gameObject.GetComponent<EnemyAiNew>().enabled = true;
                    child.gameObject.GetComponent<EnemyAiNew>().HealthDeduct(3000, string.Empty);
                }
            }
            Roar3.Play();
            luoeffect.SetActive(true);
        }
    }
    void ReturnPlo1()
    {
        DefensePanel.SetActive(true);
    }
    /// <summary>
    /// Clears IsPlayer so TowerDefense stops its Defense branch, then restores the player camera
    /// and controls.
    /// </summary>
    public void ReturnPlo2()
    {
        IsPlayer = false;
        AbstractTargetFollower.inis.FindAndTargetPlayer(1, null);
        TowerDefense.insta.GameplayUI.SetActive(true);
        TowerDefense.insta.Joystick_Region.SetActive(true);
        TowerDefense.insta.Jump_Button.SetActive(true);
        Destroy(Defense);
    }
    public void specialAttackEffect()
    {
        // The landing effect is spawned rotated -90 on x and removed after 1 s.
        GameObject pre = Instantiate(JumpEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(-90, 0, 0));
        JumpSound.Play();
        Destroy(pre, 1);
    }
    /// <summary>
    /// Moves the Animator from the landing flags to Attack and schedules the panel 4 s later.
    /// </summary>
    void siwang()
    {
        GetComponent<Animator>().SetBool("down", false);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Attack", true);
        Invoke("ReturnPlo1", 4);
    }

    void OnTriggerEnter(Collider other)
    {
        // Matches by object name rather than tag.
        if (other.name == "zombie" || other.name == "TreeEnemy1")
        {
            IsPlayer = true;
        }
    }
}
