/*
 * Moves a projectile at 60 units/s toward a target 1 unit above its pivot and removes it after 10
 * s. Type 1 homes on the TowerDefenseLead object and deals 2 damage to its TowerDefense. Otherwise
 * the object name picks the behaviour: Zibaozidan homes on an Enemy-tagged object found each
 * frame, Houseszidan flies to where the player stood at Start, and any other name homes on the
 * player. Non-type-1 hits deal 2 to the player, or 20 or 50 to an enemy.
 */
using UnityEngine;

public class TrueBullet : MonoBehaviour
{
    private GameObject Player;
    GameObject EnemyObj;
    Transform Defense;
    bool Turebool;
    private Transform pos;
    public int Type;
    float x;
    float y;
    float z;
    void Start()
    {
        // Runs for every type, so a bullet that never reaches a trigger is gone after 10 s.
        Destroy(gameObject, 10);
        if (Type == 1)
        {
            Defense = GameObject.FindGameObjectWithTag("TowerDefenseLead").transform;
        }
        else
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            x = Player.transform.position.x;
            y = Player.transform.position.y;
            // Houseszidan uses this fixed snapshot of the player position instead of tracking the
            // player.
            z = Player.transform.position.z;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Type == 1)
        {
            // Once the target object has been destroyed, the bullet removes itself.
            if (Defense == null)
            {
                Destroy(gameObject);
                return;
            }
            transform.LookAt(new Vector3(Defense.transform.position.x, Defense.transform.position.y + 1, Defense.transform.position.z));
            transform.position += transform.forward * 60 * Time.deltaTime;
        }
        else
        {
            EnemyObj = GameObject.FindGameObjectWithTag("Enemy");
            if (EnemyObj != null && gameObject.name == "Zibaozidan")
            {
                // Latches once this bullet has homed on an enemy; later enemy hits then deal 20
                // instead of 50.
                Turebool = true;
                transform.LookAt(new Vector3(EnemyObj.transform.position.x, EnemyObj.transform.position.y + 1, EnemyObj.transform.position.z));
                transform.position += transform.forward * 60 * Time.deltaTime;
            }

            if (gameObject.name != "Zibaozidan" && gameObject.name != "Houseszidan")
            {
                transform.LookAt(new Vector3(Player.transform.position.x, Player.transform.position.y + 1, Player.transform.position.z));
                transform.position += transform.forward * 60 * Time.deltaTime;
            }
            if (gameObject.name == "Houseszidan")
            {
                transform.LookAt(new Vector3(x, y, z));
                transform.position += transform.forward * 60 * Time.deltaTime;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (Type == 1)
        {
            if (other.CompareTag("TowerDefenseLead"))
            {
                other.GetComponent<TowerDefense>().HealthDeduct(2, string.Empty);
            }
        }
        else
        {
            if (other.CompareTag("Player"))
            {
                Player.GetComponent<HealthController>().HealthDeduct(2, string.Empty);
            }
            else if (other.CompareTag("Enemy"))
            {
                if (Turebool)
                {
                    other.GetComponent<HealthController>().HealthDeduct(20, string.Empty);
                }
                else
                {
                    // Bullets that never homed on an enemy deal 50, for example a player-seeking
                    // bullet that reaches an enemy.
                    other.GetComponent<HealthController>().HealthDeduct(50, string.Empty);
                }
            }
        }
        // Contact with an object named TreeEnemy leaves the bullet alive; any other trigger
        // contact removes it.
        if (other.name != "TreeEnemy")
        {
            Destroy(gameObject);
        }
    }
}
