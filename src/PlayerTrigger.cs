/*
 * Lets the player pass through obstacles on layers 13 (capsule colliders) and 16 (box colliders).
 * On contact each collider becomes a trigger and is queued in objlist. One second later, test
 * turns every queued collider solid again and empties the list. Several contacts within that
 * second each schedule a test call; the first call restores them all, and the later ones find an
 * empty list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 13)
		{
			Debug.Log(other.gameObject.name);
			if (other.GetComponent<CapsuleCollider>() == null)
			{
				// A layer-13 object without a capsule collider is only renamed and is not queued.
				other.name = "ccc";
				return;
			}
			other.GetComponent<CapsuleCollider>().isTrigger = true;
			this.objlist.Add(other.gameObject);
			base.Invoke("test", 1f);
			return;
		}
		if (other.gameObject.layer == 16)
		{
			other.GetComponent<BoxCollider>().isTrigger = true;
			this.objlist.Add(other.gameObject);
			base.Invoke("test", 1f);
		}
	}

	private void test()
	{
		for (int i = 0; i < this.objlist.Count; i++)
		{
			if (this.objlist[i].layer == 13)
			{
				this.objlist[i].GetComponent<CapsuleCollider>().isTrigger = false;
			}
			if (this.objlist[i].layer == 16)
			{
				this.objlist[i].GetComponent<BoxCollider>().isTrigger = false;
			}
			// The list is cleared on the last iteration, which also ends the loop because Count
			// drops to zero.
			if (i == this.objlist.Count - 1)
			{
				this.objlist.Clear();
			}
		}
	}

	/// <summary>
	/// After half a second, turns the collider that matches the given layer index back into a
	/// trigger.
	/// </summary>
	private IEnumerator PlayerGap(GameObject obj, int index)
	{
		yield return new WaitForSeconds(0.5f);
		if (index == 13)
		{
			obj.GetComponent<CapsuleCollider>().isTrigger = true;
		}
		else if (index == 16)
		{
			obj.GetComponent<BoxCollider>().isTrigger = true;
		}
		yield break;
	}

	private List<GameObject> objlist = new List<GameObject>();
}
