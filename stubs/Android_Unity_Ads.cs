// Stand-in for Android_Unity_Ads, the game's bridge to its Android ad and analytics SDKs (HengFu banner, ChaPing
// interstitial, ShiPin video, TalkingData events). Ad services are not rebuilt: each request is logged through
// Debug.Log and nothing is shown; a video never completes, so it never rewards.
using UnityEngine;

public class Android_Unity_Ads : MonoBehaviour
{
	public static Android_Unity_Ads m_Android_Unity_Ads;

	public static bool reload;

	public static int ChaPing_Id;

	public static int ShiPin_Id;

	private void Awake()
	{
		m_Android_Unity_Ads = this;
	}

	public static void HengFuShow(int id)
	{
		Debug.Log("Ads: HengFu banner show " + id);
	}

	public static void HengFuClose(int id)
	{
		Debug.Log("Ads: HengFu banner close " + id);
	}

	public static void ChaPingShow()
	{
		Debug.Log("Ads: ChaPing interstitial request " + ChaPing_Id);
	}

	public static void onBegin(string level)
	{
		Debug.Log("TalkingData: begin " + level);
	}

	public static void onCompleted(string level)
	{
		Debug.Log("TalkingData: completed " + level);
	}

	public static void TDData(string a, string b, string c = "", string d = "")
	{
		Debug.Log("TalkingData: " + a + " " + b + " " + c + " " + d);
	}

	public void ShiPinShow()
	{
		Debug.Log("Ads: ShiPin video request " + ShiPin_Id + " (not completed, no reward)");
	}
}
