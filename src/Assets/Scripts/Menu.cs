/*
 * Runs the main menu: screen switching, exit confirmation, achievements, a daily check panel and a
 * once-a-day new hero button. Calls to Android_Unity_Ads are skipped when PlayerPrefs
 * "PaymentSuccess" is "100". OnEnable stores a first-run date in "Jiesuo", which IsOneDay compares
 * with today so Update can enable the hero button or show a countdown. Choosing a mode writes
 * "shijian", which LevelSpawner reads after the loading scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;


public class Menu : MonoBehaviour
{
	public GameObject menuBG;
	public GameObject loadingPanel;
	public GameObject exitScreen;
	public GameObject MissionSelectionScreen;
	public GameObject LevelSelectionScreen;  
	public GameObject PlayerSelectionScreen;
	public GameObject title;
	public GameObject playBtn;
	public GameObject xuanze; 
	public GameObject AchievementPlane;
    public GameObject DailyCheckPlane;
	public GameObject NewheroPanel;
	public Image loadingBar;
	public Image loadingzhuan;
	public Text loadingText;
	public AudioSource BGMusic;
	public AudioSource ButtonClickSound;
	public GameObject[] menuBtns;
	public Text Wallet;

	public GameObject Mission1;
	public GameObject Mission2;
	public GameObject Mission3;
	public GameObject Mission4;
	public GameObject NewheroBtn;
	public GameObject ReceiveNewhero;//领取英雄按钮
	public GameObject receiveTips; //领取成功信息提示面板
	public Text Newheroext;
	private string ActivationCode1 = string.Empty;
	DateTime today;
	DateTime lastDay;
	TimeSpan Interval;
	/// <summary>
	/// Set once the hero button is disabled, so the countdown text replaces the button label.
	/// </summary>
	bool isShowTime=false;
	void Start ()
	{ 
		
		this.StartCoroutine(this.loadingDisableWait());
		Time.timeScale = 1;
		// Writes P1 = 1 on every menu start.
		PlayerPrefs.SetInt ("P1", 1);
		// Ping-pong loops scale each element to 1.2 and back, with 0.5 seconds per half cycle.
		LeanTween.scaleX (title, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleY (title, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleX (playBtn, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleY (playBtn, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleX (NewheroBtn, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleY (NewheroBtn, 1.2f, 0.5f).setLoopPingPong ();

        // The daily check panel opens when DailyCheck is unset or "0"; any other value hides it.
        if (PlayerPrefs.GetString("DailyCheck") == string.Empty || PlayerPrefs.GetString("DailyCheck") =="0")
        {
            DailyCheckPlane.SetActive(true);
        }
        else
        {
            DailyCheckPlane.SetActive(false);
        }
	}
	/// <summary>
	/// OnEnable runs before Start, so Jiesuo exists before the first Update calls IsOneDay. Ttorage
	/// guards the write, so the date is recorded only once.
	/// </summary>
	void OnEnable()
	{
		DateTime NowDate = DateTime.Now;
		if (PlayerPrefs.GetString ("Ttorage") == string.Empty) {
			// Saved with DateTime.ToString in the current culture; IsOneDay parses it back with
			// Convert.ToDateTime under the same culture.
			PlayerPrefs.SetString ("Jiesuo", NowDate.ToString ());
			PlayerPrefs.SetString ("Ttorage", "1");
		}
	}
	/// <summary>
	/// Returns true only when the stored date falls on an earlier calendar day. A date stored at
	/// 23:50 yesterday gives true, one stored earlier today gives false, and a future date gives
	/// false.
	/// </summary>
	public bool IsOneDay()//判断是否一天
	{
		lastDay= Convert.ToDateTime(PlayerPrefs.GetString ("Jiesuo"));
		today = DateTime.Now;
		if (lastDay.Year==today.Year&&lastDay.Month==today.Month&&lastDay.Day==today.Day)
		{
			
			// 相同
			return false;
		}

		//前一个时间比后一个早会返回小于零的整数
		if (DateTime.Compare(lastDay, today) < 0)
		{
			return true;
		}
		
		return false;
	}
	void Update ()
	{
		Wallet.text = " "+GameData.GetRewardCoin().ToString();
		loadingzhuan.transform.Rotate(0,0, Time.deltaTime * 200);
		// While UnlockPlayer4 is not "1", the button is enabled on a later day; once it is "1",
		// the button is hidden.
		if (PlayerPrefs.GetString ("UnlockPlayer4") != "1") {
			if (IsOneDay()) {
				ReceiveNewhero.GetComponent<Button> ().interactable =true;
				Newheroext.text= "免费";
			} else {
				ReceiveNewhero.GetComponent<Button> ().interactable =false;
				isShowTime=true;
			}
		} else {
			NewheroBtn.SetActive (false);
		}
		if (!IsOneDay() && isShowTime) {
			// Time left until midnight after the stored day: with stored day D and now 22:15 on D,
			// D+1 00:00 minus now gives "01:45:00".
			Interval = (lastDay.AddDays (1).Date - DateTime.Now);
			Newheroext.text=string.Format("{0:D2}:{1:D2}:{2:D2}", Interval.Hours, Interval.Minutes, Interval.Seconds);
		}
	}



	public void OnPlayBtnPressed()
	{
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
			Android_Unity_Ads.ChaPing_Id = 1001;
			Android_Unity_Ads.ChaPingShow ();
			Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
		ButtonClickSound.Play();
		MenuBtnsEnable(false);
		menuBG.SetActive(false); 
		PlayerSelectionScreen.SetActive(true);
	}

	public void OnBackBtnPressed(string panel)
	{
		ButtonClickSound.Play();
		// Every back action shows the loading panel, which loadingDisableWait hides after 2
		// seconds.
		this.loadingPanel.SetActive(true);
		this.StartCoroutine(this.loadingDisableWait());
		// The panel string selects which screen to close; unknown values only play the sound and
		// flash the loading panel.
		if (panel == "PlayerSelection")
		{
			PlayerSelectionScreen.SetActive(false);
			MenuBtnsEnable(true);
			menuBG.SetActive(true);
			Android_Unity_Ads.HengFuClose (1);
		}
		if (panel == "MissionSelection")
		{
			MissionSelectionScreen.SetActive(false);
			xuanze.SetActive(true);
			Android_Unity_Ads.HengFuClose (1);
		}
		if (panel == "LevelSelection")
		{
			LevelSelectionScreen.SetActive(false);
			MissionSelectionScreen.SetActive(true);
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
				Android_Unity_Ads.ChaPing_Id = 1001;
				Android_Unity_Ads.ChaPingShow ();
				Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
				Android_Unity_Ads.HengFuClose (1);
			}
		}
		if (panel == "pohuai") {
			xuanze.SetActive (false);
			PlayerSelectionScreen.SetActive (true);
			Android_Unity_Ads.HengFuClose (1);
		}
	}
	/// <summary>
	/// Waits 2 seconds of scaled time, then resets the bar and hides the panel.
	/// </summary>
	IEnumerator loadingDisableWait()
	{
		yield return new WaitForSeconds(2);
		loadingBar.fillAmount = 0;
		loadingPanel.SetActive(false);
	}

	public void OnExitPressed()
	{
		ButtonClickSound.Play();
		MenuBtnsEnable(false);
		exitScreen.SetActive(true);
	}

	public void OnExitYes()
	{
		Application.Quit();
	}

	public void OnExitNo()
	{
		exitScreen.SetActive(false);
		MenuBtnsEnable(true);
	}

	public void OnRateUs()
	{


	}

	public void MoreApps()
	{
		Application.OpenURL ("");
	}

	public void MenuBtnsEnable(bool value)
	{
		foreach(GameObject g in menuBtns)
		{
			g.SetActive(value);
		}
	}
	public void OnMissionPressed(int value)
	{
		Constants.selectedMission = value;
		LevelSelectionScreen.SetActive(true);
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
			Android_Unity_Ads.HengFuClose(0);
			Android_Unity_Ads.HengFuShow(0);
			Android_Unity_Ads.ChaPing_Id = 1001;
			Android_Unity_Ads.ChaPingShow ();
			Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
		MissionSelectionScreen.SetActive(false);
		// Exactly one Mission object stays visible for values 1–4; other values leave them as they
		// were.
		if (value == 1)
		{
			Mission1.SetActive(true);
			Mission2.SetActive(false);
			Mission3.SetActive(false);
            Mission4.SetActive(false);
        }
		else if (value == 2)
		{
			Mission1.SetActive(false);
			Mission2.SetActive(true);
			Mission3.SetActive(false);
            Mission4.SetActive(false);
        }
		else if (value == 3)
		{
			Mission1.SetActive(false);
			Mission2.SetActive(false);
			Mission3.SetActive(true);
            Mission4.SetActive(false);
        }
		else if (value == 4)
		{
			Mission1.SetActive(false);
			Mission2.SetActive(false);
			Mission3.SetActive(false);
            Mission4.SetActive(true);
        }
		
	}
    public void Renwu() {
        if (PlayerPrefs.GetString("PaymentSuccess") != "100")
        {
            Android_Unity_Ads.HengFuClose(0);
			Android_Unity_Ads.ChaPing_Id =1001;
			Android_Unity_Ads.ChaPingShow ();
			Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
			Android_Unity_Ads.HengFuShow(0);
        }
        MissionSelectionScreen.SetActive(true);
        xuanze.SetActive(false);
        // "0" makes LevelSpawner build the selected level, while pohuai writes "1", which makes it
        // place the character at a fixed point.
        PlayerPrefs.SetString("shijian", "0");
    }
    public void pohuai() {
		Android_Unity_Ads.TDData ("进入游戏", "自由模式");
		Android_Unity_Ads.HengFuClose (1);
        PlayerPrefs.SetString("shijian", "1");
        SceneManager.LoadScene("LoadingScene");
    }
	public void chengjiu(){
		ButtonClickSound.Play();
		this.AchievementPlane.SetActive(true);
		if(PlayerPrefs.GetString ("PaymentSuccess")!="100")
		{
		Android_Unity_Ads.ChaPing_Id =1001;
		Android_Unity_Ads.ChaPingShow ();
		Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
	}
	public void chengjiuClose(){
		AchievementPlane.SetActive (false);
	}
    public void OnDailyCheck()
    {
        DailyCheckPlane.SetActive(true);
    }
	public void SetDateTime()
	{
		DateTime Date = System.DateTime.Now;
		int Hour = System.DateTime.Now.Hour;
		int Minute = System.DateTime.Now.Minute;
		int second = System.DateTime.Now.Second;
		int Nianfen = System.DateTime.Now.Year;
		int Yuefen = System.DateTime.Now.Month;
		int Riqi = System.DateTime.Now.Day;

		// The format yields hour:minute:second:day plus a trailing space. Splitting on colons and
		// joining drops the colons: 09:05:07 on day 3 appends "09050703 " to ActivationCode1,
		// which keeps growing across calls.
		string[] ActivationCode=string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2} ",Hour, Minute, second,Riqi).Split(':');
		for(int i=0;i<ActivationCode.Length;i++)
		{
			Debug.Log(ActivationCode[i]);
			ActivationCode1+=ActivationCode[i];
		}
		Debug.Log (ActivationCode1 + "------");
		// Only the short time is stored, so GetDateTime parses it as that time on the current day.
		PlayerPrefs.SetString ("SetTime",System.DateTime.Now.ToShortTimeString());
	}
	public void GetDateTime()
	{
		System.DateTime now = System.DateTime.Now;
		System.DateTime oldDate =System.DateTime.Parse(PlayerPrefs.GetString ("SetTime"));
		System.TimeSpan ts = now - oldDate;
		// The branches test separate TimeSpan components, not totals, so a gap of 2 days 5 hours
		// logs only Days.
		if (ts.Days > 1) {
			Debug.Log ("Days: " + ts.Days);
		} else if (ts.Hours > 4) {
			Debug.Log ("Hours: " + ts.Hours);
		} else if (ts.Minutes < 60) {
			Debug.Log ("Minutes: " + ts.Minutes);
		}
	}
	public void OnNewhero () {
		NewheroPanel.SetActive (true);
	}
	public void OnNewheroClose()
	{
		NewheroPanel.SetActive (false);
	}
	public void OnReceive () {
		// Persisting UnlockPlayer4 makes Update hide the new hero button from then on.
		PlayerPrefs.SetString ("UnlockPlayer4", "1");
		receiveTips.SetActive (true);
		ReceiveNewhero.GetComponent<Button> ().interactable =false;
	}
	public void ReceiveTipsClose()
	{
		receiveTips.SetActive (false);
	}
}
