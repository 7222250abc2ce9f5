/*
 * Drives one character card on the selection screen. Each frame, Update sets the buy, price, lock
 * and select objects from the coin balance and the "P"+object name ownership flag. Index 3 is the
 * exception: it is unlocked by the "UnlockPlayer4" string instead of coins. BuyBtnPressed marks
 * the card owned and deducts its price. SelectPressed stores the character and its RoleTime, then
 * switches to the next screen.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour {
	/// <summary>
	/// Set only by the first card to run Start; later cards leave it pointing at that one.
	/// </summary>
	public static CharacterSelection inst=null;

	public GameObject BuyBtn;
	public GameObject PriceText;
	public GameObject Locked;
	public GameObject Select;
	public GameObject PlayerSelectionScreen;
	public GameObject MissionSelectionScreen;
	public GameObject xuanze;
	public int PlayerIndex;
	public int price;
	private int cash;
	// Use this for initialization
	void Start () {
		if (inst == null) {
			inst=this;
		} 
	}

	
	// Update is called once per frame
	void Update () {
		// For indexes other than 3, an owned card shows Select whatever the balance. An unowned
		// card with cash ≥ price enables BuyBtn; with less, it disables BuyBtn and shows Locked.
		// The ownership key uses the object name, so card names must differ.
		if (PlayerIndex != 3) {
			cash = GameData.GetRewardCoin ();
			if (cash >= price) {
				if (PlayerPrefs.GetInt ("P" + gameObject.name) == 0) {
					BuyBtn.GetComponent<UnityEngine.UI.Button> ().interactable = true;
					Locked.SetActive (false);
					Select.SetActive (false);
				} else {
					Select.SetActive (true);
					BuyBtn.SetActive (false);
					PriceText.SetActive (false);
					Locked.SetActive (false);
				}
			} else {
				if (PlayerPrefs.GetInt ("P" + gameObject.name) == 0) {
					BuyBtn.GetComponent<UnityEngine.UI.Button> ().interactable = false;
					Locked.SetActive (true);
					Select.SetActive (false);
				} else {
					Select.SetActive (true);
					BuyBtn.SetActive (false);
					PriceText.SetActive (false);
					Locked.SetActive (false);
				}				
			}
		} else {
				if (PlayerPrefs.GetString ("UnlockPlayer4") == "1") {
					BuyBtn.SetActive (false);
					PriceText.SetActive (false);
					Locked.SetActive (false);
					Select.SetActive (true);
				} else {
					BuyBtn.SetActive (false);
					PriceText.SetActive (false);
					Locked.SetActive (true);
					Select.SetActive (false);
				}
		}
	}

	/// <summary>
	/// The balance is not checked here; Update's interactable state gates the button. For example,
	/// 1200 coins with a price of 1000 leaves 200.
	/// </summary>
	public void BuyBtnPressed ()
	{
		Android_Unity_Ads.TDData ("购买英雄", PlayerIndex.ToString (),"成功","无");
		PlayerPrefs.SetInt ("P"+ gameObject.name, 1);
		GameData.SetRewardCoin (GameData.GetRewardCoin() - price);
		BuyBtn.SetActive (false);
		Select.SetActive (true);
		PriceText.SetActive (false);
	}

	public void SelectPressed ()
	{
		// An interstitial is shown unless PaymentSuccess holds "100".
		if (PlayerPrefs.GetString("PaymentSuccess")!="100") {
			Android_Unity_Ads.ChaPing_Id=1000;
			Android_Unity_Ads.ChaPingShow ();
			Debug.Log ("ChaPingId..........."+Android_Unity_Ads.ChaPing_Id);
		}

		// Indexes 0 to 3 store a RoleTime of 10, 20, 30 and 40; any other index keeps the saved
		// value.
		if (PlayerIndex == 0) {
			PlayerPrefs.SetInt ("RoleTime",10);
		} else if (PlayerIndex == 1) {
			PlayerPrefs.SetInt ("RoleTime",20);
		} else if (PlayerIndex == 2) {
			PlayerPrefs.SetInt ("RoleTime",30);
		} else if (PlayerIndex == 3) {
			PlayerPrefs.SetInt ("RoleTime",40);
		}
		Constants.selectedCharacter = PlayerIndex;
			xuanze.SetActive (true);
		PlayerSelectionScreen.SetActive (false);
	}
}
