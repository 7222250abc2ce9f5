/*
 * Runs a thief NPC through states held in IsSteal. In state 0 it runs at the player until trigger
 * contact starts state 1, which plays Steal for 2 s, runs off for 1 s, then faces the player and
 * enters state 2. In state 2 it grants 500 coins when its EnemyAiNew power reaches 0. After 1 s it
 * starts drilling between waypoints: it moves only after the DrillingEnd event, waits 5 s at each
 * point, and destroys itself after the last one. Animation events remove the stolen coins and
 * restore its height.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThiefEnemy : MonoBehaviour
{
    /// <summary>
    /// Assigned by ThiefTrigger; it must be non-empty before state 2 indexes it.
    /// </summary>
    public List<Transform> wayPoints;
    public ParticleSystem GoleEffe;
    public bool Istrigger;
    public GameObject Dixiaeffects;
    int speed = 8;//速度
    bool daoda;
    int IsSteal;//偷金币
    bool IsStealOne;//稍微偷一下就好
    GameObject Player;
    Animator anim;

    bool IsStealAni;//播放偷金币动画触发窃取金币只播放一次
    public AudioSource StealSource;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
    }
    int index;
    float timeindex;
    float TimeThief;
    float TimeSteal;
    /// <summary>
    /// Running total after the 500-coin defeat reward.
    /// </summary>
    int rewardCoin;
    void Update()
    {
        if (Istrigger)
        {
            if (IsSteal == 0)
            {
                anim.SetBool("Run", true);
                // Keeps the look target at y 11 and 1 unit past the player on z, so the thief
                // stays upright while running.
                transform.LookAt(new Vector3(Player.transform.position.x, 11f, Player.transform.position.z + 1));
                transform.position += transform.forward * 10 * Time.deltaTime;
            }
            else if (IsSteal == 1)
            {
                TimeSteal += Time.deltaTime;
                // Below 2 s it plays Steal, between 2 and 3 s it runs forward, and past 3 s it
                // taunts and switches to state 2; a frame landing exactly on 2 or 3 matches no
                // branch.
                if (TimeSteal < 3 && TimeSteal > 2)
                {
                    anim.SetBool("Run", true);
                    anim.SetBool("Steal", false);
                    transform.position += transform.forward * 10 * Time.deltaTime;
                }
                else if (TimeSteal > 3)
                {
                    transform.LookAt(new Vector3(Player.transform.position.x, 11, Player.transform.position.z + 1));
                    anim.SetBool("Ridicule", true);
                    anim.SetBool("Run", false);
                    IsSteal = 2;
                }
                else if (TimeSteal < 2)
                {
                    anim.SetBool("Run", false);
                    anim.SetBool("Steal", true);
                }
            }
            else if (IsSteal == 2)
            {
                // Setting Istrigger false stops Update entirely, so the reward is paid once and
                // all further movement stops.
                if (transform.GetComponent<EnemyAiNew>().power <= 0)
                {
                    GoleEffe.gameObject.SetActive(true);
                    GoleEffe.Play();
                    Istrigger = false;
                    rewardCoin = GameData.GetRewardCoin() + 500;
                    GameData.SetRewardCoin(rewardCoin);
                    CoinAnimation.Instance.GetPlay(0,10);
                }
                TimeThief += Time.deltaTime;
                if (TimeThief > 1)
                {
                    // The exact comparison works because MoveTowards lands on the target when the
                    // step covers the remaining distance.
                    if (transform.localPosition != wayPoints[index].localPosition && !daoda)
                    {
                        anim.SetBool("DrillOut", false);
                        anim.SetBool("Idle", false);
                        anim.SetBool("Drilling", true);
                        // Waits for the DrillingEnd event before each leg of movement.
                        if (DrillBool)
                        {
                            MovePoints();
                        }
                    }
                    else
                    {
                        RotateFollow();
                        // Resetting DrillBool makes the next leg wait for DrillingEnd again.
                        DrillBool = false;
                        daoda = true;
                        timeindex += Time.deltaTime;
                        if (timeindex < 5 && timeindex > 1)
                        {
                            anim.SetBool("Idle", true);
                        }
                        if (timeindex > 5f)
                        {
                            daoda = false;
                            // The index wraps, and a wrap to 0 means the last waypoint is done, so
                            // the thief is destroyed; with 3 points it visits 0, 1, 2 and is
                            // removed on the move back to 0.
                            index = (++index) % wayPoints.Count;
                            timeindex = 0;
                            if (index == 0)
                            {
                                Destroy(gameObject);
                            }
                        }
                        else
                        {
                            // Runs every frame until the 5 s wait ends, keeping the DrillOut
                            // animation selected.
                            anim.SetBool("DrillOut", true);
                            anim.SetBool("Drilling", false);
                        }
                    }
                }
            }
        }
    }
    bool DrillBool;
    void MovePoints()
    {
        Dixiaeffects.SetActive(true);
        // speed gives the units per second along the path to the current waypoint.
        float singleStep = speed * Time.deltaTime;
        gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, wayPoints[index].localPosition, singleStep);
        Vector3 temp = transform.localPosition;
        // Holds y at 7.8 while drilling; DrillOutEvent puts it back at 11.
        temp.y = 7.8f;
        transform.localPosition = temp;
    }


    void RotateFollow()
    {
        // Flattens the offset so the thief turns only around the vertical axis, closing 30% of the
        // angle each frame.
        Vector3 worldDeltaPosition = transform.position - Player.transform.position;
        worldDeltaPosition.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-worldDeltaPosition), 0.3f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!IsStealOne)
            {
                StealSource.Play();
                IsSteal = 1;
                IsStealOne = true;
                // Makes the collider solid after the theft, and IsStealOne blocks any second
                // theft.
                transform.GetComponent<BoxCollider>().isTrigger = false;
            }
        }
    }

    /// <summary>
    /// Animation event. 100 coins or more lose 100; 1 to 99 lose all, so 60 shows "-60" and leaves
    /// 0; 0 coins lose nothing.
    /// </summary>
    public void StealEvents(string end)
    {
        if (end == "StealEnd")
        {
            if (GameData.GetRewardCoin() >= 100)
            {
                Hudscript.inst.ReduceCoin("- 100");
                GameData.SetRewardCoin(GameData.GetRewardCoin() - 100);
            }
            else if (GameData.GetRewardCoin() > 0 && GameData.GetRewardCoin() < 100)
            {
                Hudscript.inst.ReduceCoin("-" + GameData.GetRewardCoin().ToString());
                GameData.SetRewardCoin(GameData.GetRewardCoin() - GameData.GetRewardCoin());
            }
            IsStealAni = true;
        }
    }
    public void DrillingEvent(string end)
    {
        if (end == "DrillingEnd")
        {
            // Animation event that allows MovePoints to run.
            DrillBool = true;
        }
    }


    /// <summary>
    /// Animation event that lifts the thief back to y 11 and hides the drilling effect.
    /// </summary>
    public void DrillOutEvent(string end)
    {
        if (end == "DrillOutEnd")
        {
            Vector3 temp = transform.localPosition;
            temp.y = 11;
            transform.localPosition = temp;
            Dixiaeffects.SetActive(false);
        }
    }
}
