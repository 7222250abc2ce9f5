/*
 * Spawns copies of a key icon (type 1) or coin icon (any other type) in a row at this object and
 * flies each to the counter, or to a given target, at speed units per second, destroying it on
 * arrival. Instance is set in Awake, so it points to the last CoinAnimation to wake. A missing
 * icon or destination makes GetPlay do nothing.
 */
using System.Collections;
using UnityEngine;

// HUD 上：金币(0)或钥匙(1)图标飞向计数器，到达后销毁
public class CoinAnimation : MonoBehaviour
{
	public static CoinAnimation Instance;

	public GameObject CoinIcon;

	public GameObject KeyIcon;

	public Transform CoinTarget;

	public float speed = 1000f;

	public float spacing = 20f;

	private void Awake()
	{
		CoinAnimation.Instance = this;
	}

	public void GetPlay(int type, int count, bool toTarget = false, Transform target = null)
	{
		GameObject icon = (type == 1) ? this.KeyIcon : this.CoinIcon;
		Transform to = (toTarget && target != null) ? target : this.CoinTarget;
		if (icon == null || to == null)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			GameObject obj = UnityEngine.Object.Instantiate<GameObject>(icon);
			obj.transform.SetParent(base.transform);
			// Copies line up to the right: with count 3 and spacing 20 they start at x offsets 0,
			// 20 and 40.
			obj.transform.position = base.transform.position + new Vector3(this.spacing * i, 0f, 0f);
			obj.SetActive(true);
			base.StartCoroutine(this.Fly(obj, to));
		}
	}

	private IEnumerator Fly(GameObject obj, Transform to)
	{
		// Stops if the icon or target is destroyed. MoveTowards lands exactly on the target, so
		// the equality check ends the loop.
		while (obj != null && to != null && obj.transform.position != to.position)
		{
			obj.transform.position = Vector3.MoveTowards(obj.transform.position, to.position, this.speed * Time.deltaTime);
			yield return null;
		}
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj);
		}
	}
}
