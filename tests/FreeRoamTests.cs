/*
 * Checks the free-roam city from its launch. It covers the hero's start and HUD, the saved
 * ultimate and first-login guide, and the snack shop's goods, prices and refusals. It also covers
 * glove wear and armor, elves and their HP bars, the helicopter, and how wrecked cars raise the
 * crime level. Free launches GamePlay in free-roam mode and steps one frame. The helpers then act
 * as the player or the level would: Buy presses an item button found by name and then OK, Spawn
 * places a Resources prefab, and Wreck attacks parked cars by number.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class FreeRoamTests
{
	/// <summary>
	/// Sets shijian to "1" before the caller's setup runs, so setup can add prefs, or replace that
	/// one, before the scene loads. Unlike Game.FreeRoam, it leaves the selected hero at the value
	/// Launch restored.
	/// </summary>
	private static Hudscript Free(Action setup = null)
	{
		Game.Launch("GamePlay", delegate
		{
			PlayerPrefs.SetString("shijian", "1");
			setup?.Invoke();
		});
		// One Step runs the scene's first frame, so its start-up has happened before the test
		// reads the HUD.
		EngineHost.Step();
		return Hudscript.inst;
	}

	private static HealthController Hero(Hudscript hud) => hud.Player.GetComponent<HealthController>();

	/// <summary>
	/// The left glove's transform; bought gloves appear under it as clones.
	/// </summary>
	private static Transform Hand(Hudscript hud) => hud.Player.GetComponent<ThirdPersonCharacter>().LeftQuantao.transform;

	// The shop's item button, then OK, with this many coins in the wallet.
	private static void Buy(Hudscript hud, string item, int coins)
	{
		// The wallet is set afresh on every call, so a purchase starts from coins and not from
		// what an earlier Buy left.
		GameData.SetRewardCoin(coins);
		// The item is a public Hudscript method found by name and called with no arguments; a name
		// that matches no method makes GetMethod return null and the call throw.
		typeof(Hudscript).GetMethod(item).Invoke(hud, null);
		hud.OnOKQuantao();
	}

	private static void Touch(Hudscript hud, string name)
	{
		EngineHost.Contact(hud.Player.GetComponent<Collider>(), Game.Named(name).GetComponent<Collider>());
	}

	private static T Spawn<T>(string path, Vector3 at) where T : Component
	{
		// The prefab is loaded from Resources and copied, and only the copy is moved and returned.
		GameObject g = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
		g.transform.position = at;
		return g.GetComponent<T>();
	}

	private static HealthController Gangster(Hudscript hud, float power)
	{
		// The gangster spawns 10 m along x from the hero with the given power, and the Step lets
		// its scripts start before it is hit.
		HealthController enemy = Spawn<HealthController>("Enemy/GangsterJiangcha", hud.Player.transform.position + new Vector3(10f, 0f, 0f));
		enemy.power = power;
		EngineHost.Step();
		return enemy;
	}

	/// <summary>
	/// Attacks ParkedCar{from} through ParkedCar{to}, both ends included, so Wreck(hud, 1, 11) hits
	/// 11 cars.
	/// </summary>
	private static void Wreck(Hudscript hud, int from, int to)
	{
		for (int i = from; i <= to; i++)
		{
			Game.Attack(hud, Game.Named("ParkedCar" + i).GetComponent<Collider>());
		}
	}

	/// <summary>
	/// Matches names exactly, so clones are counted by their "(Clone)" names.
	/// </summary>
	private static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count((Transform t) => t.name == name);

	[Fact]
	public void FreeRoamPlacesTheHeroShowsTheFreeHudRestoresTheUltimateAndResetsElves()
	{
		// A saved ultimate and attack elf: the ultimate's glove goes on, the elf flag is cleared
		// and the first login is recorded.
		Hudscript hud = Free(delegate
		{
			PlayerPrefs.SetInt("Ultimate", 1);
			PlayerPrefs.SetInt("AttackElves", 1);
		});
		Assert.Equal(new Vector3(188.78f, 10.57f, -293.94f), hud.Player.transform.position);
		Assert.True(hud.gameplayUI.activeSelf && hud.controlFreakUI.activeSelf && hud.GuidePanel.activeSelf && hud.NPC.activeSelf);
		Assert.False(hud.Timebg.activeSelf || hud.TimebarBG.activeSelf || hud.HPbg.activeSelf || hud.MissionDetails.activeSelf);
		Assert.True(hud.GuideObj.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Firstlogin"));
		Assert.NotNull(Hand(hud).Find("zhongji(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("AttackElves"));
		Assert.Empty(EngineHost.Errors);
	}

	// The guide shows at the first login only; the full ultimate heals, the 3-ultimate only dresses the fists.
	[Theory]
	[InlineData("Ultimate", 0, true)]
	[InlineData("3Ultimate", 1, false)]
	public void SavedUltimateKindDecidesHealingAndLoginDecidesGuide(string ultimate, int login, bool heals)
	{
		Hudscript hud = Free(delegate
		{
			PlayerPrefs.SetInt(ultimate, 1);
			PlayerPrefs.SetInt("Firstlogin", login);
		});
		Assert.Equal(login == 0, hud.GuideObj.activeSelf);
		Assert.NotNull(Hand(hud).Find("zhongji(Clone)"));
		// From 50 power, 2.5 s tell whether the ultimate heals: the hero ends above 50 only with
		// the full Ultimate.
		Hero(hud).power = 50f;
		EngineHost.Run(2.5f);
		Assert.Equal(heals, Hero(hud).power > 50f);
	}

	[Fact]
	public void SnacksOpenTheShopThatHealsSellsGlovesAndElvesAndCloses()
	{
		Hudscript hud = Free();
		Transform items = hud.QuantaoPanelContent.transform;
		// The two stalls show different goods: snacks_1 shows item 9 and hides item 1, while
		// snacks does the reverse and opens the shop panel.
		Touch(hud, "snacks_1");
		Assert.True(items.Find("9").gameObject.activeSelf && !items.Find("1").gameObject.activeSelf);
		Touch(hud, "snacks");
		Assert.True(hud.QuantaoPanel.activeSelf && items.Find("1").gameObject.activeSelf && !items.Find("9").gameObject.activeSelf);
		Hero(hud).power = 40f;
		// Zhiliao heals 50 for 100 coins (40 to 90, 1000 to 900) and closes the shop, so the stall
		// is touched again before each later purchase.
		Buy(hud, "Zhiliao", 1000);
		Assert.Equal(90f, Hero(hud).power);
		Assert.Equal(900, GameData.GetRewardCoin());
		Assert.False(hud.QuantaoPanel.activeSelf);
		Touch(hud, "snacks");
		Buy(hud, "QuantaoPutong", 1000);
		Assert.Equal(1, PlayerPrefs.GetInt("Ordinary"));
		Assert.NotNull(Hand(hud).Find("putong(Clone)"));
		Touch(hud, "snacks");
		// The first attack elf costs 200. A second one is refused, so the wallet Buy reset to 1000
		// stays at 1000, the list keeps one elf and the shop stays open.
		Buy(hud, "OnAttackElves", 1000);
		Assert.Equal(800, GameData.GetRewardCoin());
		Buy(hud, "OnAttackElves", 1000);
		Assert.Equal(1000, GameData.GetRewardCoin());
		Assert.Single(hud.ElvesList);
		Assert.True(hud.QuantaoPanel.activeSelf);
		hud.OnClose(2);
		Assert.False(hud.QuantaoPanel.activeSelf);
	}

	[Theory]
	[InlineData("QuantaoPutong", 100, "Ordinary")]
	[InlineData("QuantaoFire", 1000, "QuantaoFire")]
	[InlineData("QuantaoTreatment", 700, "QuantaoTreatment")]
	[InlineData("QuantaoThunder", 500, "QuantaoThunder")]
	[InlineData("QuantaoArmor", 600, "QuantaoArmor")]
	[InlineData("OnAttackElves", 200, "AttackElves")]
	[InlineData("OnTreatmentElves", 500, "TreatmentElves")]
	[InlineData("OnIronManElves", 5000, "IronManElves")]
	public void ShopRefusesAnItemOneCoinShortAndSellsItAtItsPrice(string item, int price, string flag)
	{
		// At one coin short the purchase is refused and both the wallet and the flag stay as they
		// were; at the exact price the wallet empties and the flag becomes 1.
		Hudscript hud = Free();
		Buy(hud, item, price - 1);
		Assert.Equal(price - 1, GameData.GetRewardCoin());
		Assert.Equal(0, PlayerPrefs.GetInt(flag));
		Buy(hud, item, price);
		Assert.Equal(0, GameData.GetRewardCoin());
		Assert.Equal(1, PlayerPrefs.GetInt(flag));
	}

	[Fact]
	public void GloveBreaksOnItsHundredFiftiethHitAndTheTreatmentGloveHeals()
	{
		Hudscript hud = Free();
		Buy(hud, "QuantaoPutong", 100);
		// At 1e6 power the gangster outlasts every blow, so only the glove's wear is at stake: 149
		// hits read "149/150", and the 150th removes the glove, its flag and the counter.
		Collider enemy = Gangster(hud, 1e6f).GetComponent<Collider>();
		for (int i = 0; i < 149; i++)
		{
			Game.Attack(hud, enemy);
		}
		Assert.True(hud.durableNumberPanel.activeSelf);
		Assert.Equal("149/150", hud.durableNumberText.text);
		Game.Attack(hud, enemy);
		Assert.Equal(0, PlayerPrefs.GetInt("Ordinary"));
		Assert.Null(Hand(hud).Find("putong(Clone)"));
		Assert.False(hud.durableNumberPanel.activeSelf);
		Buy(hud, "QuantaoTreatment", 700);
		Hero(hud).power = 50f;
		// The treatment glove heals 3 in 2.5 s, from 50 to 53.
		EngineHost.Run(2.5f);
		Assert.Equal(53f, Hero(hud).power);
	}

	[Fact]
	public void DoubledGloveCountsHalfHitsAndArmorHalvesDamageUntilItWearsOut()
	{
		// With Leidouble set, a punch, a kick and a punch wear the glove 0.5 each, giving
		// "1.5/150".
		Hudscript hud = Free(() => PlayerPrefs.SetInt("Leidouble", 1));
		Buy(hud, "QuantaoThunder", 500);
		Collider enemy = Gangster(hud, 1e6f).GetComponent<Collider>();
		Game.Attack(hud, enemy);
		Game.Attack(hud, enemy, kick: true);
		Game.Attack(hud, enemy);
		Assert.Equal("1.5/150", hud.durableNumberText.text);
		Buy(hud, "QuantaoArmor", 600);
		// 150 blows of 1 leave the hero at 25, so each cost 0.5 under the armor; afterwards the
		// armor flag and the hudun clone are both gone.
		for (int i = 0; i < 150; i++)
		{
			Hero(hud).HealthDeduct(1f);
		}
		EngineHost.Step();
		Assert.Equal(25f, Hero(hud).power);
		Assert.Equal(0, PlayerPrefs.GetInt("QuantaoArmor"));
		Assert.Null(hud.Player.transform.Find("hudun(Clone)"));
	}

	[Fact]
	public void ElvesHuntEnemiesHealTheHeroAndCarryTheirHpBars()
	{
		Hudscript hud = Free();
		HealthController enemy = Gangster(hud, 1000f);
		Buy(hud, "OnAttackElves", 200);
		Buy(hud, "OnTreatmentElves", 500);
		// The treatment elf leaves 60 alone but lifts 40 to 70 within one frame.
		Hero(hud).power = 60f;
		EngineHost.Step();
		Assert.Equal(60f, Hero(hud).power);
		Hero(hud).power = 40f;
		EngineHost.Step();
		Assert.Equal(70f, Hero(hud).power);
		Transform attacker = hud.ElvesList[0].transform;
		float far = Vector3.Distance(attacker.position, enemy.transform.position);
		// Within 2.1 s the attack elf has closed in and taken 100 from the 1000-power gangster.
		EngineHost.Run(2.1f);
		Assert.Equal(900f, enemy.power);
		Assert.True(Vector3.Distance(attacker.position, enemy.transform.position) < far);
		Buy(hud, "OnIronManElves", 5000);
		EngineHost.Run(0.1f);
		// The iron man is the third elf bought, so it sits third on the list with type 3.
		Elves ironMan = hud.ElvesList[2].GetComponent<Elves>();
		Assert.Equal(3, ironMan.ElvesType);
		foreach (Elves elf in hud.ElvesList.Select((GameObject e) => e.GetComponent<Elves>()))
		{
			// Each type keeps its HP bar in its own field. The bar sits on the gameplay UI at the
			// elf's screen point, 120 higher for the iron man.
			GameObject bar = elf.ElvesType == 1 ? elf.instance1 : elf.ElvesType == 2 ? elf.instance2 : elf.instance3;
			Vector2 offset = elf.ElvesType == 3 ? new Vector2(0f, 120f) : new Vector2(0f, 0f);
			Assert.Same(hud.gameplayUI.transform, bar.transform.parent);
			Assert.Equal((Vector3)(RectTransformUtility.WorldToScreenPoint(Camera.main, elf.transform.position) + offset), bar.transform.position);
		}
	}

	[Fact]
	public void HelicopterFlamesBurnTheElfFirstUntilItExplodesAndItsFlagResets()
	{
		Hudscript hud = Free();
		Buy(hud, "OnAttackElves", 200);
		Elves elf = hud.ElvesList[0].GetComponent<Elves>();
		// The helicopter, 10 up and 10 ahead, burns the elf before the hero: after 20.5 s the elf
		// has 10 Hp with its bar near a third, and the hero is still at 100.
		Spawn<Helicopter>("Helicopter/Helicopter", hud.Player.transform.position + new Vector3(0f, 10f, 10f));
		EngineHost.Run(20.5f);
		Image bar = elf.instance1.GetComponent<HpFollow>().imagebar;
		Assert.Equal(10, elf.Hp);
		Assert.InRange(bar.fillAmount, 0.33f, 0.34f);
		Assert.True(elf.CombustionSystem.activeSelf && !elf.ExplosionSystem.activeSelf);
		Assert.Equal(100f, Hero(hud).power);
		Assert.True(EngineHost.RunUntil(() => elf.ExplosionSystem.activeSelf, 11f));
		Assert.Equal(0, PlayerPrefs.GetInt("AttackElves"));
		EngineHost.Run(2.5f);
		// elf == null uses the engine's comparison, which is true once the object is destroyed;
		// only after that does the hero lose power.
		Assert.True(elf == null && bar == null);
		Assert.True(Hero(hud).power < 100f);
	}

	[Fact]
	public void WreckedCarsBringGangstersThenCrimeLevelsWithHelicoptersAndZombies()
	{
		Hudscript hud = Free();
		// Book, a Step, then Propwad give the jump power-up (JumpH 30); without it no helicopter
		// comes, as the next test shows.
		Touch(hud, "Book");
		EngineHost.Step();
		Touch(hud, "Propwad");
		Assert.Equal(30f, PlayerPrefs.GetFloat("JumpH"));
		// The fist's first Start (KillEverything) clears the spawner's count: the gangsters come at cars 11, 21, 31.
		Wreck(hud, 1, 11);
		Assert.Null(Game.Named("ParkedCar11"));
		Assert.Equal(11, Count("CarWreck(Clone)"));
		// 11 wrecks fill the crime bar to 0.55, that is 0.05 a car.
		Assert.Equal(0.55f, hud.ZuieBar.fillAmount, 3);
		Assert.Equal(1, Count("PEnemy3"));
		Wreck(hud, 12, 20);
		// After 20 cars the crime level is 2 with the Z2 badge, and helicopters come but no
		// zombies yet.
		Assert.Equal(2, PlayerPrefs.GetInt("GuiltValueLvl"));
		Assert.Same(Resources.Load("UI/Z2"), hud.XuieBg.GetComponent<Image>().sprite);
		Assert.InRange(Count("Helicopter(Clone)"), 1, 2);
		Assert.Equal(0, Count("zombie(Clone)"));
		// Up to car 40 the level reaches 3 with the Z3 badge and zombies, and the gangster from
		// car 31 makes three.
		Wreck(hud, 21, 40);
		Assert.Equal(3, PlayerPrefs.GetInt("GuiltValueLvl"));
		Assert.Same(Resources.Load("UI/Z3"), hud.XuieBg.GetComponent<Image>().sprite);
		Assert.InRange(Count("zombie(Clone)"), 1, 2);
		Assert.Equal(3, Count("PEnemy3"));
		Assert.InRange(Count("Helicopter(Clone)"), 2, 4);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CrimeWithoutTheJumpPowerUpBringsNoHelicopter()
	{
		Hudscript hud = Free();
		Wreck(hud, 1, 20);
		Assert.Equal(2, PlayerPrefs.GetInt("GuiltValueLvl"));
		Assert.Equal(0, Count("Helicopter(Clone)"));
	}

	[Fact]
	public void CarsWreckedInAMissionAddNoGuilt()
	{
		Hudscript hud = Game.Mission(1);
		// In a mission the wrecks still leave CarWreck clones, but the crime bar stays empty and
		// no gangster comes.
		Wreck(hud, 1, 10);
		Assert.Equal(10, Count("CarWreck(Clone)"));
		Assert.Equal(0f, hud.ZuieBar.fillAmount);
		Assert.Equal(0, Count("PEnemy3"));
	}

	[Fact]
	public void HelicopterFliesInBurnsTheHeroAndCrashesAfterThreeHits()
	{
		Hudscript hud = Free();
		Collider hero = hud.Player.GetComponent<Collider>();
		Helicopter heli = Spawn<Helicopter>("Helicopter/Helicopter", new Vector3(45.97f, 78.45f, -348.4f));
		Collider body = heli.GetComponent<Collider>();
		Collider ground = Game.Named("CityGround").GetComponent<Collider>();
		// Spawned far off, the helicopter flies within 25 m in under 60 s, and 3.1 s of its fire
		// cost the hero 3.
		Assert.True(EngineHost.RunUntil(() => Vector3.Distance(heli.transform.position, hero.transform.position) < 25f, 60f));
		EngineHost.Run(3.1f);
		Assert.Equal(97f, Hero(hud).power);
		Assert.True(heli.kaihuo.isPlaying);
		// Two hero hits light texiao and texiao1; touching the ground after that does not crash
		// it, since texiao2 stays off.
		EngineHost.Contact(hero, body);
		EngineHost.Contact(hero, body);
		EngineHost.Contact(body, ground);
		Assert.True(heli.texiao.activeSelf && heli.texiao1.activeSelf && !heli.texiao2.activeSelf);
		float y = heli.transform.position.y;
		// The third hit sends it down. Only its ground contact then sets FellingHelicopter, shows
		// texiao2 and blackens the body, and 10 s later it is destroyed.
		EngineHost.Contact(hero, body);
		EngineHost.Run(1f);
		Assert.True(heli.transform.position.y < y);
		Assert.Equal(0, PlayerPrefs.GetInt("FellingHelicopter"));
		EngineHost.Contact(body, ground);
		Assert.Equal(1, PlayerPrefs.GetInt("FellingHelicopter"));
		Assert.True(heli.texiao2.activeSelf);
		Assert.Equal(Color.black, heli.GetComponent<Renderer>().material.color);
		EngineHost.Run(10f);
		Assert.True(heli == null);
		Assert.Empty(EngineHost.Errors);
	}
}
