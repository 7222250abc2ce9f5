/*
 * A pickup that raises the player's jump power to 30, saves that value as "JumpH", sets the static
 * JumpEnd flag and then destroys itself.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class Propwad : MonoBehaviour
	{
		private void Start()
		{
		}

		private void Update()
		{
		}

		private void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.tag == "Player")
			{
				base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
				Propwad.JumpEnd = true;
				// Assumes the player object carries a ThirdPersonCharacter.
				this.m_Character = other.gameObject.GetComponent<ThirdPersonCharacter>();
				this.m_Character.m_JumpPower = 30f;
				PlayerPrefs.SetFloat("JumpH", 30f);
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}

		private ThirdPersonCharacter m_Character;

		public static bool JumpEnd = false;
	}
}
