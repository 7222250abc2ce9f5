/*
 * Drives an enemy helicopter that chases the player, attacks either an elf from
 * Hudscript.inst.ElvesList or the player, and falls after being struck. Update runs ScopeIsAnimal
 * until isDestruction is set, then calls Destruction each frame until isSuccess is set.
 * OnCollisionEnter counts player collisions: the first two turn on effects and the third starts
 * the fall. A later collision on layer 8 or 12 ends the fall, adds to a PlayerPrefs count and
 * destroys the object after ten seconds. The first instance to wake is stored in helicopterinis.
 */
using System.Collections;
 using UnityEngine;

public class Helicopter : MonoBehaviour
{
	//Screen position to which the helicopter will move
    private Vector3 position = new Vector3(Screen.width/2f, Screen.height/2f, 0f);

    public float PositionFolowForce = 20f;

    public float RotationFolowForce = 5f;

    public float movementSpeed = 4f;

    public GameObject jiedian;

    /// <summary>
    /// Range within which the helicopter attacks; it matches the literal 25 used as the chase
    /// threshold.
    /// </summary>
    private float ScopeDistance = 25f;

    private float ScopeJiaodu = 120f; 

    public  ParticleSystem kaihuo;

    public  static Helicopter helicopterinis = null;

    private bool isDestruction;

    private bool isSuccess;

    public GameObject texiao;
    public GameObject texiao1;
    public GameObject texiao2;

    public GameObject Player;

    private HealthController hud;

    public GameObject Elvesobj;

    private Ray ray;

    private RaycastHit hit;

    /// <summary>
    /// Seconds accumulated toward the next one-second elf hit; HeTime does the same for player
    /// hits.
    /// </summary>
    private float ctime;

    private float HeTime;

	// Use this for initialization

    void Awake()
    {
        if (helicopterinis == null)
        {
            helicopterinis = this;
        }
    }

    void Start()
    {
        hud = FindObjectOfType<HealthController>();

        Player = GameObject.FindGameObjectWithTag("Player");
    }

	
	// Update is called once per frame
    void Update()
    {
        if (isDestruction == false)
        {
            ScopeIsAnimal();
        }
        else
        {
            if (isSuccess == false)
            {
                Destruction();
            }
        }
        
	}

    private void ScopeIsAnimal()
    {

        float distanceInt = Vector3.Distance(transform.position, Player.transform.position);

        Vector3 tr = transform.rotation * Vector3.forward * 5;

        Vector3 tr1 = Player.transform.position - transform.position;
 
        Debug.DrawLine(transform.position, tr, Color.red);
        Debug.DrawLine(transform.position, Player.transform.position, Color.green);

        float dot1 = Mathf.Acos(Vector3.Dot(tr.normalized, tr1.normalized)) * Mathf.Rad2Deg;

        float PlayerYH = Vector3.Distance(Player.transform.position, transform.position);

        // Beyond 25 units it flies toward a point above the player at height 22. Between 10 and 25
        // units it heads straight at the player only when the player stands at height 11 or above;
        // otherwise it just levels its pitch and roll and keeps its heading.
        if (PlayerYH > 25)
        {
            transform.LookAt(new Vector3(Player.transform.position.x,1f+21f,Player.transform.position.z));

            transform.position += transform.forward * movementSpeed * Time.deltaTime;
        }
        else
        {
            if (PlayerYH > 10 && Player.transform.position.y >= 10f + 1f)
            {
                transform.LookAt(new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z));
                transform.position += transform.forward * movementSpeed * Time.deltaTime;
            }
            else
            {
                transform.localEulerAngles = new Vector3(0,transform.localEulerAngles.y,0);
            }
            
        }                                                   


        // Stops the helicopter from sinking below height 10 by snapping it to 20.
        if (transform.position.y < 10)
        {
            transform.position = new Vector3(transform.position.x,20f,transform.position.z);
        }

