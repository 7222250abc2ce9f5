/*
 * Deals damage on trigger contact: a Player-tagged collider loses damage through its
 * HealthController, an object named Ambulance through its Checkpoint, and anything else is
 * ignored.
 */
using UnityEngine;

/// <summary>
/// 任务敌人的手臂、腿（L_Arm、R_Arm、Leg）：EnemyAI 的动画事件打开碰撞体时，碰到玩家或救护车就扣血
/// </summary>
public class EnemyAttackCollider : MonoBehaviour
{
	public float damage;

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			other.GetComponent<HealthController> ().HealthDeduct (damage, string.Empty);
		} else if (other.gameObject.name == "Ambulance") {
			other.GetComponent<Checkpoint> ().HealthDeduct (damage, string.Empty);
		}
	}
}
