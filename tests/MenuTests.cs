/*
 * Drives the menu-side scenes through a scripted engine host and checks what they show: the boot
 * and loading scenes' timed scene changes, the main menu's panels and back navigation, the hero
 * carousel and shop, the daily hero unlock, mission and level selection, and achievement payouts.
 * Each test launches a scene with an optional setup delegate that seeds PlayerPrefs or GameData.
 * It then advances time with EngineHost.Step or Run and reads active flags, texts and saved
 * preferences. Open, On and Ads keep that pattern short.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Launches MenuScene with the optional seeding delegate and advances one frame before looking
	/// up the Menu, so every assertion sees the state after the first frame; starting state goes
	/// through setup rather than being written afterwards.
	/// </summary>
	private static Menu Open(Action setup = null)
	{
		Game.Launch("MenuScene", setup);
		EngineHost.Step();
		return Game.Find<Menu>();
	}

	/// <summary>
	/// True when the named object is active itself; activeSelf ignores whether its parents are
	/// active.
	/// </summary>
	private static bool On(string name) => Game.Named(name).activeSelf;

	/// <summary>
	/// Matches only the start of a console line, so any text after the prefix counts; a test
	/// expecting no ad needs no such line anywhere in the console.
	/// </summary>
	private static bool Ads() => EngineHost.Console.Any((string l) => l.StartsWith("Ads: ChaPing interstitial request"));

	[Fact]
	public void BootSpinsThenLoadsMenu_LoadingSceneLoadsGamePlay()
	{
		Game.Launch(Scenes.Boot);
		Transform spin = Game.Find<startLoading>().imagebg.transform;
		// After 0.5 s the spinner is at 100 degrees about z, to one decimal, which fits a turn of
		// 200 degrees per second.
		EngineHost.Run(0.5f);
		Assert.Equal(100f, spin.localEulerAngles.z, 1);
		// Still on the boot scene at 2.9 s and on MenuScene by 3.1 s, which brackets the switch.
		EngineHost.Run(2.4f);
		Assert.Equal(Scenes.Boot, EngineHost.ActiveScene);
		EngineHost.Run(0.2f);
		Assert.Equal("MenuScene", EngineHost.ActiveScene);

		// The setup freezes time; one frame later the time scale is back at 1, and the switch to
		// GamePlay comes between about 2.9 and 3.1 s after that frame.
		Game.Launch("LoadingScene", () => Time.timeScale = 0f);
		EngineHost.Step();
		Assert.Equal(1f, Time.timeScale);
		EngineHost.Run(2.9f);
		Assert.Equal("LoadingScene", EngineHost.ActiveScene);
		EngineHost.Run(0.2f);
		Assert.Equal("GamePlay", EngineHost.ActiveScene);
	}

	[Fact]
	public void MainMenuPulsesShowsWalletPlaysExitsAndOpensAchievements()
	{
		// Seeding 250 coins shows as " 250", with a leading space; the loading and daily check
		// panels are both up on the first frame.
		Menu menu = Open(() => GameData.SetRewardCoin(250));
		Assert.True(menu.loadingPanel.activeSelf);
		Assert.True(menu.DailyCheckPlane.activeSelf);
		Assert.Equal(" 250", menu.Wallet.text);
		// At 0.5 s the title and both buttons are scaled between 1.15 and 1.2, and by 0.9 s the
		// title is back near 1, so one pulse peaks and returns in under a second.
		EngineHost.Run(0.5f);
		foreach (GameObject g in new[] { menu.title, menu.playBtn, menu.NewheroBtn })
		{
			Assert.InRange(g.transform.localScale.x, 1.15f, 1.2f);
			Assert.InRange(g.transform.localScale.y, 1.15f, 1.2f);
		}
		EngineHost.Run(0.4f);
		Assert.InRange(menu.title.transform.localScale.x, 1f, 1.05f);
		// The loading panel is gone by 2.1 s after launch.
		EngineHost.Run(1.2f);
		Assert.False(menu.loadingPanel.activeSelf);

		// With no PaymentSuccess saved, Play requests an interstitial, hides every menu button and
		// the background, and opens hero selection; backing out restores the menu before the exit
		// checks.
		menu.OnPlayBtnPressed();
		Assert.True(Ads());
		Assert.All(menu.menuBtns, (GameObject b) => Assert.False(b.activeSelf));
		Assert.False(menu.menuBG.activeSelf);
		Assert.True(menu.PlayerSelectionScreen.activeSelf);
		menu.OnBackBtnPressed("PlayerSelection");

		// Exit shows its confirmation and hides the menu buttons; No hides the confirmation and
		// brings every button back.
		menu.OnExitPressed();
		Assert.True(menu.exitScreen.activeSelf);
		Assert.False(menu.menuBtns[0].activeSelf);
		menu.OnExitNo();
		Assert.False(menu.exitScreen.activeSelf);
		Assert.All(menu.menuBtns, (GameObject b) => Assert.True(b.activeSelf));
		menu.chengjiu();
		Assert.True(menu.AchievementPlane.activeSelf);
		menu.chengjiuClose();
		Assert.False(menu.AchievementPlane.activeSelf);
		menu.OnExitPressed();
		// Yes asks the host to quit, and the whole walk must have logged no errors.
		menu.OnExitYes();
		Assert.True(EngineHost.QuitRequested);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Each row gives the key passed to OnBackBtnPressed, the object it hides and the object it
	/// shows; the target is forced off and the source on first, so only the back handler can make
	/// the assertions pass.
	/// </summary>
	[Theory]
	[InlineData("PlayerSelection", "PlayerSelectionScreen", "menuBG")]
	[InlineData("MissionSelection", "MissionSelectionScreen", "xuanze")]
	[InlineData("LevelSelection", "LevelSelectionScreen", "MissionSelectionScreen")]
	[InlineData("pohuai", "xuanze", "PlayerSelectionScreen")]
	public void BackButtonReturnsToItsPanel(string panel, string from, string to)
	{
		Menu menu = Open();
		Game.Named(to).SetActive(false);
		Game.Named(from).SetActive(true);
		menu.OnBackBtnPressed(panel);
		Assert.False(On(from));
		Assert.True(On(to));
		// Each back step also raises the loading panel, which clears within 2.1 s.
		Assert.True(menu.loadingPanel.activeSelf);
		EngineHost.Run(2.1f);
		Assert.False(menu.loadingPanel.activeSelf);
	}

	[Fact]
	public void PaidPlayerGetsNoInterstitialAndCheckedPlayerNoDailyPanel()
	{
		// A saved PaymentSuccess of "100" suppresses the interstitial across play, select, Renwu,
		// mission and achievement calls, and a DailyCheck of "1" keeps the daily panel closed from
		// the start.
		Menu menu = Open(delegate
		{
			PlayerPrefs.SetString("PaymentSuccess", "100");
			PlayerPrefs.SetString("DailyCheck", "1");
		});
		Assert.False(menu.DailyCheckPlane.activeSelf);
		menu.OnPlayBtnPressed();
		Game.Named("1").GetComponent<CharacterSelection>().SelectPressed();
		menu.Renwu();
		menu.OnMissionPressed(1);
		menu.chengjiu();
		Assert.False(Ads());
		Assert.True(menu.AchievementPlane.activeSelf);
	}

	[Fact]
	public void CarouselStepsThroughFourHeroesWithRoars()
	{
		Menu menu = Open();
		menu.OnPlayBtnPressed();
		EngineHost.Step();
		PlayerSelection c = Game.Find<PlayerSelection>();
		// Hero 1 shows first: its roar plays, the new-hero tip is up while UnlockPlayer4 is unset,
		// the unseeded wallet reads " 100", and the left arrow is hidden.
		Assert.True(c.Roar1.isPlaying);
		Assert.True(c.NewTips.activeSelf);
		Assert.Equal(" 100", c.Wallet.text);
		Assert.False(c.leftBtn.activeSelf);
		// Left at the first hero keeps hero 1 rather than wrapping around.
		c.leftBtnPressed();
		EngineHost.Step();
		Assert.True(On("1"));
		c.Roar1.Stop();
		// Roars are indexed by i - 2: heroes 2, 3 and 4 play Roar2, Roar3 and Roar1, so hero 4
		// reuses the first roar, which is stopped beforehand so its later isPlaying is not left
		// over from hero 1.
		AudioSource[] roars = { c.Roar2, c.Roar3, c.Roar1 };
		for (int i = 2; i <= 4; i++)
		{
			c.rightBtnPressed();
			EngineHost.Step();
			Assert.True(roars[i - 2].isPlaying);
			// Exactly the i-th hero is active; the right arrow hides only on hero 4, and the left
			// arrow shows from hero 2 on.
			Assert.Equal(new[] { i == 1, i == 2, i == 3, i == 4 }, c.Characters.Select((GameObject h) => h.activeSelf));
			Assert.Equal(i < 4, c.rightBtn.activeSelf);
			Assert.True(c.leftBtn.activeSelf);
		}
		// Right at the last hero keeps hero 4; left then shows hero 3 and brings the right arrow
		// back.
		c.rightBtnPressed();
		EngineHost.Step();
		Assert.True(On("4"));
		c.leftBtnPressed();
		EngineHost.Step();
		Assert.True(On("3"));
		Assert.True(c.rightBtn.activeSelf);
	}

	[Fact]
	public void ShopBuysHeroTwoAndSelectsIt()
	{
		// 600 coins cover hero 2, whose price is 500 judging by the balance of 100 left after
		// buying.
		Menu menu = Open(() => GameData.SetRewardCoin(600));
		menu.OnPlayBtnPressed();
		EngineHost.Step();
		PlayerSelection c = Game.Find<PlayerSelection>();
		CharacterSelection hero2 = Game.Named("2").GetComponent<CharacterSelection>();
		CharacterSelection hero3 = Game.Named("3").GetComponent<CharacterSelection>();
		Assert.True(Game.Named("1").GetComponent<CharacterSelection>().Select.activeSelf);
		// Tried on the frame each hero is shown: its shop is closed until its own Update opens it.
		c.rightBtnPressed();
		// Two presses before one frame land on hero 3, which shows locked, not selectable, and its
		// buy button is still not interactable on that frame.
		c.rightBtnPressed();
		EngineHost.Step();
		Assert.True(hero3.gameObject.activeSelf);
		Assert.False(hero3.BuyBtn.GetComponent<Button>().interactable);
		Assert.True(hero3.Locked.activeSelf && !hero3.Select.activeSelf);
		c.rightBtnPressed();
		EngineHost.Step();
		CharacterSelection hero4 = Game.Named("4").GetComponent<CharacterSelection>();
		Assert.True(hero4.gameObject.activeSelf && hero4.Locked.activeSelf && !hero4.Select.activeSelf);
		// Two left presses from hero 4 reach hero 2; after 0.04 s of frames its buy button is
		// interactable while neither Locked nor Select shows.
		c.leftBtnPressed();
		c.leftBtnPressed();
		EngineHost.Run(0.04f);
		Assert.True(hero2.BuyBtn.GetComponent<Button>().interactable);
		Assert.False(hero2.Locked.activeSelf);
		Assert.False(hero2.Select.activeSelf);

		// Buying takes 500 of the 600 coins, saves P2 as 1, and swaps the buy button for Select.
		hero2.BuyBtnPressed();
		EngineHost.Step();
		Assert.Equal(100, GameData.GetRewardCoin());
		Assert.Equal(1, PlayerPrefs.GetInt("P2"));
		Assert.True(hero2.Select.activeSelf);
		Assert.False(hero2.BuyBtn.activeSelf);
		// Selecting hero 2 stores the zero-based index 1 and a RoleTime of 20, then moves from
		// hero selection to xuanze.
		hero2.SelectPressed();
		Assert.Equal(1, Constants.selectedCharacter);
		Assert.Equal(20, PlayerPrefs.GetInt("RoleTime"));
		Assert.True(menu.xuanze.activeSelf);
		Assert.False(menu.PlayerSelectionScreen.activeSelf);
	}

	/// <summary>
	/// RoleTime is 10 times the one-based hero number: index 2 is object "3" and saves 30.
	/// </summary>
	[Theory]
	[InlineData(0, 10)]
	[InlineData(1, 20)]
	[InlineData(2, 30)]
	[InlineData(3, 40)]
	public void SelectSetsHeroAndRoleTime(int hero, int roleTime)
	{
		Open();
		Game.Named((hero + 1).ToString()).GetComponent<CharacterSelection>().SelectPressed();
		Assert.Equal(hero, Constants.selectedCharacter);
		Assert.Equal(roleTime, PlayerPrefs.GetInt("RoleTime"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HeroFourSelectableAndTipGoneOnlyOnceUnlocked(bool unlocked)
	{
		// UnlockPlayer4 of "1" counts as unlocked; the tip shows only while locked, hero 4 offers
		// Select only when unlocked, and no buy button shows in either case.
		Menu menu = Open(() => PlayerPrefs.SetString("UnlockPlayer4", unlocked ? "1" : ""));
		menu.OnPlayBtnPressed();
		EngineHost.Step();
		PlayerSelection c = Game.Find<PlayerSelection>();
		Assert.Equal(!unlocked, c.NewTips.activeSelf);
		c.rightBtnPressed();
		c.rightBtnPressed();
		c.rightBtnPressed();
		EngineHost.Run(0.04f);
		CharacterSelection hero4 = Game.Named("4").GetComponent<CharacterSelection>();
		Assert.Equal(unlocked, hero4.Select.activeSelf);
		Assert.Equal(!unlocked, hero4.Locked.activeSelf);
		Assert.False(hero4.BuyBtn.activeSelf);
	}

	[Fact]
	public void FirstLaunchStoresTodayAndCountsDownToMidnight()
	{
		Menu menu = Open();
		menu.OnNewhero();
		EngineHost.Step();
		Assert.True(menu.NewheroPanel.activeSelf);
		// The first visit stores the current time under Jiesuo, which parses back to today's date,
		// and leaves the receive button disabled.
		Assert.Equal(DateTime.Today, Convert.ToDateTime(PlayerPrefs.GetString("Jiesuo")).Date);
		Assert.False(menu.ReceiveNewhero.GetComponent<Button>().interactable);
		// The countdown is hh:mm:ss to the next midnight; it may be up to 3 s less or 1 s more
		// than the true remainder, covering the frames between storing and reading.
		Assert.Matches(new Regex("^\\d\\d:\\d\\d:\\d\\d$"), menu.Newheroext.text);
		double left = TimeSpan.Parse(menu.Newheroext.text).TotalSeconds;
		Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds - left, -1, 3);
		Assert.True(menu.NewheroBtn.activeSelf);
	}

	[Fact]
	public void LaterDayReceivesHeroFourFree()
	{
		Menu menu = Open(delegate
		{
			// A Jiesuo of yesterday plus a Ttorage of "1" makes the hero receivable: the button is
			// interactable and a fixed label replaces the countdown.
			PlayerPrefs.SetString("Jiesuo", DateTime.Now.AddDays(-1).ToString());
			PlayerPrefs.SetString("Ttorage", "1");
		});
		menu.OnNewhero();
		EngineHost.Step();
		Button receive = menu.ReceiveNewhero.GetComponent<Button>();
		Assert.True(receive.interactable);
		Assert.Equal("免费", menu.Newheroext.text);
		// Receiving saves UnlockPlayer4 as "1", shows the tip and disables the button at once; a
		// frame later the new-hero entry on the menu hides and the button stays disabled.
		menu.OnReceive();
		Assert.Equal("1", PlayerPrefs.GetString("UnlockPlayer4"));
		Assert.True(menu.receiveTips.activeSelf);
		Assert.False(receive.interactable);
		EngineHost.Step();
		Assert.False(menu.NewheroBtn.activeSelf);
		Assert.False(receive.interactable);
	}

	[Fact]
	public void MissionModeAndFreeMode()
	{
		Menu menu = Open();
		menu.OnPlayBtnPressed();
		Game.Named("1").GetComponent<CharacterSelection>().SelectPressed();
		// Renwu swaps xuanze for mission selection and saves shijian as "0"; pohuai, reached after
		// backing out, saves "1" and loads LoadingScene within a frame.
		menu.Renwu();
		Assert.True(menu.MissionSelectionScreen.activeSelf);
		Assert.False(menu.xuanze.activeSelf);
		Assert.Equal("0", PlayerPrefs.GetString("shijian"));
		menu.OnBackBtnPressed("MissionSelection");
		menu.pohuai();
		Assert.Equal("1", PlayerPrefs.GetString("shijian"));
		EngineHost.Step();
		Assert.Equal("LoadingScene", EngineHost.ActiveScene);
	}

	[Fact]
	public void MissionShowsLevelsUnlockedUpToCurrentAndLevelSelectLoads()
	{
		// With current level 7, choosing mission 2 stores it, closes mission selection and shows
		// only the Mission2 group.
		Menu menu = Open(() => GameData.SetCurrentLevel(7));
		menu.Renwu();
		menu.OnMissionPressed(2);
		EngineHost.Step();
		Assert.Equal(2, Constants.selectedMission);
		Assert.False(menu.MissionSelectionScreen.activeSelf);
		Assert.Equal(new[] { false, true, false, false }, new[] { menu.Mission1, menu.Mission2, menu.Mission3, menu.Mission4 }.Select((GameObject m) => m.activeSelf));
		LevelIndex index = Game.Find<LevelIndex>();
		// Of the 20 level buttons, indices 0 to 6 are interactable, 7 and above show child 1, and
		// only index 6, the current level 7, shows child 0.
		for (int i = 0; i < 20; i++)
		{
			Transform level = index.levels[i].transform;
			Assert.Equal(i < 7, level.GetComponent<Button>().interactable);
			Assert.Equal(i >= 7, level.GetChild(1).gameObject.activeSelf);
			Assert.Equal(i == 6, level.GetChild(0).gameObject.activeSelf);
		}
		// LevelSelect(7) stores 7 as the selected level and loads LoadingScene.
		index.LevelSelect(7);
		EngineHost.Step();
		Assert.Equal(7, Constants.selectedLevel);
		Assert.Equal("LoadingScene", EngineHost.ActiveScene);
	}

	[Fact]
	public void AchievementPaysAndRaisesTierAndGloveGrantsDouble()
	{
		// 12 kills against a first enemy tier of 10 make that reward claimable at 100; trees and
		// helicopters show no progress, and OrdinaryIndex 5 meets its goal of 5.
		Menu menu = Open(delegate
		{
			PlayerPrefs.SetInt("DeadEnemy", 12);
			PlayerPrefs.SetInt("OrdinaryIndex", 5);
		});
		menu.chengjiu();
		AchievementPlane a = Game.Find<AchievementPlane>();
		Assert.Equal("12/10", a.EnemyText.text);
		Assert.Equal("X100", a.EnemyrewardText.text);
		Assert.True(a.EnemyOk.activeSelf);
		Assert.Equal("0/10", a.TreesText.text);
		Assert.False(a.TreesOk.activeSelf);
		Assert.Equal("0/10", a.HelicopterText.text);
		Assert.Equal("5/5", a.PutongOkText.text);
		Assert.True(a.PutongOk.activeSelf);

		// Claim id 2 is the enemy row: the default 100 coins plus 100 give 200, and the row moves
		// to a tier of 50 paying 500, so the same 12 kills no longer qualify.
		a.OnOk(2);
		Assert.Equal(200, GameData.GetRewardCoin());
		Assert.Equal("12/50", a.EnemyText.text);
		Assert.Equal("X500", a.EnemyrewardText.text);
		Assert.False(a.EnemyOk.activeSelf);
		Assert.True(a.RewardTipsIag.activeSelf);
		// The reward tip hides again within 1.1 s.
		EngineHost.Run(1.1f);
		Assert.False(a.RewardTipsIag.activeSelf);
		// Claim id 5 is the ordinary glove row: it saves Putongdouble as 1 and hides its marker.
		a.OnOk(5);
		Assert.Equal(1, PlayerPrefs.GetInt("Putongdouble"));
		Assert.False(a.PutongOk.activeSelf);
	}

	[Theory]
	[InlineData(1, "FellingTrees", "FellingTreesIndexAims", 100, "trueeisok", "TreesOk")]
	[InlineData(2, "DeadEnemy", "EnemyIndexAims", 100, "Enemyisok", "EnemyOk")]
	[InlineData(3, "FellingBuilding", "BuildingIndexAims", 50, "Buildingisok", "BuildingOk")]
	[InlineData(4, "FellingHelicopter", "HelicopterIndexAims", 20, "Helicopterisok", "HelicopterOk")]
	public void LastAchievementTierPays1000AndMarksDone(int id, string count, string aims, int aim, string done, string ok)
	{
		// Each row sets a counter and its saved tier index to the last tier's aim, so the claim
		// pays 1000 on top of the default 100, saves the done flag, and the marker stays hidden
		// even after reopening the panel.
		Menu menu = Open(delegate
		{
			PlayerPrefs.SetInt(count, aim);
			PlayerPrefs.SetInt(aims, aim);
		});
		menu.chengjiu();
		Assert.True(On(ok));
		Game.Find<AchievementPlane>().OnOk(id);
		Assert.Equal(1100, GameData.GetRewardCoin());
		Assert.Equal(1, PlayerPrefs.GetInt(done));
		Assert.False(On(ok));
		menu.chengjiuClose();
		menu.chengjiu();
		Assert.False(On(ok));
	}
}
