/*
 * Handles world props by name and type. A "snacks" prop opens the quantao panel with every entry
 * except "9", and "snacks_1" shows only "9". An "IsSnacks" prop switches the camera for 2 s. A
 * prop with PropType 1 heals the player on trigger contact. Colliding with a JQNPC destroys the
 * prop.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class prop : MonoBehaviour
{
	private void Start()
	{
		if (prop.proins == null)
		{
			prop.proins = this;
		}
		this.hud1 = UnityEngine.Object.FindObjectOfType<Hudscript>();
	}

	private void Update()
	{
	}

	private void OnCollisionEnter(Collision other)
	{
		if (base.gameObject.name == this.Snacks && other.gameObject.tag == "Player")
		{
			Hudscript.inst.QuantaoPanel.SetActive(true);
			foreach (Transform child in Hudscript.inst.QuantaoPanelContent.transform)
			{
				if (child.gameObject.name == "9")
				{
					child.gameObject.SetActive(false);
				}
				else
				{
					child.gameObject.SetActive(true);
				}
			}
			// Both snack panels clear the selection: quantaoID goes to 0 and the first nine
			// SelectImage entries are hidden, so SelectImage needs at least nine elements.
			Hudscript.quantaoID = 0;
			for (int i = 0; i < 9; i++)
			{
				Hudscript.inst.SelectImage[i].SetActive(false);
			}
			return;
		}
		if (base.gameObject.name == "snacks_1" && other.gameObject.tag == "Player")
		{
			Hudscript.inst.QuantaoPanel.SetActive(true);
			foreach (Transform child in Hudscript.inst.QuantaoPanelContent.transform)
			{
				if (child.gameObject.name != "9")
				{
					child.gameObject.SetActive(false);
				}
				else
				{
					child.gameObject.SetActive(true);
				}
			}
			Hudscript.quantaoID = 0;
			for (int j = 0; j < 9; j++)
			{
				Hudscript.inst.SelectImage[j].SetActive(false);
			}
			return;
		}
		if (base.gameObject.name == this.IsSnacks && other.gameObject.tag == "Player")
		{
			AbstractTargetFollower.inis.FindAndTargetPlayer(3, null);
			// The camera switches to target mode 3, then SwitchCamera restores mode 1 after 2 s.
			base.Invoke("SwitchCamera", 2f);
			return;
		}
		if (other.gameObject.tag == "JQNPC")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && this.PropType == 1)
		{
			this.TreatmentProp(other.gameObject);
		}
	}

	public void TreatmentProp(GameObject obj)
	{
		// Hiding the renderer and collider stops a second pickup while the object waits 2 s before
		// being destroyed.
		base.gameObject.GetComponent<MeshRenderer>().enabled = false;
		base.gameObject.GetComponent<Collider>().enabled = false;
		// Power rises by 10 and caps at 100; for example, 85 becomes 95, and 93 becomes 100.
		if (obj.GetComponent<HealthController>().power >= 90f)
		{
			obj.GetComponent<HealthController>().power = 100f;
		}
		else
		{
			obj.GetComponent<HealthController>().power += 10f;
		}
		obj.GetComponent<HealthController>().HPobj.SetActive(true);
		this.hud1.UpdateHealthBar(obj.GetComponent<HealthController>().power);
		base.StartCoroutine(this.HpClose(obj));
	}

	private IEnumerator HpClose(GameObject obj)
	{
		yield return new WaitForSeconds(2f);
		obj.GetComponent<HealthController>().HPobj.SetActive(false);
		// The prop is destroyed only here, because destroying it earlier would stop this coroutine
		// before HPobj is hidden.
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	private void SwitchCamera()
	{
		AbstractTargetFollower.inis.FindAndTargetPlayer(1, null);
	}

	public static prop proins = null;

	public int PropType;

	public bool SnacksisOpen;

	private Hudscript hud1;

	private float TreatmentTime;

	private string Snacks = "snacks";

	private string IsSnacks = "IsSnacks";
}
