/*
 * Every 240 s, schedules each inactive car in carindex to reactivate 60 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaxiCarRefresh : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.timecar += Time.deltaTime;
		if (this.timecar >= 240f)
		{
			for (int i = 0; i < this.carindex.Length; i++)
			{
				if (!this.carindex[i].activeSelf)
				{
					base.StartCoroutine(this.CarRefresh(this.carindex[i]));
				}
				if (i == this.carindex.Length - 1)
				{
					// The timer is reset only on the last index, so an empty carindex array never
					// resets it and schedules no cars.
					this.timecar = 0f;
				}
			}
		}
	}

	private IEnumerator CarRefresh(GameObject obj)
	{
		yield return new WaitForSeconds(60f);
		// The ambulance gets its health and type restored before reactivation, and only if nothing
		// enabled it during the wait.
		if (obj.name == "Ambulance" && !obj.activeSelf)
		{
			obj.GetComponent<CarTaxi>().Carhp = 5;
			obj.GetComponent<CarTaxi>().CarType = 1;
		}
		if (!obj.activeSelf)
		{
			obj.SetActive(true);
		}
		yield break;
	}

	private List<GameObject> car;

	public GameObject[] carindex;

	private float timecar;
}
