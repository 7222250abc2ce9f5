/*
 * Lets the player step through four characters with left and right buttons and shows the coin
 * balance. The buttons change only characterNo, which stays in 1 to 4. Update then shows the
 * matching model and arrows every frame, so the view follows the index. Characters must hold at
 * least four entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelection : MonoBehaviour
{
	private void Start()
	{
		this.characterNo = 1;
		this.Characters[0].SetActive(true);
		this.Characters[1].SetActive(false);
		this.Characters[2].SetActive(false);
		this.Characters[3].SetActive(false);
	}

	private void OnEnable()
	{
		if (PlayerPrefs.GetString("UnlockPlayer4") == "1")
		{
			// The new-character hint is hidden only when "UnlockPlayer4" is stored as "1";
			// otherwise it keeps its scene state.
			this.NewTips.SetActive(false);
		}
		this.Roar1.Play();
	}

	/// <summary>
	/// Returns true only when the stored "Jiesuo" date falls on an earlier calendar day; for
	/// example, yesterday gives true, while any time today or a future date gives false.
	/// </summary>
	public bool IsOneDay()
	{
		DateTime d = Convert.ToDateTime(PlayerPrefs.GetString("Jiesuo"));
		DateTime t = DateTime.Now;
		// Comparing year, month and day first makes a stored time later today count as the same
		// day, not as the past.
		if (d.Year == t.Year && d.Month == t.Month && d.Day == t.Day)
		{
			return false;
		}
		if (DateTime.Compare(d, t) < 0)
		{
			return true;
		}
		return false;
	}

	private void Update()
	{
		this.Wallet.text = " " + GameData.GetRewardCoin().ToString();
		if (this.characterNo == 1)
		{
			// Index 1 hides only the left arrow and leaves the right arrow as it was; states 2 and
			// 3 re-enable both arrows.
			this.leftBtn.SetActive(false);
			this.Characters[0].SetActive(true);
			this.Characters[1].SetActive(false);
			this.Characters[2].SetActive(false);
			this.Characters[3].SetActive(false);
		}
		if (this.characterNo == 2)
		{
			this.leftBtn.SetActive(true);
			this.rightBtn.SetActive(true);
			this.Characters[0].SetActive(false);
			this.Characters[1].SetActive(true);
			this.Characters[2].SetActive(false);
			this.Characters[3].SetActive(false);
		}
		if (this.characterNo == 3)
		{
			this.leftBtn.SetActive(true);
			this.rightBtn.SetActive(true);
			this.Characters[0].SetActive(false);
			this.Characters[1].SetActive(false);
			this.Characters[2].SetActive(true);
			this.Characters[3].SetActive(false);
		}
		if (this.characterNo == 4)
		{
			this.rightBtn.SetActive(false);
			this.Characters[0].SetActive(false);
			this.Characters[1].SetActive(false);
			this.Characters[2].SetActive(false);
			this.Characters[3].SetActive(true);
		}
	}

	public void leftBtnPressed()
	{
		if (this.characterNo > 1)
		{
			// The decrement is clamped at 1, so pressing left on the first character replays its
			// roar without moving.
			this.characterNo--;
		}
		if (this.characterNo == 1)
		{
			this.Roar1.Play();
		}
		if (this.characterNo == 2)
		{
			this.Roar2.Play();
		}
		if (this.characterNo == 3)
		{
			this.Roar3.Play();
		}
		if (this.characterNo == 4)
		{
			// The fourth character has no clip of its own and reuses Roar1.
			this.Roar1.Play();
		}
	}

	public void rightBtnPressed()
	{
		if (this.characterNo < 4)
		{
			this.characterNo++;
		}
		if (this.characterNo == 1)
		{
			this.Roar1.Play();
		}
		if (this.characterNo == 2)
		{
			this.Roar2.Play();
		}
		if (this.characterNo == 3)
		{
			this.Roar3.Play();
		}
		if (this.characterNo == 4)
		{
			this.Roar1.Play();
		}
	}

	public GameObject[] Characters;

	public AudioSource Roar1;

	public AudioSource Roar2;

	public AudioSource Roar3;

	public GameObject leftBtn;

	public GameObject rightBtn;

	public GameObject NewTips;

	public Text Wallet;

	private int characterNo = 1;
}
