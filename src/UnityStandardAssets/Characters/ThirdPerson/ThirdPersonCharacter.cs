/*
 * Turns the hero's attack animation events into fist state. A start event naming a kick or punch
 * records which one in KillEverythingType and activates the Quantao fist object Co. The end event
 * hides it again and clears IsAnimEnd.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	// 主角：跳跃力、拳套挂点，以及攻击动画事件（开关拳头碰撞体 Quantao.Co）
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public float m_JumpPower = 12f;

		// 1 踢（击退），2 拳（眩晕），由 KillEverything 读取
		public int KillEverythingType;

		// 攻击动画播放中：Hudscript 按键时置 true，攻击结束事件清除
		public bool IsAnimEnd;

		public GameObject LeftQuantao;

		public GameObject RightQuantao;

		private Quantao m_Quantao;

		private void Awake()
		{
			this.m_Quantao = base.GetComponent<Quantao>();
		}

		private void Start()
		{
			// The fist starts hidden, so no hit can land before the first attack event.
			this.SetFist(false);
		}

		// 攻击开始事件：参数以 "kick" 开头为踢，以 "punch" 开头为拳（不分大小写）
		public void AttackStartEvent(string attack)
		{
			if (string.IsNullOrEmpty(attack))
			{
				return;
			}
			string kind = attack.ToLowerInvariant();
			if (kind.StartsWith("kick"))
			{
				this.KillEverythingType = 1;
			}
			else if (kind.StartsWith("punch"))
			{
				this.KillEverythingType = 2;
			}
			else
			{
				// An unknown attack name leaves both the type and the fist unchanged.
				return;
			}
			this.SetFist(true);
		}

		// 攻击结束事件：关闭拳头，允许下一次攻击
		public void AttackEndEvent(string end)
		{
			this.SetFist(false);
			this.IsAnimEnd = false;
		}

		private void SetFist(bool on)
		{
			if (this.m_Quantao != null && this.m_Quantao.Co != null)
			{
				this.m_Quantao.Co.SetActive(on);
			}
		}
	}
}
