/*
 * Moves a camera rig onto its target's position every LateUpdate, after the scripts' Update moves
 * have run. With no target, it falls back to the Player-tagged object.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	// 摄像机支架：每帧跟随目标（传送门、剧情NPC，默认为主角）
	public class AbstractTargetFollower : MonoBehaviour
	{
		public static AbstractTargetFollower inis;

		public Transform m_Target;

		private void Awake()
		{
			AbstractTargetFollower.inis = this;
		}

		// index 1：回到主角；2：剧情NPC(JuqQngNPC)；其他：传入的 target
		public void FindAndTargetPlayer(int index, GameObject target)
		{
			// Only index 2 with a null target looks for the JuqQngNPC. Any remaining null,
			// including an NPC that is not found, falls to the Player-tagged object, and m_Target
			// becomes null when neither exists.
			if (target == null && index == 2)
			{
				JuqQngNPC npc = UnityEngine.Object.FindObjectOfType<JuqQngNPC>();
				if (npc != null)
				{
					target = npc.gameObject;
				}
			}
			if (target == null)
			{
				target = GameObject.FindGameObjectWithTag("Player");
			}
			this.m_Target = (target != null) ? target.transform : null;
		}

		private void LateUpdate()
		{
			if (this.m_Target == null)
			{
				// Retried every frame, so a player that appears later is picked up.
				this.FindAndTargetPlayer(1, null);
				if (this.m_Target == null)
				{
					return;
				}
			}
			base.transform.position = this.m_Target.position;
		}
	}
}
