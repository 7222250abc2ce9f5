/*
 * Drives the special-attack cooldown cover, taking its length from the selected character.
 * Hudscript's specialAttackPressed flag restarts the countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialAttackLoading : MonoBehaviour
{
	private void Start()
	{
		this.hud = UnityEngine.Object.FindObjectOfType<Hudscript>();
		if (Constants.selectedCharacter == 0)
		{
			this.duration = 11f;
		}
		else if (Constants.selectedCharacter == 1)
		{
			this.duration = 4f;
		}
		else if (Constants.selectedCharacter == 2)
		{
			this.duration = 8f;
		}
		else if (Constants.selectedCharacter == 3)
		{
			this.duration = 4f;
		}
	}

	private void Update()
	{
		if (this.loadingCover.fillAmount > 0f && !this.hud.specialAttackPressed)
		{
			this.timer += Time.deltaTime;
			// The fill drops from 1 to 0 over duration; for example, character 2 gives 8 s, so
			// after 4 s the fill is 0.5. Lerp clamps t, so the fill stops at 0 and the else branch
			// resets it.
			this.loadingCover.fillAmount = Mathf.Lerp(1f, 0f, this.timer / this.duration);
		}
		else
		{
			this.timer = 0f;
			this.loadingCover.gameObject.SetActive(false);
			this.loadingCover.fillAmount = 1f;
		}
		// The reset above runs first on a press frame, so the cover reappears full before the flag
		// is cleared.
		if (this.hud.specialAttackPressed)
		{
			this.loadingCover.gameObject.SetActive(true);
			this.hud.specialAttackPressed = false;
		}
	}

	public Image loadingCover;

	private Hudscript hud;

	private float timer;

	private float duration = 11f;
}
