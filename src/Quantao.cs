/*
 * Sets this character's animation speed each frame from the selected character and stored power-up
 * flags. It also toggles the Cd object by height. Quantaoins holds the first instance that starts,
 * and Co is a public handle that other code reads.
 */
using UnityEngine;

public class Quantao : MonoBehaviour
{
	private void Start()
	{
		if (Quantao.Quantaoins == null)
		{
			Quantao.Quantaoins = this;
		}
		this.m_Animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
		// The gap between 11 and 20 leaves Cd unchanged, so it only flips after a clear rise or
		// fall.
		if (base.gameObject.transform.position.y >= 20f)
		{
			this.Cd.SetActive(true);
		}
		else if (base.gameObject.transform.position.y <= 11f)
		{
			this.Cd.SetActive(false);
		}
		if (Constants.selectedCharacter == 1)
		{
			this.animatorInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
			if (this.animatorInfo.IsName("Grounded"))
			{
				this.m_Animator.speed = 1.5f;
			}
			else
			{
				this.m_Animator.speed = 3f;
			}
		}
		else if (Constants.selectedCharacter == 2)
		{
			this.animatorInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
			// Character 2 speeds up only while at least one of the five power-up flags is 1;
			// otherwise its speed is held at 1.
			if (PlayerPrefs.GetInt("QuantaoThunder") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex") == 1 || PlayerPrefs.GetInt("3Ultimate") == 1 || PlayerPrefs.GetInt("3UltimateIndex") == 1)
			{
				if (this.animatorInfo.IsName("Grounded"))
				{
					this.m_Animator.speed = 1f;
				}
				else
				{
					this.m_Animator.speed = 2f;
				}
			}
			else
			{
				this.m_Animator.speed = 1f;
			}
		}
		else if (Constants.selectedCharacter == 3)
		{
			this.animatorInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
			if (this.animatorInfo.IsName("Grounded"))
			{
				this.m_Animator.speed = 1.5f;
			}
			else
			{
				this.m_Animator.speed = 3f;
			}
		}
		else if (PlayerPrefs.GetInt("QuantaoThunder") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex") == 1 || PlayerPrefs.GetInt("3Ultimate") == 1 || PlayerPrefs.GetInt("3UltimateIndex") == 1)
		{
			this.animatorInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
			if (this.animatorInfo.IsName("Grounded"))
			{
				this.m_Animator.speed = 1f;
			}
			else
			{
				this.m_Animator.speed = 2f;
			}
		}
	}

	public static Quantao Quantaoins = null;

	private AnimatorStateInfo animatorInfo;

	private Animator m_Animator;

	public GameObject Co;

	public GameObject Cd;
}
