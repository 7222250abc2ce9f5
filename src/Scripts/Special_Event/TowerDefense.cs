/*
 * Runs a tower-defense event. The player's first collision plays a portal intro, spawns a zombie,
 * a missile and a tree enemy, and hands control back 4 s later through ReturnPlayer. ReturnPlayer
 * sets IsRefresh, which lets Update spawn one trio per interval until 18 waves exist. Once
 * EnemyObjParet has had no children for 10 s, ReturnPlot runs the ending camera and re-enables the
 * AI on EnemyObj. The static TowerDefenseCollider.IsPlayer flag switches to the Defense sequence,
 * and HealthDeduct drains power and destroys TowerDefenseObj at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class TowerDefense : MonoBehaviour
{
    public static int TowerDefenseIndex = 0;
    /// <summary>
    /// Holds the first instance whose Start runs; TowerDefenseCollider reaches EnemyObj and the UI
    /// objects through it.
    /// </summary>
    public static TowerDefense insta;
    public GameObject Portalpos;
    public GameObject Portalpos1;
    public GameObject Portalpos2;
    public GameObject Portal;
    public GameObject Porta2;
    public GameObject Porta3;
    public GameObject Porta4;
    public GameObject EnemyObj;
    public GameObject Joystick_Region;
    public GameObject Jump_Button;
    public GameObject GameplayUI;
    public GameObject Defense;
    public GameObject TowerDefenseObj;
    /// <summary>
    /// Seconds since the last wave was spawned by Update; reset to 0 after each spawn.
    /// </summary>
    private float TimeIndex;
    /// <summary>
    /// True from ReturnPlayer until the waves are cleared; gates all wave spawning and the cleared
    /// check in Update.
    /// </summary>
    private bool IsRefresh;
    /// <summary>
    /// Set once the enemy parent has stayed empty for 10 s, and cleared again whenever a new wave
    /// spawns.
    /// </summary>
    public bool IsEnemyDeath;
    public bool IsFlyAway;
    void Start()
    {
        if (insta == null)
        {
            insta = this;
        }

        // Captures the starting power as the denominator for the health-bar ratio, so power must
        // hold its full value when Start runs.
        total_power = power;

    }
    public float power = 100f;
    /// <summary>
    /// Wait before the next wave. Each spawn resets it to 5, and after waves 4, 7, 10 and 13 it
    /// gets +10, so only that one gap lasts 15 s.
    /// </summary>
    float RefreshTime = 5;
    public GameObject healthBar;
    public GameObject HealthBarObj;
    public GameObject DialogBoxPanel;
    public GameObject DialogBoxTipsPanel;
    public GameObject EnemyObjParet;
    private float IsFlyAwayTime;
    /// <summary>
    /// Seconds the enemy parent has had no children in a row; any child resets it.
    /// </summary>
    private float childindex;
    public Animator anim;

    void Update()
    {
        if (IsFlyAway)
        {
            IsFlyAwayTime += Time.deltaTime;
            // The restore block repeats every frame after 3 s until the destroy takes effect;
            // camera mode 1 with a null target returns the view to the player.
            if (IsFlyAwayTime >= 3)
            {
                AbstractTargetFollower.inis.FindAndTargetPlayer(1, null);
                GameplayUI.SetActive(true);
                Joystick_Region.SetActive(true);
                Jump_Button.SetActive(true);
                Destroy(TowerDefenseObj);
            }
            anim.SetBool("Fly", true);
            transform.Translate(Vector3.up * 13 * Time.deltaTime);
        }
        if (IsRefresh)
        {
            // The wave only counts as cleared after 10 s with no children in a row, so a brief
            // empty gap between spawns does not end the event.
            if (EnemyObjParet.transform.childCount == 0)
            {
                childindex += Time.deltaTime;
                if (childindex >= 10)
                {
                    IsEnemyDeath = true;
                    childindex = 0;
                }
            }
            else
            {
                childindex = 0;
            }
            // The collision intro leaves index at 1. Update then spawns while index is 1 through
            // 17, for 17 timed waves plus the intro wave.
            if (index <= 17)
            {
                TimeIndex += Time.deltaTime;
                if (TimeIndex > RefreshTime)
                {
                    RefreshTime = 5;
                    GameObject pre = Instantiate(Resources.Load<GameObject>("Enemy/zombie"));
                    GameObject pre1 = Instantiate(Resources.Load<GameObject>("Enemy/Missile"));
                    GameObject pre2 = Instantiate(Resources.Load<GameObject>("Enemy/TreeEnemy"));
                    pre.transform.parent = EnemyObjParet.transform;
                    pre1.transform.parent = EnemyObjParet.transform;
                    pre2.transform.parent = EnemyObjParet.transform;
                    // Random.Range with int arguments returns 1, 2 or 3. Each value rotates the
                    // three enemy types across the three portals, so every portal gets exactly one
                    // enemy per wave.
                    suiji = Random.Range(1, 4);
                    if (suiji == 1)
                    {
                        pre.transform.position = new Vector3(Portalpos.transform.position.x, 10.81f, Portalpos.transform.position.z);
                        pre.GetComponent<EnemyAiNew>().EnemyType = 9;
                        pre1.transform.position = new Vector3(Portalpos1.transform.position.x, 10.81f, Portalpos1.transform.position.z);
                        pre1.GetComponent<NpcDeformed>().TypeNpc = 2;
                        // The enable/disable loops over EnemyObj children use this name to choose
                        // NpcDeformed over EnemyAiNew.
                        pre1.name = "NpcDeformed";
                        pre2.transform.position = new Vector3(Portalpos2.transform.position.x, 10.81f, Portalpos2.transform.position.z);
                        pre2.transform.localEulerAngles = new Vector3(0, 0, 0);
                        pre2.GetComponent<EnemyAiNew>().EnemyType = 11;
                        pre2.GetComponent<bl_MiniMapItem>().enabled = false;
                    }
                    else if (suiji == 2)
                    {
                        pre.transform.position = new Vector3(Portalpos1.transform.position.x, 10.81f, Portalpos1.transform.position.z);
                        pre.GetComponent<EnemyAiNew>().EnemyType = 9;
                        pre1.transform.position = new Vector3(Portalpos2.transform.position.x, 10.81f, Portalpos2.transform.position.z);
                        pre1.GetComponent<NpcDeformed>().TypeNpc = 2;
                        pre1.name = "NpcDeformed";
                        pre2.transform.position = new Vector3(Portalpos.transform.position.x, 10.81f, Portalpos.transform.position.z);
                        pre2.transform.localEulerAngles = new Vector3(0, 0, 0);
                        pre2.GetComponent<EnemyAiNew>().EnemyType = 11;
                        pre2.GetComponent<bl_MiniMapItem>().enabled = false;
                    }
                    else
                    {
                        pre.transform.position = new Vector3(Portalpos2.transform.position.x, 10.81f, Portalpos2.transform.position.z);
                        pre.GetComponent<EnemyAiNew>().EnemyType = 9;
                        pre1.transform.position = new Vector3(Portalpos.transform.position.x, 10.81f, Portalpos.transform.position.z);
                        pre1.GetComponent<NpcDeformed>().TypeNpc = 2;
                        pre1.name = "NpcDeformed";
                        pre2.transform.position = new Vector3(Portalpos1.transform.position.x, 10.81f, Portalpos1.transform.position.z);
                        pre2.transform.localEulerAngles = new Vector3(0, 0, 0);
                        pre2.GetComponent<EnemyAiNew>().EnemyType = 11;
                        pre2.GetComponent<bl_MiniMapItem>().enabled = false;
                    }
                    // The wave spawned while index is 17, the last one, gets a zombie at double
                    // scale.
                    if (index == 17)
                    {
                        pre.transform.localScale = new Vector3(2, 2, 2);
                    }

                    index++;
                    // These checks run after the increment, so the 15 s gap follows the 4th, 7th,
                    // 10th and 13th waves.
                    if (index == 4 || index == 7 || index == 10 || index == 13)
                    {
                        RefreshTime += 10;
                    }
                    TimeIndex = 0;
                    IsEnemyDeath = false;
                }
            }
            else if (IsEnemyDeath)
            {
                GameplayUI.SetActive(false);
                Joystick_Region.SetActive(false);
                Jump_Button.SetActive(false);
                ReturnPlot();
                EnemyObj.SetActive(true);
                IsRefresh = false;
            }
        }
        // The static flag is set by TowerDefenseCollider's trigger and stays set until ReturnPlot2
        // or ReturnPlo2 clears it. Meanwhile every frame re-shows Defense, points the camera at
        // Porta3, hides the controls and disables AI on EnemyObj children.
        if (TowerDefenseCollider.IsPlayer)
        {
            Defense.SetActive(true);

            AbstractTargetFollower.inis.FindAndTargetPlayer(7, Porta3);
            GameplayUI.SetActive(false);
            Joystick_Region.SetActive(false);
            Jump_Button.SetActive(false);
            foreach (Transform child in EnemyObj.transform)
            {
                if (child.name == "NpcDeformed")
                {
                    child.gameObject.GetComponent<NpcDeformed>().enabled = false;
                }
                else
                {
                    child.gameObject.GetComponent<EnemyAiNew>().enabled = false;
                }
            }
        }

    }
    private float total_power;
    bool Isswitch;
    int index;//记录当前难度波数
    void OnCollisionEnter(Collision other)
    {
        // Isswitch latches on the first Player contact, so the intro can run at most once; if
        // IsRefresh is already true the intro is skipped but the latch is still set.
        if (!Isswitch)
        {
            if (other.gameObject.tag == "Player")
            {
                if (!IsRefresh)
                {
                    AbstractTargetFollower.inis.FindAndTargetPlayer(5, Portal);
                    GameplayUI.SetActive(false);
                    Joystick_Region.SetActive(false);
                    Jump_Button.SetActive(false);
                    Portalpos.SetActive(true);
                    Portalpos1.SetActive(true);
                    Portalpos2.SetActive(true);
                    // The 4 s delay keeps the camera on the portal before ReturnPlayer restores
                    // control and starts the wave timer.
                    Invoke("ReturnPlayer", 4);
                    TDzombie();
                    TDMissile();
                    TDTree();
                    // Counts the intro trio as the first wave.
                    index++;
                }
                Isswitch = true;
            }
        }
    }
    /// <summary>
    /// The three TD spawn methods together give the intro wave the same layout as suiji == 1 in
    /// Update. Each uses its portal's x and z with y fixed at 10.81.
    /// </summary>
    void TDzombie()
    {
        GameObject pre = Instantiate(Resources.Load<GameObject>("Enemy/zombie"));
        pre.transform.parent = EnemyObjParet.transform;
        pre.transform.position = new Vector3(Portalpos.transform.position.x, 10.81f, Portalpos.transform.position.z);
        pre.GetComponent<EnemyAiNew>().EnemyType = 9;
    }
    void TDMissile()
    {
        GameObject pre = Instantiate(Resources.Load<GameObject>("Enemy/Missile"));
        pre.transform.parent = EnemyObjParet.transform;
        pre.transform.position = new Vector3(Portalpos1.transform.position.x, 10.81f, Portalpos1.transform.position.z);
        pre.GetComponent<NpcDeformed>().TypeNpc = 2;
        pre.name = "NpcDeformed";
    }
    void TDTree()
    {
        GameObject pre = Instantiate(Resources.Load<GameObject>("Enemy/TreeEnemy"));
        pre.transform.parent = EnemyObjParet.transform;
        pre.transform.position = new Vector3(Portalpos2.transform.position.x, 10.81f, Portalpos2.transform.position.z);
        pre.GetComponent<EnemyAiNew>().EnemyType = 11;
        pre.GetComponent<bl_MiniMapItem>().enabled = false;
    }
    /// <summary>
    /// Restores the controls and player camera, enables wave spawning and shows the tips panel.
    /// </summary>
    void ReturnPlayer()
    {
        GameplayUI.SetActive(true);
        Joystick_Region.SetActive(true);
        Jump_Button.SetActive(true);
        AbstractTargetFollower.inis.FindAndTargetPlayer(1, null);
        IsRefresh = true;
        DialogBoxTipsPanel.SetActive(true);
    }
    /// <summary>
    /// Clearing IsRefresh here and in the caller keeps Update from re-entering the end branch
    /// during the 4 s camera shot on Porta2.
    /// </summary>
    void ReturnPlot()
    {
        AbstractTargetFollower.inis.FindAndTargetPlayer(6, Porta2);
        Invoke("ReturnPlo1", 4);
        IsRefresh = false;
    }
    /// <summary>
    /// Re-enables the EnemyObj AI components that the IsPlayer branch of Update disables.
    /// </summary>
    void ReturnPlo1()
    {
        AbstractTargetFollower.inis.FindAndTargetPlayer(1, null);
        GameplayUI.SetActive(true);
        Joystick_Region.SetActive(true);
        Jump_Button.SetActive(true);
        foreach (Transform child in EnemyObj.transform)
        {
            if (child.name == "NpcDeformed")
            {
                child.gameObject.GetComponent<NpcDeformed>().enabled = true;
            }
            else
            {
                child.gameObject.GetComponent<EnemyAiNew>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Clears IsPlayer so Update stops re-running the Defense branch. It then freezes the
    /// rigidbody, moves this object to a fixed local position, hides the health bar, aims the
    /// camera at Porta4 and opens the dialog after 1.5 s.
    /// </summary>
    public void ReturnPlot2()
    {
        TowerDefenseCollider.IsPlayer = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.localPosition = new Vector3(156.46f, 45, -276.41f);
        HealthBarObj.SetActive(false);
        AbstractTargetFollower.inis.FindAndTargetPlayer(8, Porta4);
        Invoke("DialogBox", 1.5f);
    }
    void DialogBox()
    {
        DialogBoxPanel.SetActive(true);
    }

    float suiji;
    /// <summary>
    /// Ignores hits once power is at or below 0, so sound and bar stop updating after the destroy.
    /// For example, with power 100 and a hit of 2, power becomes 98 and the bar reads 0.98.
    /// </summary>
    public void HealthDeduct(float damage, string r = "")
    {
        if (power <= 0)
        {
            return;
        }
        power -= damage;
        Hudscript.inst.FistSound.Play();
        // Uses Image fill when an Image exists; otherwise it scales the bar's x by the same ratio
        // and sets y and z to 1.0098.
        if (healthBar.GetComponent<Image>() != null)
        {
            healthBar.GetComponent<Image>().fillAmount = power / total_power;
        }
        else
        {
            healthBar.transform.localScale = new Vector3(power / total_power, 1.0098f, 1.0098f);
        }

        if (power <= 0)
        {
            Destroy(TowerDefenseObj);
        }
    }
}
