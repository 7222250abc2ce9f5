// The free-roam city's streets: the story and the guide, pickups, traffic and taxis, street sellers
// with their iron men, and the small helpers.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class StreetTests
{
	/// <summary>
	/// Every simulated contact in these tests uses the hero's capsule collider as the hero's side,
	/// including the direct contacts in the NPC pass-through test.
	/// </summary>
	private static Collider Body(Hudscript hud) => hud.Player.GetComponent<CapsuleCollider>();

	// The hero walks into the named object.
	private static void Touch(Hudscript hud, string name) => EngineHost.Contact(Body(hud), Game.Named(name).GetComponent<Collider>());

	/// <summary>
	/// Runs the whole opening in order: the Book starts the cutscene with the camera on the NPC and
	/// the gameplay UI hidden, then Propwad, "19" and "20" advance the guide steps, and the guide
	/// pages are paged through last.
	/// </summary>
	[Fact]
	public void TheBookStartsTheStoryWalkThenGuideStepsFollowTheJumpAndTheKickAndItsPagesCycle()
	{
		Hudscript hud = Game.FreeRoam();
		GameObject npc = Game.Named("JuqQngNPC");
		Assert.False(Game.Named("Propwad").activeSelf);
		Touch(hud, "18");
		Touch(hud, "Book");
		EngineHost.Run(1f);
		Assert.Null(Game.Named("Book"));
		Assert.True(Game.Named("Propwad").activeSelf);
		Assert.Equal(npc.transform, AbstractTargetFollower.inis.m_Target);
		Assert.False(hud.gameplayUI.activeSelf);
		// RunUntil fails the test if JuqingEnd isn't set within 30 simulated seconds. The extra
		// Step lets the cutscene's end take effect before the NPC and the camera are checked.
		Assert.True(EngineHost.RunUntil(() => JuqQngNPC.JuqingEnd, 30f));
		EngineHost.Step();
		// Unity's overloaded == is used because a destroyed object compares equal to null while
		// its reference is still set, so Assert.Null would not pass here.
		Assert.True(npc == null);
		Assert.Equal(hud.Player.transform, AbstractTargetFollower.inis.m_Target);
		Assert.True(hud.gameplayUI.activeSelf && hud.controlFreakUI.activeSelf && Game.Named("StoryCoin").activeSelf);
		Assert.False(Game.Named("GuideStep1").activeSelf);
		Assert.True(Game.Named("GuideStep2").activeSelf);
		Assert.Null(Game.Named("18"));

		Touch(hud, "19");
		Touch(hud, "Propwad");
		EngineHost.Step();
		// The Propwad pickup sets the jump power on the character and also saves the same 30 under
		// "JumpH".
		Assert.Equal(30f, hud.Player.GetComponent<ThirdPersonCharacter>().m_JumpPower);
		Assert.Equal(30f, PlayerPrefs.GetFloat("JumpH"));
		Assert.False(Game.Named("GuideStep2").activeSelf);
		Assert.True(Game.Named("GuideStep3").activeSelf);
		Touch(hud, "20");
		Assert.True(hud.MaskPanel.activeSelf);
		Assert.False(Game.Named("GuideStep3").activeSelf);
		// The third argument compares x to three decimal places, so the hero must have been moved
		// to 211.4.
		Assert.Equal(211.4f, hud.Player.transform.position.x, 3);
		Assert.NotNull(Game.Named("kickBtn(Clone)"));
		hud.OnKickPressed();
		EngineHost.Step();
		Assert.False(hud.MaskPanel.activeSelf);
		Assert.Null(Game.Named("kickBtn(Clone)"));
		hud.OnGuideRight();
		// Only the fourth page is active after OnGuideRight, and OnGuideLift then leaves only the
		// first, so paging left from the last page wraps to the first.
		Assert.Equal(new[] { false, false, false, true }, hud.GuidePanelImage.Select((GameObject p) => p.activeSelf));
		hud.OnGuideLift();
		Assert.Equal(new[] { true, false, false, false }, hud.GuidePanelImage.Select((GameObject p) => p.activeSelf));
		hud.OnGuideClose();
		Assert.False(hud.GuidePanel.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// In mission 1 the same contact does nothing: the Book stays, the isbook flag stays false and
	/// JQNPC stays hidden.
	/// </summary>
	[Fact]
	public void TheBookIgnoresTheHeroInAMission()
	{
		Hudscript hud = Game.Mission(1);
		Touch(hud, "Book");
		EngineHost.Step();
		Assert.NotNull(Game.Named("Book"));
		Assert.False(Pengzhuang.ins.isbook || hud.JQNPC.activeSelf);
	}

	[Fact]
	public void CoinsTheChestAndTheCoinShopPayCoins()
	{
		Hudscript hud = Game.FreeRoam();
		// The chest is touched twice, yet the expected total below adds only four payouts for the
		// five touches.
		foreach (string name in new[] { "Coin1", "Coin2", "baoxiang", "baoxiang", "BuildingProp1" })
		{
			Touch(hud, name);
		}
		// The chest's Open animation is played directly, so the 2.1 s run covers its payout and
		// the 2 s after that covers its removal.
		Game.Named("baoxiang").GetComponent<Animator>().Play("Open");
		EngineHost.Run(2.1f);
		// 310 is the 100 coins a fresh game starts with (see the last test) plus 50, 10, 100 and
		// 50.
		Assert.Equal(100 + 50 + 10 + 100 + 50, GameData.GetRewardCoin());
		Assert.Null(Game.Named("Coin1"));
		Assert.Null(Game.Named("BuildingProp1"));
		EngineHost.Run(2f);
		Assert.Null(Game.Named("baoxiang"));
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(50f, 60f)]
	[InlineData(95f, 100f)]
	public void TheMedicalKitHealsTenUpToFull(float power, float healed)
	{
		Hudscript hud = Game.FreeRoam();
		HealthController health = hud.Player.GetComponent<HealthController>();
		health.power = power;
		Touch(hud, "Medical");
		Assert.Equal(healed, health.power);
		Assert.True(health.HPobj.activeSelf);
		EngineHost.Run(2.1f);
		Assert.False(health.HPobj.activeSelf);
		Assert.Null(Game.Named("Medical"));
	}

	// A random building prop draws 1..10 (seeded here): up to 3 pays 50, 4 heals 50, 5 and up calls the level-21 gangsters.
	[Theory]
	[InlineData(1, 150, 40f, 0)]
	[InlineData(5, 100, 90f, 0)]
	[InlineData(0, 100, 40f, 1)]
	public void ARandomBuildingPropPaysHealsOrCallsGangsters(int seed, int coins, float power, int gangsters)
	{
		Hudscript hud = Game.FreeRoam();
		HealthController health = hud.Player.GetComponent<HealthController>();
		health.power = 40f;
		// Seeding fixes the draw, so each row depends on the draw its seed gives. Any other Random
		// call made before the prop would shift which case runs.
		UnityEngine.Random.InitState(seed);
		Touch(hud, "BuildingProp2");
		EngineHost.Step();
		// Seed 1 pays 50 (100 becomes 150) and leaves the health at 40. Seed 5 heals 40 to 90.
		// Seed 0 pays and heals nothing but brings one SEnemy.
		Assert.Equal(coins, GameData.GetRewardCoin());
		Assert.Equal(power, health.power);
		Assert.Equal(gangsters, Object.FindObjectsOfType<HealthController>().Count((HealthController h) => h.name.StartsWith("SEnemy")));
	}

	/// <summary>
	/// Touching scene4 first enters the parkour zone. Each lve trigger and baoxiang chest is then
	/// touched in stage order.
	/// </summary>
	[Fact]
	public void ParkourStagesGiveRewardsAndATipOnceTheirEnemiesAreBeaten()
	{
		Hudscript hud = Game.FreeRoam();
		Touch(hud, "scene4");
		Touch(hud, "lve1");
		Assert.True(Game.Named("Mask1").activeSelf && Game.Named("Stage2").activeSelf);
		Touch(hud, "baoxiang1");
		Assert.True(Game.Named("Enemies1").activeSelf);
		// The first chest grants the thunder glove and records it as 1 under QuantaoThunder.
		Assert.Equal(1, PlayerPrefs.GetInt("QuantaoThunder"));
		Touch(hud, "lve2");
		Touch(hud, "lve3");
		Touch(hud, "baoxiang3");
		EngineHost.Step();
		// The third chest's effect is attached under the right glove as a spawned zhongji child.
		Assert.NotNull(hud.Player.GetComponent<ThirdPersonCharacter>().RightQuantao.transform.Find("zhongji(Clone)"));
		// One attack on the first enemy of Enemies3 is enough to show Mask3. It hides again after
		// 3.1 s, when the tip panel's first child shows and the first chest is gone.
		Game.Attack(hud, Game.Named("Enemies3").transform.GetChild(0).GetComponent<Collider>());
		Assert.True(Game.Named("Mask3").activeSelf);
		EngineHost.Run(3.1f);
		Assert.False(Game.Named("Mask3").activeSelf);
		Assert.True(hud.ParkourTipsPanel.activeSelf && hud.ParkourTipsPanel.transform.GetChild(0).gameObject.activeSelf);
		Assert.Null(Game.Named("baoxiang1"));
	}

	// Nothing in the first commit counts SaidanCollect up (that collecting part is missing), so the count is set here.
	[Theory]
	[InlineData(5, true)]
	[InlineData(4, false)]
	public void FiveCollectedGiveTheUltimate(int collected, bool ok)
	{
		Hudscript hud = Game.FreeRoam();
		hud.PropPanel.SetActive(true);
		Hudscript.SaidanCollect = collected;
		if (ok)
		{
			hud.OnOK();
		}
		else
		{
			hud.OnClose(1);
		}
		Assert.False(hud.PropPanel.activeSelf);
		Assert.Equal(collected == 5 ? 1 : 0, PlayerPrefs.GetInt("UltimateIndex"));
		Assert.Equal(collected == 5 ? 1 : 0, hud.Player.GetComponent<ThirdPersonCharacter>().LeftQuantao.transform.childCount);
	}

	[Fact]
	public void CarsDriveAndAHitTaxiLetsItsDriversOutToFightThenReturn()
	{
		Hudscript hud = Game.FreeRoam();
		GameObject car = Game.Named("Car1");
		Vector3 start = car.transform.position;
		EngineHost.Run(1f);
		// After one simulated second Car1 must have left its spawn point, which shows traffic
		// moves on its own.
		Assert.NotEqual(start, car.transform.position);
		CarTaxi taxi = Game.Named("Taxi2").GetComponent<CarTaxi>();
		CarTaxi single = Game.Named("Taxi").GetComponent<CarTaxi>();
		Game.Attack(hud, taxi.GetComponent<Collider>());
		Game.Attack(hud, single.GetComponent<Collider>());
		// Taxi2 lets out two drivers and Taxi lets out one, and the hit taxi's traffic movement is
		// switched off.
		Assert.True(taxi.TaxiNpc.activeSelf && taxi.TaxiNpc1.activeSelf && single.TaxiNpc.activeSelf);
		Assert.False(taxi.GetComponent<NavMeshMovementTraffic>().enabled);
		foreach (GameObject driver in new[] { taxi.TaxiNpc, taxi.TaxiNpc1, single.TaxiNpc })
		{
			// SendMessage stands in for the animation events: the getting-out event first, then
			// the attack event, for each driver.
			driver.SendMessage("TaxiNpcXiaEvent", "TaxiNpcXiaEnd");
			driver.SendMessage("TaxiAttackEvent", "TaxiAttackEnd");
		}
		// The three drivers' attacks cost 3 health in total: 0.5, 0.5 and 2 from 100 leaves 97.
		Assert.Equal(100f - 0.5f - 0.5f - 2f, hud.Player.GetComponent<HealthController>().power);
		// Moving the hero 60 units away lets the first driver head back to its waypoint. The run
		// waits up to 20 s for the waypoint to be active and the driver within 1 unit of it.
		hud.Player.transform.position = taxi.transform.position + new Vector3(60f, 0f, 0f);
		Transform back = taxi.TaxiNpc.GetComponent<TaxiNpc>().wayPoints;
		Assert.True(EngineHost.RunUntil(() => back.gameObject.activeSelf && Vector3.Distance(taxi.TaxiNpc.transform.position, back.position) < 1f, 20f));
		// The waypoint contact ends the outing: the driver hides and the taxi's traffic movement
		// is enabled again.
		EngineHost.Contact(taxi.TaxiNpc.GetComponent<Collider>(), back.GetComponent<Collider>());
		EngineHost.Step();
		Assert.False(taxi.TaxiNpc.activeSelf);
		Assert.True(taxi.GetComponent<NavMeshMovementTraffic>().enabled);
	}

	// A two-driver taxi is wrecked, paying 200, only once both drivers are beaten (800 health, 210 a punch).
	[Fact]
	public void BeatingBothTaxiDriversWrecksTheTaxiForTwoHundred()
	{
		Hudscript hud = Game.FreeRoam();
		CarTaxi taxi = Game.Named("Taxi2").GetComponent<CarTaxi>();
		Game.Attack(hud, taxi.GetComponent<Collider>());
		foreach (GameObject driver in new[] { taxi.TaxiNpc, taxi.TaxiNpc1 })
		{
			Assert.True(taxi.gameObject.activeSelf && GameData.GetRewardCoin() == 100);
			// Four punches at 210 deal 840, which beats 800. The coins stay at the starting 100
			// until the second driver is down, then reach 300.
			for (int i = 0; i < 4; i++)
			{
				Game.Attack(hud, driver.GetComponent<Collider>());
			}
			Assert.False(driver.activeSelf);
		}
		Assert.False(taxi.gameObject.activeSelf);
		Assert.Equal(300, GameData.GetRewardCoin());
		Assert.NotNull(Game.Named("CarWreck(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheBurningTaxiExplodesDropsAMedicalKitAndComesBack()
	{
		Hudscript hud = Game.FreeRoam();
		GameObject car = Game.Named("Ambulance");
		CarTaxi taxi = car.GetComponent<CarTaxi>();
		// The first hit sets Carhp to 4, speed the agent up to 7 and show its fire effect. Four
		// more hits bring Carhp to 0.
		Game.Attack(hud, car.GetComponent<Collider>());
		Assert.Equal(4, taxi.Carhp);
		Assert.Equal(7f, car.GetComponent<NavMeshAgent>().speed);
		Assert.True(car.transform.Find("ParticleEffect").gameObject.activeSelf);
		for (int i = 0; i < 4; i++)
		{
			Game.Attack(hud, car.GetComponent<Collider>());
		}
		Assert.Equal(0, taxi.Carhp);
		Assert.True(taxi.TaxiNpc.activeSelf);
		// After 4.1 s the car is hidden and has dropped a Medical kit and a wreck, while its
		// driver is still out.
		EngineHost.Run(4.1f);
		Assert.False(car.activeSelf);
		Assert.NotNull(Game.Named("Medical(Clone)"));
		Assert.NotNull(Game.Named("CarWreck(Clone)"));
		Assert.True(taxi.TaxiNpc.activeInHierarchy);
		for (int i = 0; i < 4; i++)
		{
			Game.Attack(hud, taxi.TaxiNpc.GetComponent<Collider>());
		}
		Assert.False(taxi.TaxiNpc.activeSelf);
		// After four hits the beaten driver is hidden again under NPCObj.
		Assert.Same(taxi.NPCObj.transform, taxi.TaxiNpc.transform.parent);
		// The car comes back no sooner than 300 s of game time, with Carhp reset to 5 and CarType
		// set to 1.
		Assert.True(EngineHost.RunUntil(() => car.activeSelf, 300f));
		Assert.True(Time.time >= 300f);
		Assert.Equal(5, taxi.Carhp);
		Assert.Equal(1, taxi.CarType);
	}

	[Fact]
	public void ZonesSwitchTheActiveCarsAndPeople()
	{
		Hudscript hud = Game.FreeRoam();
		Assert.True(hud.Scene2Car.activeSelf && hud.Scene2NPC.activeSelf && !hud.Scene3Car.activeSelf);
		Touch(hud, "scene3");
		// The zone triggers map to SceneIndex as scene2 to 1, scene3 to 2 and scene4 to 3. Each
		// switch hides the previous zone's cars and people.
		Assert.Equal(2, hud.SceneIndex);
		Assert.True(hud.Scene3Car.activeSelf && hud.Scene3NPC.activeSelf && !hud.Scene2Car.activeSelf && !hud.Scene2NPC.activeSelf);
		Touch(hud, "scene4");
		Assert.Equal(3, hud.SceneIndex);
		// Zone 4 turns on the parkour objects and IsBuilding. Going back to scene2 turns both off.
		Assert.True(hud.ParkourObj.activeSelf && hud.IsBuilding && !hud.Scene3Car.activeSelf && !hud.Scene3NPC.activeSelf);
		Touch(hud, "scene2");
		Assert.Equal(1, hud.SceneIndex);
		Assert.True(hud.Scene2Car.activeSelf && !hud.ParkourObj.activeSelf && !hud.IsBuilding);
	}

	[Fact]
	public void HittingAnIronManSellerSendsItsPairAtTheHeroAndBeatingItMakesThemJoin()
	{
		Hudscript hud = Game.FreeRoam();
		GameObject seller = Game.Named("NPC_Selling4");
		// The hero stands on the seller so the iron men reach him. 1.1 s after the first hit he
		// has lost 4 health, two hits of 2.
		hud.Player.transform.position = seller.transform.position;
		Game.Attack(hud, seller.GetComponent<Collider>());
		EngineHost.Run(1.1f);
		Assert.Equal(100f - 2f - 2f, hud.Player.GetComponent<HealthController>().power);
		Elves[] pair = new[] { "IronMan1", "IronMan2" }.Select((string n) => Game.Named(n).GetComponent<Elves>()).ToArray();
		Elves other = Game.Named("IronMan3").GetComponent<Elves>();
		// Only IronMan1 and IronMan2 are set to attack. IronMan3 is left out.
		Assert.True(pair[0].GetComponent<Animator>().GetBool("attack"));
		Assert.False(other.GetComponent<Animator>().GetBool("attack"));
		// Two more hits make three in total and beat the seller. Half a second later the pair's
		// ElvesType is 3 and IronMan3's is 4.
		Game.Attack(hud, seller.GetComponent<Collider>());
		Game.Attack(hud, seller.GetComponent<Collider>());
		EngineHost.Run(0.5f);
		Assert.All(pair, (Elves e) => Assert.Equal(3, e.ElvesType));
		Assert.Equal(4, other.ElvesType);
		// Both sides are sorted by name, so ElvesList must hold exactly the pair, in any order.
		Assert.Equal(pair.Select((Elves e) => e.gameObject).OrderBy((GameObject g) => g.name), hud.ElvesList.OrderBy((GameObject g) => g.name));
		Assert.Equal(1, PlayerPrefs.GetInt("IronManElves"));
		EngineHost.Run(2f);
		// Two seconds later the seller has been destroyed, which again needs Unity's == null.
		Assert.True(seller == null);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HittingAPlainSellerSendsNoIronMen()
	{
		Hudscript hud = Game.FreeRoam();
		NPC seller = Game.Named("NPC_Selling1").GetComponent<NPC>();
		// The hero waits at IronMan1's spot, so any iron man sent after him would hit. Health
		// staying at 100 shows none came, and the seller keeps selling at power 200.
		hud.Player.transform.position = Game.Named("IronMan1").transform.position;
		Game.Attack(hud, seller.GetComponent<Collider>());
		EngineHost.Run(1.5f);
		Assert.True(seller.IsSelling);
		Assert.Equal(200f, seller.power);
		Assert.Equal(100f, hud.Player.GetComponent<HealthController>().power);
	}

	[Fact]
	public void PlayerTriggerLetsTheHeroPassNpcsForASecond()
	{
		Hudscript hud = Game.FreeRoam();
		GameObject walker = Game.Named("Walker1");
		// The taxi is hit first so its driver is out and can be touched.
		Game.Attack(hud, Game.Named("Taxi").GetComponent<Collider>());
		GameObject driver = Game.Named("Taxi").GetComponent<CarTaxi>().TaxiNpc;
		// The box contact on the walker and the capsule contact on the driver each switch that
		// NPC's other collider to a trigger. After 1.02 s both are solid again.
		EngineHost.Contact(Body(hud), walker.GetComponent<BoxCollider>());
		EngineHost.Contact(Body(hud), driver.GetComponent<CapsuleCollider>());
		Assert.True(walker.GetComponent<CapsuleCollider>().isTrigger && driver.GetComponent<BoxCollider>().isTrigger);
		EngineHost.Run(1.02f);
		Assert.False(walker.GetComponent<CapsuleCollider>().isTrigger || driver.GetComponent<BoxCollider>().isTrigger);
	}

	[Fact]
	public void LookAtCameraWatchesTheHeroAndZoomsInAfterThreeSeconds()
	{
		Hudscript hud = Game.FreeRoam();
		Camera cam = Game.Find<LookAtCamera>().GetComponent<Camera>();
		// For the first 2.9 s the field of view holds at 60 and the camera aims at the hero. A dot
		// product above 0.999 means within about 2.6 degrees.
		EngineHost.Run(2.9f);
		Assert.Equal(60f, cam.fieldOfView);
		Assert.True(Vector3.Dot(cam.transform.forward, (hud.Player.transform.position - cam.transform.position).normalized) > 0.999f);
		EngineHost.Run(0.5f);
		// At 3.4 s the zoom is under way, between its ends. By 5.4 s it has settled at 2.
		Assert.InRange(cam.fieldOfView, 2.5f, 59f);
		EngineHost.Run(2f);
		Assert.Equal(2f, cam.fieldOfView);
	}

	// Attack animation speed by hero (index), glove (thunder) and state.
	[Theory]
	[InlineData(0, false, "Idle", 1f)]
	[InlineData(0, true, "Idle", 2f)]
	[InlineData(1, false, "Idle", 3f)]
	[InlineData(1, false, "Grounded", 1.5f)]
	[InlineData(2, false, "Idle", 1f)]
	[InlineData(2, true, "Grounded", 1f)]
	[InlineData(3, false, "Idle", 3f)]
	public void QuantaoSetsTheAttackSpeedByHeroAndGlove(int hero, bool thunder, string state, float speed)
	{
		// Rows worth noting: hero 1 runs at 3 when idle but 1.5 when grounded, the glove doubles
		// hero 0 from 1 to 2, and hero 2 stays at 1 even with the glove.
		Hudscript hud = Game.FreeRoam(hero);
		if (thunder)
		{
			hud.ThunderQuantao();
		}
		hud.Player.GetComponent<Animator>().Play(state);
		EngineHost.Step();
		Assert.Equal(speed, hud.Player.GetComponent<Animator>().speed);
	}

	[Fact]
	public void TdHelperClearsTheReloadFlagAndGameDataKeepsItsBounds()
	{
		// The delegate sets the ad reload flag and the "shijian" pref before the scene runs. One
		// Step later the flag is cleared, and the coins are the fresh 100.
		Game.Launch("GamePlay", delegate
		{
			Android_Unity_Ads.reload = true;
			PlayerPrefs.SetString("shijian", "1");
		});
		EngineHost.Step();
		Assert.False(Android_Unity_Ads.reload);
		Assert.Equal(100, GameData.GetRewardCoin());
		// Level 21 and mission 5 are refused, so the last accepted values, 20 and 4, remain.
		GameData.SetCurrentLevel(20);
		GameData.SetCurrentLevel(21);
		GameData.SetCurrentMission(4);
		GameData.SetCurrentMission(5);
		Assert.Equal(20, GameData.GetCurrentLevel());
		Assert.Equal(4, GameData.GetCurrentMission());
	}
}
