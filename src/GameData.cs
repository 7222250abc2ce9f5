/*
 * Static accessors over PlayerPrefs for the saved mission, level and coin total, keyed by the
 * three constants.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

    public const string currentLevel = "currentLevel";
    public const string currentMission = "currentMission";
    public const string TotalReward = "TotalReward";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public static int GetCurrentMission()
    {  
        return PlayerPrefs.GetInt(currentMission, 1);
    }

    /// <summary>
    /// Values above 4 are dropped without saving, so the stored mission never exceeds 4. The getter
    /// returns 1 when nothing is saved.
    /// </summary>
    public static void SetCurrentMission(int value)
    {
        {
            if (value <= 4)
            {
                PlayerPrefs.SetInt(currentMission, value);
            }
        }
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(currentLevel, 1);
    }

    /// <summary>
    /// The same guard with a ceiling of 20.
    /// </summary>
    public static void SetCurrentLevel(int value)
    {
        if (value <= 20)
        {
            PlayerPrefs.SetInt(currentLevel, value);
        }
    }

	/// <summary>
	/// A fresh save starts with 100 coins. EnemyAiNew reads this, adds 200 and writes the sum back.
	/// </summary>
	public static int GetRewardCoin()
	{
		return PlayerPrefs.GetInt(TotalReward, 100);
	}
	public static void SetRewardCoin(int value)
	{
		PlayerPrefs.SetInt(TotalReward, value);
	}
}
