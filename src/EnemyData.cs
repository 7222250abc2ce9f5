/*
 * Holds an enemy's health and reward values, set per instance.
 */
using UnityEngine;

public class EnemyData : MonoBehaviour {

	public float health;
	public int reward;
}
