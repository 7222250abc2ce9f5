// The MenuScene: the menu canvas with its panels, the hero carousel and shop, the level select and achievements.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Prices indexed by hero index; the hero loop below copies entry i into that hero's
	/// CharacterSelection.price. There are four entries, one for each hero built, so building more
	/// heroes would index past the end.
	/// </summary>
	public static readonly int[] HeroPrices = { 0, 500, 1000, 0 };

	private static void BuildMenu()
	{
		// A null parent makes the canvas a root object. Ui always adds a RectTransform. Passing
		// false leaves a panel built but hidden until a Menu method shows it.
		Transform canvas = Ui("Canvas", null).transform;
		Menu menu = canvas.gameObject.AddComponent<Menu>();
		// Many names the buttons MenuBtn1, MenuBtn2 and MenuBtn3, each active and parented to the
		// canvas.
		menu.menuBtns = Many("MenuBtn", 3, canvas);
		menu.menuBG = Ui("menuBG", canvas);
		menu.loadingPanel = Ui("loadingPanel", canvas);
		menu.exitScreen = Ui("exitScreen", canvas, false);
		menu.MissionSelectionScreen = Ui("MissionSelectionScreen", canvas, false);
		menu.LevelSelectionScreen = Ui("LevelSelectionScreen", canvas, false);
		menu.PlayerSelectionScreen = Ui("PlayerSelectionScreen", canvas, false);
		menu.xuanze = Ui("xuanze", canvas, false);
		menu.AchievementPlane = Ui("AchievementPlane", canvas, false);
		menu.DailyCheckPlane = Ui("DailyCheckPlane", canvas, false);
		menu.NewheroPanel = Ui("NewheroPanel", canvas, false);
		menu.receiveTips = Ui("receiveTips", canvas, false);
		// The button is active itself but stays hidden while NewheroPanel is inactive.
		menu.ReceiveNewhero = Ui("ReceiveNewhero", menu.NewheroPanel.transform, true, typeof(Button));
		menu.Mission1 = Ui("Mission1", menu.LevelSelectionScreen.transform);
		menu.Mission2 = Ui("Mission2", menu.LevelSelectionScreen.transform);
		menu.Mission3 = Ui("Mission3", menu.LevelSelectionScreen.transform);
		menu.Mission4 = Ui("Mission4", menu.LevelSelectionScreen.transform);
		EngineHost.Blank(menu);

		// The hero carousel: four heroes "1".."4", each with its shop buttons.
		PlayerSelection carousel = menu.PlayerSelectionScreen.AddComponent<PlayerSelection>();
		carousel.Characters = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Heroes are named "1".."4" from i + 1, which is how Program finds hero "1" by name.
			GameObject hero = Ui((i + 1).ToString(), menu.PlayerSelectionScreen.transform);
			CharacterSelection shop = hero.AddComponent<CharacterSelection>();
			shop.PlayerIndex = i;
			shop.price = HeroPrices[i];
			shop.BuyBtn = Ui("BuyBtn", hero.transform, true, typeof(Button));
			// Every buy button starts non-interactable.
			shop.BuyBtn.GetComponent<Button>().interactable = false;
			shop.Select = Ui("Select", hero.transform, false);
			shop.PlayerSelectionScreen = menu.PlayerSelectionScreen;
			shop.MissionSelectionScreen = menu.MissionSelectionScreen;
			shop.xuanze = menu.xuanze;
			EngineHost.Blank(shop);
			carousel.Characters[i] = hero;
		}
		EngineHost.Blank(carousel);

		// Twenty level buttons, five a mission; child 0 marks the current level, child 1 is the lock.
		LevelIndex levels = menu.LevelSelectionScreen.AddComponent<LevelIndex>();
		levels.levels = new GameObject[20];
		GameObject[] missions = { menu.Mission1, menu.Mission2, menu.Mission3, menu.Mission4 };
		for (int i = 0; i < 20; i++)
		{
			// i / 5 picks the mission holder. For example, i = 7 gives 7 / 5 = 1, so "Level8" goes
			// under Mission2, and i = 19 gives "Level20" under Mission4.
			GameObject button = Ui("Level" + (i + 1), missions[i / 5].transform, true, typeof(Button));
			button.GetComponent<Button>().interactable = false;
			// Built in this order so "Current" is child 0 and starts hidden, and "Lock" is child 1
			// and starts shown. Every level is built locked and unmarked.
			Ui("Current", button.transform, false);
			Ui("Lock", button.transform);
			levels.levels[i] = button;
		}
		EngineHost.Blank(menu.AchievementPlane.AddComponent<AchievementPlane>());
	}
}
