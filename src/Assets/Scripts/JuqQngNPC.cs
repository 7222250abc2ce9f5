/*
 * Runs a scripted walk for this NPC while Pengzhuang.ins.isbook is true. It hides both UI objects,
 * calls FindAndTargetPlayer with 2 and moves through wayPoints, changing speed, facing and
 * animator values as certain points are reached. After point 11 it walks to one fixed position,
 * then end1 sinks it to a lower one with "isDead" set. end2 restores the UI, calls
 * FindAndTargetPlayer with 1, clears isbook, sets JuqingEnd and destroys the NPC.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;

namespace UnityStandardAssets.Cameras
{
	public class JuqQngNPC : MonoBehaviour
	{
		public Transform[]wayPoints;
		int index;
		int speed = 3;
		private Animator m_Animator;
		public GameObject Ui;
		public GameObject caozuoUi;
		public GameObject prop_1;
		private Rigidbody m_Rigidbody;
		public GameObject instance;
		bool yidong = true;
		bool endbool = true;
		bool iconendbool = true;
		public static bool JuqingEnd = false;


		void Start ()
		{
			m_Animator = GetComponent<Animator> ();
			gameObject.SetActive (true);
			m_Rigidbody = GetComponent<Rigidbody> ();
			Jiazai ();
		}
	
		void Update ()
		{
			// Nothing happens until isbook is set.
			if (Pengzhuang.ins.isbook == true) {
				if (prop_1 != null) {
					prop_1.SetActive (true);
				}
			
				if (yidong == true) {

					Ui.SetActive (false);
					caozuoUi.SetActive (false);
					gameObject.SetActive (true);
					AbstractTargetFollower.inis.FindAndTargetPlayer (2, null); 
					if (transform.localPosition != wayPoints [index].localPosition) {
						if (index < 5) {
							m_Animator.SetFloat ("Forward", 5, 0.1f, Time.deltaTime);
						}

						MovePoints ();
					} else {
						// Per reached point: 2 turns to yaw 90, 3 sets speed 8, 4 starts the jump,
						// 10 lands, and 11 stops the walk and sets speed 4 for end.
						if (index == 11) {	
							yidong = false;
							speed = 4;
					
						} else if (index == 2) {
							transform.localEulerAngles = new Vector3 (0, 90, 0);
					
						} else if (index == 3) {
							speed = 8;

						} else if (index == 4) {
							m_Animator.SetBool ("OnGround", false);
							m_Animator.SetFloat ("Jump", 30);
						} else if (index == 10) {
							m_Animator.SetBool ("OnGround", true);
					
							m_Animator.SetFloat ("Forward", 5, 0.1f, Time.deltaTime);
						}

						index = (index + 1) % wayPoints.Length;
				
					}
				} else {
					// end1 clears endbool, so once it has run it keeps being chosen on every later
					// frame.
					if (transform.localPosition != new Vector3 (209.4f, 31.17f, -255f) && endbool == true) {

						end ();

					} else {
						end1 ();
					}
					
				}

			
			}


		}




		void MovePoints ()
		{
			// At speed 3 and a 0.02-second frame, the NPC moves 0.06 units.
			float step = speed * Time.deltaTime;

			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, wayPoints [index].position, step); 

		}

		public void end ()
		{
		
			m_Animator.SetBool ("Crouch", false);


			transform.localEulerAngles = new Vector3 (0, -90, 0);
			float step = speed * Time.deltaTime;

			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, new Vector3 (209.4f, 31.17f, -255f), step); 

		}

		public void end1 ()
		{



			endbool = false;
			// The drop uses a fixed 20 units per second instead of speed.
			float step = 20 * Time.deltaTime;
			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, new Vector3 (205.4f, 10.90f, -255f), step); 
			m_Animator.SetBool ("isDead", true);
			// end1 runs on every frame, so end2 first runs about 4 seconds after the first call.
			Invoke ("end2", 4f);
			// Exact equality holds once MoveTowards lands on the target, whose y is 10.90.
			if (gameObject.transform.localPosition.y == 10.9f) {
				instance.SetActive (true);
			}

		}

		public void end2 ()
		{
			Pengzhuang.ins.isbook = false;
			Destroy (this.gameObject);
			Ui.SetActive (true);
			caozuoUi.SetActive (true);
			AbstractTargetFollower.inis.FindAndTargetPlayer (1, null); 
			JuqingEnd = true;
		}

		void Jiazai ()
		{
			// Kept hidden from the start until end1 reaches the lower point.
			instance.SetActive (false);
		}
	}
}
