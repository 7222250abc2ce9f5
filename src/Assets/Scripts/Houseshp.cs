/*
 * Tracks a house's 100 hit points and destroys it when they run out. HealthDeduct plays a hit
 * sound and the defend effect and updates the bar. At zero it reveals HouseHpObj for type 1,
 * throws chips with an explosion force, spawns a fire effect and shows reward_1 before destroying
 * obj.
 */
using UnityEngine;
using UnityEngine.UI;

public class Houseshp : MonoBehaviour
{

    public GameObject healthBar,obj;
    private float total_power;
    private float power = 100f;
    public GameObject chips;
    public GameObject reward_1;
    public GameObject DefendEffect;
    //1 表示副武器  2非副武器
    public int HouseshpType;

    public GameObject HouseHpObj;

    // Use this for initialization
    void Start()
    {
        total_power = power;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void bloodsplatter()
    {
        DefendEffect.transform.localScale = new Vector3(2,2,2);
        Instantiate(DefendEffect, transform.position, Quaternion.identity);
    }

    public void HealthDeduct(float damage, string r = "")
    {
        // Once power is at zero, further hits are ignored, so the destruction sequence runs once;
        // for example, two 50-damage hits take it from 100 to 50 (bar 0.5) to 0.
        if (power <= 0)
            return;
        power -= damage;
        Hudscript.inst.FistSound.Play();
        this.bloodsplatter();
        if (healthBar.GetComponent<Image>() != null)
            healthBar.GetComponent<Image>().fillAmount = power / total_power;
        else
            healthBar.transform.localScale = new Vector3(power / total_power, 1.0098f, 1.0098f);

        if (power <= 0)
        {
            if (HouseshpType == 1)
            {
                HouseHpObj.SetActive(true);
            }

            SpawnChips(chips);
            GameObject tt = Instantiate(Resources.Load<GameObject>("Effects/NukeVerticalExplosionFire"),
                this.gameObject.transform.position, this.gameObject.transform.rotation);
            tt.transform.localScale = new Vector3(5, 5, 5);
            reward_1.SetActive(true);
            Destroy(obj);
        }

    }

    void SpawnChips(GameObject m_chips)
    {
        if (m_chips != null)
        {
            GameObject chip = Instantiate(m_chips, transform.position, Quaternion.identity);
            Destroy(chip, 5f);

            Vector3 explosion = chip.transform.position;
            // Pushes each collider within 30 units that has its own Rigidbody with force 800,
            // falling off with distance over that radius; the chips are removed after five
            // seconds.
            Collider[] colliders = Physics.OverlapSphere(explosion, 30f);

            foreach (Collider hit in colliders)
            {
                Rigidbody rb = hit.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    rb.AddExplosionForce(800f, explosion, 30f, -0.3f);
                }
            }
        }
    }
}
