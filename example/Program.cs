// The start: does Unity's part for the game. It registers the scenes and assets, keeps PlayerPrefs in a file,
// starts the boot scene and plays one short session as a player would, printing what the screens show.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		EngineHost.Reset(prefs);
		Scenes.Register();
		EngineHost.SceneLoaded += (string scene) => Console.WriteLine("Scene: " + scene);
		EngineHost.Load(Scenes.Boot);
		EngineHost.RunUntil(() => EngineHost.ActiveScene == "MenuScene", 5f);
		EngineHost.Run(2.5f);
		Menu menu = UnityEngine.Object.FindObjectOfType<Menu>();
		Console.WriteLine("Menu wallet:" + menu.Wallet.text + "  level unlocked: " + GameData.GetCurrentLevel());

		menu.OnPlayBtnPressed();
		EngineHost.Step();
		EngineHost.Find("1").GetComponent<CharacterSelection>().SelectPressed();
		menu.Renwu();
		menu.OnMissionPressed(1);
		EngineHost.Step();
		Console.WriteLine("Hero " + (Constants.selectedCharacter + 1) + ", mission " + Constants.selectedMission + ", level 1");
		UnityEngine.Object.FindObjectOfType<LevelIndex>().LevelSelect(1);
		EngineHost.RunUntil(() => EngineHost.ActiveScene == "GamePlay", 10f);

		Hudscript hud = UnityEngine.Object.FindObjectOfType<Hudscript>();
		EngineHost.RunUntil(() => hud.gameplayUI.activeSelf, 30f);
		Console.WriteLine("HUD: " + hud.No_of_enemies.text + ", coins " + hud.rewardText.text + ", time " + hud.totalTime + " s");
		Fight(hud);
		Console.WriteLine("HUD: " + hud.No_of_enemies.text + ", coins " + GameData.GetRewardCoin() + ", level complete: " + hud.levelCompleteScreen.activeSelf);
		Console.WriteLine("Level unlocked: " + GameData.GetCurrentLevel());
		return hud.levelCompleteScreen.activeSelf ? 0 : 1;
	}

	// Walks up to each enemy and punches until it falls, as the player would with the punch button.
	private static void Fight(Hudscript hud)
	{
		Animator hero = hud.Player.GetComponent<Animator>();
		for (int round = 0; round < 200 && !hud.levelCompleteScreen.activeSelf; round++)
		{
			HealthController target = null;
			foreach (HealthController h in UnityEngine.Object.FindObjectsOfType<HealthController>())
			{
				if (!h.isPlayer && !h.isDead)
				{
					target = h;
				}
			}
			if (target != null)
			{
				hud.Player.transform.position = target.transform.position + new Vector3(0f, 0f, -1f);
				hud.OnPunchPress();
				hud.Player.SendMessage("AttackStartEvent", "punch");
				EngineHost.Contact(hud.Player.GetComponent<Quantao>().Co.GetComponent<Collider>(), target.GetComponent<Collider>());
				hud.Player.SendMessage("AttackEndEvent", "end");
				Console.WriteLine("Punch " + target.name + ": power " + target.power);
			}
			EngineHost.Run(0.5f);
		}
	}
}
