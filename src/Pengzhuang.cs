/*
 * Removes a pickup and its minimap entry when the player bumps into it, but only while the
 * "shijian" preference is "1". ins keeps the first started instance.
 */
using System;
using UnityEngine;

public class Pengzhuang : MonoBehaviour
{
	private void Start()
	{
		if (Pengzhuang.ins == null)
		{
			Pengzhuang.ins = this;
		}
	}

	private void Update()
	{
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player" && PlayerPrefs.GetString("shijian") == "1")
		{
			// isbook is set just before the object is destroyed.
			this.isbook = true;
			base.GetComponent<bl_MiniMapItem>().DestroyItem(true);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnCollisionExit(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
		}
	}

	public bool isbook;

	public static Pengzhuang ins = null;
}
