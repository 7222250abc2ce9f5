/*
 * Drives a three-key objective: a Player entering a trigger on an object named "key" raises
 * CheckpointSystem.Interest.MissionTarget, updates the HUD and destroys the key; a Player touching
 * "longzi" once the count is 3 sets IsComplete and starts its Animator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class CollisionSystem : MonoBehaviour
{
	private Hudscript hud;
    private Animator anim;
    
    void Start() {
    	hud = FindObjectOfType<Hudscript> ();
    }
    void Update () {
    	
	}
    void OnCollisionEnter(Collision other)
    {
    Debug.Log (name + "--------");
    	if (name == "longzi" && other.gameObject.tag == "Player" && CheckpointSystem.Interest.MissionTarget == 3) {
    		
	    	CheckpointSystem.Interest.IsComplete = true;
	    	anim = gameObject.GetComponent<Animator> ();
	    	anim.enabled = true;
    	}
   }
    void OnTriggerEnter(Collider other)
    {

        if (name=="key" && other.gameObject.tag == "Player") {
			CheckpointSystem.Interest.MissionTarget += 1;
			Debug.Log ("----");
			// The total is fixed at 3, so the second key shows "2/3".
			hud.Lvel4Text.GetComponent<Text>().text = CheckpointSystem.Interest.MissionTarget+ "/3";
			CoinAnimation.Instance.GetPlay (1, 1, true, hud.Lvel4Text.transform);
					Destroy (gameObject);
		}
    }
}
