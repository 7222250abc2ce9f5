/*
 * Makes a house enemy turn toward the player and throw bullets while its top collider reports
 * IsWake. Within 40 units it sets the Touzhi animator flag and, once, hooks an animation event on
 * the controller's first clip. That event calls StartEvent with "end", which spawns a HouseBullet
 * at obj. Bullets are named "Houseszidan" because HousesBullet only homes when it has that name.
 */
using UnityEngine;

public class Houses : MonoBehaviour
{
    AnimationClip[] clips;

    public Animator anim;

    private GameObject Player;

    private AnimationClip clip;

    private AnimationEvent evt;

    public GameObject obj;

    public GameObject Health;

    public GameObject TopCollder;

    private float time;

    private float distance;

    private GameObject zidan;

	// Use this for initialization
	void Start ()
	{
	    Player = GameObject.FindGameObjectWithTag("Player");
        evt = new AnimationEvent();
        evt.stringParameter = "end";
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (TopCollder.GetComponent<HousesTopCollder>().IsWake == true)
	    {
	        anim.SetBool("Idle", true);                                                        
            distance = Vector3.Distance(this.transform.position, Player.transform.position);
            if (distance <= 40)
            {
                RotateFollow();
                anim.SetBool("Fuhuo",false);
                anim.SetBool("Idle", false);
                anim.SetBool("Touzhi", true);
                // clip is only set here, so the event is added to the clip once rather than every
                // frame.
                if (clip == null)
                {
                    clip = anim.runtimeAnimatorController.animationClips[0];
                    evt.functionName = "StartEvent";
                    clip.AddEvent(evt);
                }
            }
            else
            {
                anim.SetBool("Idle", true);
                anim.SetBool("Touzhi", false);
            }
	    }
	}

    /// <summary>
    /// Only the "end" parameter set in Start spawns a bullet.
    /// </summary>
    public void StartEvent(string str)
    {
        if (str == "end")
        {
            zidan = Instantiate(Resources.Load<GameObject>("Enemy/HouseBullet"));
            zidan.transform.position = new Vector3(this.obj.transform.position.x, this.obj.transform.position.y,
                this.obj.transform.position.z);
            zidan.name = "Houseszidan";
        }
    }
    void CleanAllEvent()
    {
        for (int i = 0; i < clips.Length; i++)
        {
            clips[i].events = null;
        }

        Debug.Log("清除所有事件");
    }
    
    /// <summary>
    /// Spawns a bullet at the house itself, with zero rotation, instead of at obj.
    /// </summary>
    public void HousesEvent()
    {

        zidan = Instantiate(Resources.Load<GameObject>("Enemy/HouseBullet"));
        zidan.transform.position = new Vector3(this.transform.position.x, this.transform.position.y,
            this.transform.position.z);
        zidan.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        zidan.name = "Houseszidan";
    }
     
    /// <summary>
    /// Slerps 30% of the way each frame toward the horizontal direction from the player to the
    /// house; y is zeroed so the house never tilts.
    /// </summary>
    private void RotateFollow()
    {
        Vector3  fromPlayer = this.transform.position - Player.transform.position;
        fromPlayer.y = 0;
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(fromPlayer), 0.3f);
    }
}