        if (distanceInt < ScopeDistance)
        {
            // The first non-null elf in the list becomes the target and the method returns, so the
            // player is not hit that frame; the elf loses health once per accumulated second.
            for (int i = 0; i < Hudscript.inst.ElvesList.Count; i++)
            {
                if (Hudscript.inst.ElvesList[i] != null)
                {
                    Elvesobj =Hudscript.inst.ElvesList[i];

                    ctime += Time.deltaTime;
                    if (ctime >= 1f)
                    {
                        ctime = 0f;

                        Debug.Log("--------------------");
                        ElvesHP(Hudscript.inst.ElvesList[i]);
                    }

                    return;
                }

                 
            }
                
            // If Elvesobj still compares as non-null from an earlier frame, the player is spared
            // even though no listed elf was found.
            if (Elvesobj != null)
            {
                return;
            }

            // Otherwise the flame effect plays and the player takes 1 damage each time more than a
            // second has built up. The empty reason string sends this through the player branch of
            // HealthDeduct.
            HeTime += Time.deltaTime;

                //火焰喷出
                Play();
                if (HeTime > 1)
                {
                UpHP();
                HeTime = 0f;
                }
        }
    }

    private void Play()
    {
        
        kaihuo.Play();
    }

    private void UpHP()
    {
    Player.GetComponent<HealthController>().HealthDeduct(1f, string.Empty);
    }

    /// <summary>
    /// Elves of type 1, 2 or 3 are damaged; any other type is left untouched.
    /// </summary>
    private void ElvesHP(GameObject obj)
    {
        if (obj.GetComponent<Elves>().ElvesType == 1)
        {
            DeductingLife(obj,1);
        }else if (obj.GetComponent<Elves>().ElvesType == 2)
        {
            DeductingLife(obj,2);
        }
        else if (obj.GetComponent<Elves>().ElvesType == 3)
        {
            DeductingLife(obj, 3);
        }
    }

    IEnumerator ElvesExplosion(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(obj);
    }

	//血条和生命值扣除
    private void DeductingLife(GameObject obj,int intType)
    {
        
        
        // Each call removes 1 Hp and 1/30 of the matching instance's bar, so a full bar empties
        // after 30 calls (1.0, 0.967, 0.933, ...). At 10 Hp or less the combustion effect shows.
        // At zero the explosion plays, the elf is destroyed half a second later and its
        // PlayerPrefs flag is cleared.
        obj.GetComponent<Elves>().Hp -= 1;
        
        float blood = (1f/30f);
        
        if (intType == 1)
        {
            
            obj.GetComponent<Elves>().instance1.GetComponent<HpFollow>().imagebar.fillAmount =
            obj.GetComponent<Elves>().instance1.GetComponent<HpFollow>().imagebar.fillAmount - blood;
        }
        else if (intType == 2)
        {
            
            obj.GetComponent<Elves>().instance2.GetComponent<HpFollow>().imagebar.fillAmount =
            obj.GetComponent<Elves>().instance2.GetComponent<HpFollow>().imagebar.fillAmount - blood;
        }
        else if (intType == 3)
        {
            
            obj.GetComponent<Elves>().instance3.GetComponent<HpFollow>().imagebar.fillAmount =
            obj.GetComponent<Elves>().instance3.GetComponent<HpFollow>().imagebar.fillAmount - blood;
        }
        
        obj.GetComponent<Elves>().HitSystem.GetComponent<ParticleSystem>().Play(true);
        if (obj.GetComponent<Elves>().Hp <= 10)
        {
            obj.GetComponent<Elves>().CombustionSystem.gameObject.SetActive(true);
        }

        if (obj.GetComponent<Elves>().Hp <= 0)
        {
            obj.GetComponent<Elves>().ExplosionSystem.gameObject.SetActive(true);
            obj.GetComponent<Elves>().ExplosionSystem.GetComponent<ParticleSystem>().Play(true);
            StartCoroutine(ElvesExplosion(obj));
            if(intType == 1)
            {
                PlayerPrefs.SetInt("AttackElves",0);
            }
            else if (intType == 2)
            {
                PlayerPrefs.SetInt("TreatmentElves", 0);
            }
            else if (intType == 3)
            {
                PlayerPrefs.SetInt("IronManElves", 0);
            }
        }

        
    }

    /// <summary>
    /// Hits from the player are counted: the first shows texiao, the second shows texiao1 and the
    /// third starts the fall; later hits change nothing visible.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            index++;
            if (index == 1)
            {
                texiao.SetActive(true);
            }

            if (index == 2)
            {
                texiao1.SetActive(true);
            }

            if (index == 3)
            {
                 isDestruction = true;
            }
           
        }else if (other.gameObject.layer == 8)
        {
            // Layers 8 and 12 end the fall only once isDestruction is set.
            if (isDestruction == true)
            {
                isSuccess = true;
                transform.Rotate(0,0,0);
                texiao2.SetActive(true);
                particleDestroy();
                Destruction_1();
            }
        }
        else if (other.gameObject.layer == 12)
        {
            if (isDestruction == true)
            {
                isSuccess = true;
                transform.Rotate(0, 0, 0);
                texiao2.SetActive(true);
                particleDestroy();
                Destruction_1();
            }
        }
    }

    private int index;

    /// <summary>
    /// Drops 5 units per second and spins 2 degrees per frame while the next height stays above 13.
    /// It therefore stops descending near that height and waits for a layer 8 or 12 collision.
    /// </summary>
    private void Destruction()
    {
        float position = transform.position.y;
        position -= 5 * Time.deltaTime;

        if (position > 13)
        {
            transform.position = new Vector3(transform.position.x, position, transform.position.z);
            transform.Rotate(0,2,0);
        }
        else
        {
            transform.Rotate(0,0,0);        
        }

        

    }

    private void particleDestroy()
    {
        int noNum = PlayerPrefs.GetInt("FellingHelicopter") + 1;

        PlayerPrefs.SetInt("FellingHelicopter", noNum);
       Destroy(this.gameObject,10f);
    }

    /// <summary>
    /// Freezes the animation, lets gravity take over and turns the material black.
    /// </summary>
    private void Destruction_1()
    {
        gameObject.GetComponent<Animator>().speed = 0f;
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        gameObject.GetComponent<Renderer>().material.color = Color.black;
    }
}
