// 一局游戏的状态：所选英雄、任务、关卡，本关的击杀数与敌人总数，结束标记
public static class Constants
{
	/// <summary>
	/// Starts at 1, unlike the other fields, which start at zero or false.
	/// </summary>
	public static int selectedLevel = 1;

	public static int selectedCharacter;

	public static int selectedMission;

	public static int enemiesKilled;

	public static int totalEnemies;

	public static bool isEscapeLevel;

	public static bool levelComplete;
}
