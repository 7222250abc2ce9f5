/*
 * Drives a NavMeshAgent around its waypoints in a loop. Each waypoint's destination is set once;
 * when the car comes within 2 units of it horizontally, the index moves on and the next
 * destination is set. Re-enabling clears IsMoving so the destination is set again.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 交通车辆（Car、CarTaxi）：启用时用 NavMeshAgent 沿路点循环行驶
/// 被打、出租车开门时调用者关掉本脚本和 NavMeshAgent，之后再打开
/// DestructionPrefab：车被毁时调用者在原地生成的残骸
/// </summary>
public class NavMeshMovementTraffic : MonoBehaviour
{
	public Transform[] waypoints;//路点
	public GameObject DestructionPrefab;//残骸

	private NavMeshAgent agent;
	private int index;//当前路点
	private bool IsMoving;//已设当前路点为目的地

	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
	}

	void OnEnable()
	{
		IsMoving = false;
	}

	void OnDisable()
	{
		//停在原地：调用者之后单独打开 NavMeshAgent 时车不会自己开走
		if (agent != null && agent.enabled && gameObject.activeInHierarchy)
		{
			agent.SetDestination(transform.position);
		}
	}

	void Update()
	{
		if (agent == null || !agent.enabled || waypoints == null || waypoints.Length == 0)
		{
			IsMoving = false;
			return;
		}
		Vector3 target = waypoints[index].position;
		if (Vector3.Distance(transform.position, new Vector3(target.x, transform.position.y, target.z)) < 2f)
		{
			// With three waypoints the index goes 0, 1, 2, 0.
			index = (index + 1) % waypoints.Length;
			IsMoving = false;
		}
		if (!IsMoving)
		{
			agent.SetDestination(waypoints[index].position);
			IsMoving = true;
		}
	}
}
