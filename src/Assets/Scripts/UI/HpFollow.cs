/*
 * Keeps a UI health bar over a world object by projecting the target's position to screen space
 * each frame and adding offsetPos; the first instance to start is kept in the static hpFollowunis.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

public class HpFollow : MonoBehaviour
{
	public Image imagebar;

	private RectTransform rectTrans;

	public GameObject target;

	public Vector2 offsetPos;

	public int value;

	public int Elvestype;

	private int maxValue = 30;

	public static HpFollow hpFollowunis = null;

	private int ElvesType;

	private void Start()
	{
		if (HpFollow.hpFollowunis == null)
		{
			HpFollow.hpFollowunis = this;
		}
		this.rectTrans = base.GetComponent<RectTransform>();
		this.Init();
	}

	private void Init()
	{
		this.value = this.maxValue;
		// Unity clamps fillAmount to 0–1, so assigning 30 shows a full bar.
		this.imagebar.fillAmount = this.value;
	}

	private void Update()
	{
		if (this.target == null)
		{
			Debug.Log("==");
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		ElvesType = target.GetComponent<Elves>().ElvesType;
		// For targets with ElvesType 3, offsetPos is replaced by a fixed 120-pixel lift.
		if (ElvesType == 3)
		{

			offsetPos = new Vector2(0,120);
		}
		Vector3 position = this.target.transform.position;
		Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, position);
		this.rectTrans.position = screenPoint + this.offsetPos;
	}
}
