/*
 * Plays gameplay levels and the free-roam city under the scripted engine host and checks combat,
 * timing and progression: level data placement, the countdown and its penalty, pausing, damage by
 * hero and glove, foe chase and attack timing, drops, unlocks, car lifting and special-attack
 * cooldowns. Start launches GamePlay in mission mode with the chosen hero and level and waits for
 * the gameplay UI. Tests then move the hero, call HUD handlers, or use Game.Attack, Game.Blow and
 * Contact to simulate hits, reading health, HUD widgets and saved counters back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static UnityEngine.EngineHost;

public class MissionTests
{
	/// <summary>
	/// Sorted by name so that index 0 and Last() refer to the same foe across calls.
	/// </summary>
	private static HealthController[] Foes() => Object.FindObjectsOfType<HealthController>().Where(h => !h.isPlayer).OrderBy(h => h.name).ToArray();

	private static HealthController Hero(Hudscript hud) => hud.Player.GetComponent<HealthController>();

	private static float Gap(Component a, GameObject b) => Vector3.Distance(a.transform.position, b.transform.position);

	// A mission level, run until the instructions end (or for upTo seconds).
	private static Hudscript Start(int level, int hero = 0, System.Action setup = null, float upTo = 30f)
	{
		Game.Launch("GamePlay", delegate
		{
			Constants.selectedCharacter = hero;
			Constants.selectedLevel = level;
			// shijian "0" selects mission mode, the same value Renwu saves in the menu.
			PlayerPrefs.SetString("shijian", "0");
			setup?.Invoke();
		});
		// Returns Hudscript.inst even if the wait times out, which lets a 1 s upTo inspect the
		// level while its instructions are still up.
		RunUntil(() => Hudscript.inst != null && Hudscript.inst.gameplayUI.activeSelf, upTo);
		return Hudscript.inst;
	}

	// The attacks a foe starts over 255 frames (about 5 s): each one clears isAttacking until its cooldown ends.
	private static int Attacks(EnemyAI ai)
	{
		int attacks = 0;
		for (int i = 0; i < 255; i++)
		{
			bool ready = ai.isAttacking;
			Step();
			// An attack is counted on the frame isAttacking goes from true to false, so a foe
			// attacking once a second yields 5.
			attacks += ready && !ai.isAttacking ? 1 : 0;
		}
		return attacks;
	}

	private static void KillAll(Hudscript hud)
	{
		foreach (HealthController foe in Foes())
		{
			Game.Attack(hud, foe.GetComponent<Collider>());
		}
		// 3.1 s covers the delay before the level-complete screen, which appears between 1.1 and
		// 3.1 s after the last blow.
		Run(3.1f);
	}

	[Fact]
	public void LevelDataPlacesHeroFoesTimerAndFinishThenFoesWake()
	{
		// Level 2 with hero index 2 and RoleTime 30, waited on for only 1 s so the instructions
		// are still showing.
		Hudscript hud = Start(2, 2, () => PlayerPrefs.SetInt("RoleTime", 30), 1f);
		Assert.StartsWith("Level 2", Game.Find<instructions>().text.text);
		// While the instructions show, the gameplay UI is off and foe AI is disabled; only the
		// third player prefab is active.
		Assert.False(hud.gameplayUI.activeSelf || Foes()[0].GetComponent<EnemyAI>().enabled);
		Assert.Equal(new[] { false, false, true, false }, Game.Find<LevelSpawner>().Player.Select(p => p.activeSelf));
		Assert.Equal(new Vector3(0f, 10.6f, 0f), hud.Player.transform.position);
		// Foe powers are 140, 140 and 190 in name order; total time 100 and reward 200 come with
		// level 2, and the finish sits 60 along z from the hero.
		Assert.Equal(new[] { 140f, 140f, 190f }, Foes().Select(f => f.power));
		Assert.Equal(3, Constants.totalEnemies);
		Assert.Equal(100f, hud.totalTime);
		Assert.Equal(200, hud.levelReward);
		Assert.Equal(new Vector3(0f, 10.6f, 60f), Game.Named("Finish").transform.position);
		// Within 6 s the instructions end; a frame later the controls are on, the panel hidden,
		// every foe's AI and agent enabled, and the counter at 0 of 3.
		Assert.True(RunUntil(() => hud.gameplayUI.activeSelf, 6f));
		Step();
		Assert.True(hud.controlFreakUI.activeSelf && !Game.Named("InstructionPanel").activeSelf);
		Assert.All(Foes(), f => Assert.True(f.GetComponent<EnemyAI>().enabled && f.GetComponent<NavMeshAgent>().enabled));
		Assert.Equal("敌人: 0/3", hud.No_of_enemies.text);
	}

	// At 0 the hero takes 100: at full health it falls (level failed); with the saved ultimate (half damage) it
	// stands and the times-up screen shows.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void TimeBarDrainsTicksUnder10AndAtZeroHurtsTheHero(int ultimate)
	{
		Hudscript hud = Start(1, 0, () => PlayerPrefs.SetInt("Ultimate", ultimate));
		// Three seconds take 3 from remTime, and the bar fill is remTime divided by 65 for level
		// 1.
		float left = hud.remTime;
		Run(3f);
		Assert.Equal(left - 3f, hud.remTime);
		Assert.Equal(hud.remTime / 65f, hud.timeBar.fillAmount, 4);
		Assert.False(hud.clockTickingSound.isPlaying);
		// Ticking starts only once fewer than 10 s remain.
		RunUntil(() => hud.remTime < 10f, 70f);
		Assert.True(hud.clockTickingSound.isPlaying);
		RunUntil(() => hud.remTime == 0f, 11f);
		Step();
		// Ultimate 0 gives 100 - 100 = 0 power; ultimate 1 halves the hit, leaving 50.
		Assert.Equal(100f - 100f / (1 + ultimate), Hero(hud).power);
		Run(2.1f);
		// 2.1 s later exactly one end screen shows, decided by whether the hero is still standing.
		Assert.Equal(ultimate == 1, hud.timesUpScreen.activeSelf);
		Assert.Equal(ultimate == 0, hud.levelFailedScreen.activeSelf);
		Assert.False(hud.gameplayUI.activeSelf);
	}

	[Fact]
	public void ClockRunningOutAfterTheLevelIsWonHurtsNobody()
	{
		Hudscript hud = Start(1);
		KillAll(hud);
		// With every foe down, running the clock out to 0 leaves the hero at 100 and shows neither
		// end screen.
		Run(61f);
		Assert.Equal(0f, hud.remTime);
		Assert.Equal(100f, Hero(hud).power);
		Assert.False(hud.timesUpScreen.activeSelf || hud.levelFailedScreen.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeHidesUiSavesCameraSliderAndResumeRestores()
	{
		Hudscript hud = Start(1);
		float left = hud.remTime;
		// Pausing sets timeScale 0, so 3 s of host time leave remTime unchanged.
		hud.Paused();
		Assert.True(hud.pauseScreen.activeSelf && Time.timeScale == 0f);
		Assert.False(hud.gameplayUI.activeSelf || hud.controlFreakUI.activeSelf);
		// Slider 0.8 is saved as CameraIndex and sets layer 5's cull distance to 400, that is 500
		// times the slider.
		hud.bar.value = 0.8f;
		Run(3f);
		Assert.Equal(left, hud.remTime);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("CameraIndex"));
		Assert.Equal(400f, Game.Find<Camera>().layerCullDistances[5], 3);
		// Resume restores timeScale 1 and both UIs, and the clock runs again: 2 s take 2 off.
		hud.OnResumePressed();
		Assert.True(Time.timeScale == 1f && !hud.pauseScreen.activeSelf);
		Assert.True(hud.gameplayUI.activeSelf && hud.controlFreakUI.activeSelf);
		Run(2f);
		Assert.Equal(left - 2f, hud.remTime);
	}

	// Each button is pressed while the clock's second is about to run out; next raises the level (not past 20) and
	// reloads GamePlay, which applies the saved camera slider.
	[Theory]
	[InlineData("Restart", 1, "LoadingScene", 1)]
	[InlineData("Menu", 1, "MenuScene", 1)]
	[InlineData("Next", 1, "GamePlay", 2)]
	[InlineData("Next", 20, "GamePlay", 20)]
	public void PauseButtonsLoadTheirScenes(string button, int level, string scene, int next)
	{
		Hudscript hud = Start(level);
		float left = hud.remTime;
		// Waits for the first whole second to drop, then 0.98 s more, so the press lands just
		// before the next second boundary.
		Assert.True(RunUntil(() => hud.remTime < left, 2f));
		Run(0.98f);
		hud.Paused();
		hud.bar.value = 0.3f;
		Step();
		// The handler is looked up by name, so each row's button must match OnRestartPressed,
		// OnMenuPressed or OnNextPressed exactly.
		typeof(Hudscript).GetMethod("On" + button + "Pressed").Invoke(hud, null);
		Run(0.04f);
		Assert.Equal(scene, ActiveScene);
		Assert.Equal(next, Constants.selectedLevel);
		// Every button leaves timeScale at 1 even though it was pressed while paused.
		Assert.Equal(1f, Time.timeScale);
		if (scene == "GamePlay")
		{
			// The saved slider 0.3 is reapplied on reload: layer 0's cull distance is 150, again
			// 500 times the slider.
			Assert.Equal(0.3f, Hudscript.inst.bar.value);
			Assert.Equal(150f, Game.Find<Camera>().layerCullDistances[0], 3);
		}
	}

	/// <summary>
	/// Without a glove, heroes 0 to 3 deal 210, 140, 280 and 280; Ordinary adds 20 for heroes 0 and
	/// 1, and the ultimate keys add 20 for heroes 2 and 3.
	/// </summary>
	[Theory]
	[InlineData(0, "", 210)]
	[InlineData(1, "", 140)]
	[InlineData(2, "", 280)]
	[InlineData(3, "", 280)]
	[InlineData(0, "Ordinary", 230)]
	[InlineData(1, "Ordinary", 160)]
	[InlineData(2, "UltimateIndex", 300)]
	[InlineData(3, "3Ultimate", 300)]
	public void PunchStunsAndDealsDamageByHeroAndGlove(int hero, string glove, float damage)
	{
		Hudscript hud = Start(1, hero);
		// The glove is saved after the level has started, so the damage reflects the value saved
		// when the hit lands.
		PlayerPrefs.SetInt(glove, 1);
		HealthController foe = Foes()[0];
		// Power 1000 keeps the foe standing so the full damage shows.
		foe.power = 1000f;
		Game.Attack(hud, foe.GetComponent<Collider>());
		Assert.Equal(1000f - damage, foe.power);
		Assert.True(foe.GetComponent<EnemyAI>().IsVertigo);
	}

	[Fact]
	public void KickDeals20AndKnocksBackFor2Seconds()
	{
		Hudscript hud = Start(1);
		HealthController foe = Foes()[0];
		// The hero stands 3 along x and 3.6 along z from the foe and gets 0.3 s to settle before
		// kicking; the kick collider's contact leaves the foe at 100.
		hud.Player.transform.position = foe.transform.position + new Vector3(-3f, 0f, -3.6f);
		Run(0.3f);
		hud.OnKickPressed();
		hud.Player.SendMessage("AttackStartEvent", "kick");
		Contact(hud.Player.GetComponent<Quantao>().Co.GetComponent<Collider>(), foe.GetComponent<Collider>());
		Assert.Equal(100f, foe.power);
		float near = Gap(foe, hud.Player);
		// Within 1.9 s the foe is pushed more than 5 further away, then closes in again once the 2
		// s knockback ends; ending the attack clears jitui.
		Run(1.9f);
		float far = Gap(foe, hud.Player);
		Assert.True(far > near + 5f);
		Run(0.5f);
		Assert.True(Gap(foe, hud.Player) < far);
		hud.Player.SendMessage("AttackEndEvent", "end");
		Assert.False(KillEverything.ins.jitui);
	}

	// One attack per animation: a press during an attack is ignored, holding repeats; a blow within 1 s of the last is lost.
	[Fact]
	public void PressDuringAnAttackIsIgnoredHoldRepeatsAndBlowsCountOnceASecond()
	{
		Hudscript hud = Start(1);
		Animator anim = hud.Player.GetComponent<Animator>();
		ThirdPersonCharacter hero = hud.Player.GetComponent<ThirdPersonCharacter>();
		hud.OnPunchPress();
		hud.OnKickPressed();
		// A kick pressed during the punch sets no kick flag.
		Assert.True(anim.GetBool("punchL") || anim.GetBool("punchR"));
		Assert.False(anim.GetBool("kickL") || anim.GetBool("kickR"));
		// While OnPointerDown2 holds the button, IsAnimEnd stays true after each AttackEndEvent;
		// after OnPointerUp2 the next end leaves it false.
		hero.AttackEndEvent("");
		hud.OnPointerDown2();
		Step();
		Assert.True(hero.IsAnimEnd);
		hero.AttackEndEvent("");
		Step();
		Assert.True(hero.IsAnimEnd);
		hud.OnPointerUp2();
		hero.AttackEndEvent("");
		Step();
		Assert.False(hero.IsAnimEnd);
		Collider foe = Foes()[0].GetComponent<Collider>();
		// Two blows in a row leave the foe at 100; 1 s later a third takes it to 80.
		Game.Attack(hud, foe, true);
		Game.Attack(hud, foe, true);
		Assert.Equal(100f, Foes()[0].power);
		Run(1f);
		Game.Attack(hud, foe, true);
		Assert.Equal(80f, Foes()[0].power);
	}

	// The fist reaches each kind in the city: a seller (layer 14), a deformed NPC and a fighter (layer 16), a taxi, a car.
	[Fact]
	public void FistReachesSellersDeformedNpcsFightersTaxisAndCars()
	{
		// Free roam with hero 0; each target is built by Thing on the layer and tag its kind
		// needs.
		Hudscript hud = Game.FreeRoam(0);
		NPC seller = Thing<NPC>("NPC_Selling1", 14);
		NpcDeformed deformed = Thing<NpcDeformed>("NpcDeformed", 16);
		EnemyAiNew fighter = Thing<EnemyAiNew>("Fighter", 16);
		CarTaxi taxi = Thing<CarTaxi>("Taxi", 0, "CarTaxi");
		NavMeshMovementTraffic car = Thing<NavMeshMovementTraffic>("Car", 0, "Car");
		foreach (Component c in new Component[] { seller, deformed, fighter, taxi, car })
		{
			Game.Attack(hud, c.GetComponent<Collider>());
		}
		Assert.True(seller.IsSelling && deformed.IsVertigo && fighter.IsVertigo);
		// The seller drops to 200 and the deformed NPC and fighter to 590; the taxi opens, shows
		// its driver and turns its agent off; the plain car is removed; diduizhi_1 becomes 0.5.
		Assert.Equal(new[] { 200f, 590f, 590f }, new[] { seller.power, deformed.power, fighter.power });
		Assert.True(taxi.TaxiNpc.activeSelf && taxi.anim.GetBool("Kai") && !taxi.GetComponent<NavMeshAgent>().enabled);
		Assert.Null(Game.Named("Car"));
		Assert.Equal(0.5f, KillEverything.diduizhi_1);
		Assert.Empty(Errors);
	}

	private static T Thing<T>(string name, int layer, string tag = "Untagged") where T : MonoBehaviour
	{
		// The object is built inactive, gets its layer, tag and filled fields, and is activated
		// last, so Unity's start-up callbacks see the finished setup.
		GameObject g = Scenes.Obj(name, null, typeof(BoxCollider), typeof(Animator), typeof(NavMeshAgent), typeof(NavMeshMovementTraffic));
		g.SetActive(false);
		g.layer = layer;
		g.tag = tag;
		Blank(g.GetComponent<NavMeshMovementTraffic>());
		// T may be NavMeshMovementTraffic itself, already added above, so it is only added when
		// missing.
		T t = g.GetComponent<T>() ?? g.AddComponent<T>();
		// healthBar and TaxiNpc are set only when T declares such public fields; otherwise the
		// null-conditional call skips them.
		typeof(T).GetField("healthBar")?.SetValue(t, Scenes.Obj("Bar", g.transform, typeof(Image)));
		typeof(T).GetField("TaxiNpc")?.SetValue(t, Scenes.Ui("Driver", g.transform, false, typeof(Animator)));
		Blank(t);
		g.SetActive(true);
		return t;
	}

	[Fact]
	public void FoesChaseOnlyInsideFollowThreshold()
	{
		Hudscript hud = Start(1);
		HealthController foe = Foes()[0];
		Vector3 from = foe.transform.position;
		// 31 away the foe stays put and unalerted; 29 away it runs and after 1 s is 25.4 to 25.8
		// off, about 3.4 closer, placing the follow threshold between 29 and 31.
		hud.Player.transform.position = from + new Vector3(0f, 0f, -31f);
		Run(1f);
		Assert.Equal(from, foe.transform.position);
		Assert.False(foe.GetComponent<EnemyAI>().isAlert);
		hud.Player.transform.position = from + new Vector3(0f, 0f, -29f);
		Run(1f);
		Assert.InRange(Gap(foe, hud.Player), 25.4f, 25.8f);
		Assert.True(foe.GetComponent<Animator>().GetBool("isRunning"));
	}

	[Fact]
	public void FoeInReachAttacksOnceASecondButNotWhileStunnedFor4Seconds()
	{
		Hudscript hud = Start(1);
		HealthController foe = Foes()[0];
		EnemyAI ai = foe.GetComponent<EnemyAI>();
		// 1.5 in front of the foe, a hit on 1000 power stuns it; at 3.9 s it is still stunned with
		// isAttacking set, by 4 s the stun has ended, and it then attacks 5 times in 255 frames.
		hud.Player.transform.position = foe.transform.position + new Vector3(0f, 0f, -1.5f);
		foe.power = 1000f;
		Game.Attack(hud, foe.GetComponent<Collider>());
		Run(3.9f);
		Assert.True(ai.IsVertigoObj.activeSelf && ai.isAttacking);
		Run(0.1f);
		Assert.False(ai.IsVertigo || ai.IsVertigoObj.activeSelf);
		Assert.Equal(5, Attacks(ai));
	}

	// Ambulance chasers (EnemyAI type 1) hunt the CarTaxi and attack it once a second, only while Checkpoint.AmbulanceHP > 0.
	[Fact]
	public void AmbulanceChaserHuntsTheCarTaxiWhileItHasHealth()
	{
		Start(1);
		// Every existing CarTaxi is switched off so the new ambulance is the only target;
		// FindGameObjectWithTag skips inactive objects, which ends the loop.
		while (GameObject.FindGameObjectWithTag("CarTaxi") is GameObject other)
		{
			other.SetActive(false);
		}
		GameObject ambulance = Scenes.Obj("Ambulance");
		ambulance.tag = "CarTaxi";
		ambulance.transform.position = new Vector3(0f, 0f, 60f);
		EnemyAI ai = Object.Instantiate(Resources.Load<GameObject>("Enemy/EnemyJiangcha")).GetComponent<EnemyAI>();
		ai.EnemyType = 1;
		Run(1f);
		// Starting 54 to 55 away, the chaser closes within 11 s and strikes 5 times per 255
		// frames; at AmbulanceHP 0 it stops attacking and idles.
		Assert.InRange(Gap(ai, ambulance), 54f, 55f);
		Assert.True(RunUntil(() => Gap(ai, ambulance) < 5f, 11f));
		Animator anim = ai.GetComponent<Animator>();
		Assert.Equal(5, Attacks(ai));
		Assert.True(anim.GetBool("isAttacking") || anim.GetBool("leftPunch") || anim.GetBool("rightPunch"));
		Checkpoint.AmbulanceHP = 0;
		Assert.Equal(0, Attacks(ai));
		Assert.True(anim.GetBool("isIdle"));
	}

	// A foe's arm hurts the hero (2 a blow) only while its attack event has the arm's collider on.
	[Fact]
	public void FoesBlowsLowerTheHeroHealthBarAndAtZeroTheMissionFails()
	{
		Hudscript hud = Start(1);
		HealthController hero = Hero(hud);
		EnemyAI foe = Foes()[0].GetComponent<EnemyAI>();
		Collider body = hud.Player.GetComponent<Collider>();
		// Contact with the arm alone, outside an attack event, costs the hero nothing.
		Contact(foe.L_Arm.GetComponent<Collider>(), body);
		Assert.Equal(100f, hero.power);
		// 40 blows of 2 take 80, so the bar reads 0.2 and the heartbeat plays; 10 more reach 0,
		// the hero dies and the gameplay UI hides.
		for (int i = 0; i < 40; i++)
		{
			Game.Blow(foe, body);
		}
		Assert.Equal(0.2f, hud.PlayerHealthBar.fillAmount, 4);
		Assert.True(hud.heartBeatSound.isPlaying);
		for (int i = 0; i < 10; i++)
		{
			Game.Blow(foe, body);
		}
		Assert.True(hero.isDead && hero.power == 0f && !hud.gameplayUI.activeSelf);
		Run(0.2f);
		// 0.2 s after death the failed screen shows and time is stopped.
		Assert.True(hud.levelFailedScreen.activeSelf && Time.timeScale == 0f);
	}

	[Fact]
	public void FreeModeDeathPanelStopsTimeVideoGivesNothingOnDeathEnds()
	{
		Hudscript hud = Game.FreeRoam(0);
		HealthController hero = Hero(hud);
		// In free roam a lethal 100 opens the death panel and stops time instead of killing,
		// leaving power at 100.
		hero.HealthDeduct(100f);
		Assert.True(hud.DeathPanel.activeSelf && Time.timeScale == 0f && hero.power == 100f);
		Assert.False(hud.gameplayUI.activeSelf || hero.isDead);
		// The video call logs request 2 as not completed and grants nothing, so the panel stays;
		// OnDeath then kills the hero and the failed screen follows.
		hud.OnDeathShipin();
		Run(1f);
		Assert.Contains("Ads: ShiPin video request 2 (not completed, no reward)", Console);
		Assert.True(hud.DeathPanel.activeSelf && Time.timeScale == 0f);
		hud.OnDeath();
		Assert.True(hero.isDead && !hud.DeathPanel.activeSelf);
		Run(0.2f);
		Assert.True(hud.levelFailedScreen.activeSelf);
	}

	// Armor bought in the shop halves each hit and breaks on the 150th; then hits count in full.
	[Fact]
	public void ArmorHalvesDamageAndWearsOutAt150Hits()
	{
		Hudscript hud = Game.FreeRoam(0);
		// 600 coins pay for the armor through QuantaoArmor then OnOKQuantao.
		GameData.SetRewardCoin(600);
		hud.QuantaoArmor();
		hud.OnOKQuantao();
		HealthController hero = Hero(hud);
		// 20 halves to 10, so 100 - 10 = 90, and durability reads 1 of 150.
		hero.HealthDeduct(20f);
		Assert.Equal(90f, hero.power);
		Assert.Equal("1/150", hud.durableNumberText.text);
		// 149 zero-damage hits bring the count to 150, clearing the saved armor and hiding its
		// panel; the next 20 lands in full, 90 - 20 = 70.
		for (int i = 0; i < 149; i++)
		{
			hero.HealthDeduct(0f);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("QuantaoArmor"));
		Assert.False(hud.durableNumberPanel.activeSelf);
		hero.HealthDeduct(20f);
		Assert.Equal(70f, hero.power);
	}

	// A fallen foe hit again counts nothing.
	[Fact]
	public void LevelOneIsWonByPunchingEveryEnemy()
	{
		Hudscript hud = Start(1);
		Collider first = Foes()[0].GetComponent<Collider>();
		foreach (HealthController foe in Foes())
		{
			Game.Attack(hud, foe.GetComponent<Collider>());
		}
		Run(1.1f);
		// The first foe, already fallen, is hit again after 1.1 s: kills stay at 3 and coins at
		// 160, the default 100 plus 60.
		Game.Attack(hud, first);
		Assert.Equal(3, PlayerPrefs.GetInt("DeadEnemy"));
		Assert.Equal(160, GameData.GetRewardCoin());
		Assert.False(hud.levelCompleteScreen.activeSelf);
		// The complete screen appears within the next 2 s; the win raises the current level to 2
		// and keeps mission 1.
		Run(2f);
		Assert.True(hud.levelCompleteScreen.activeSelf);
		Assert.Empty(Foes());
		Assert.Equal("敌人: 3/3", hud.No_of_enemies.text);
		Assert.Equal(2, GameData.GetCurrentLevel());
		Assert.Equal(1, GameData.GetCurrentMission());
	}

	// Winning the newest level unlocks the next (every 5th: the next mission too); replaying an older one unlocks nothing.
	[Theory]
	[InlineData(9, 9, 10, 3)]
	[InlineData(8, 8, 9, 2)]
	[InlineData(1, 3, 3, 2)]
	public void WinUnlocksTheNextLevelAndEvery5thTheNextMission(int level, int current, int unlocked, int mission)
	{
		// Winning newest level 9 unlocks 10 and mission 3; level 8 unlocks 9 and keeps mission 2;
		// replaying level 1 with current 3 changes neither.
		Hudscript hud = Start(level, 0, delegate
		{
			PlayerPrefs.SetInt("currentLevel", current);
			PlayerPrefs.SetInt("currentMission", 2);
			Constants.selectedMission = 2;
		});
		// Power 1 lets a single hit fell each foe.
		Foes().ToList().ForEach(f => f.power = 1f);
		KillAll(hud);
		Assert.True(hud.levelCompleteScreen.activeSelf);
		Assert.Equal(unlocked, GameData.GetCurrentLevel());
		Assert.Equal(mission, GameData.GetCurrentMission());
	}

	// One fallen foe in ten leaves a medical kit (Random.Range(0, 10) == 4); level 4's gangsters drop a key.
	[Fact]
	public void FallenFoesDropMedicalKitsAndOnLevel4Keys()
	{
		Start(1);
		// 40 extra foes plus level 1's 3 give the 43 kills counted in DeadEnemy; with a one-in-ten
		// drop, 1 to 9 new props is the accepted range.
		for (int i = 0; i < 40; i++)
		{
			Object.Instantiate(Resources.Load<GameObject>("Enemy/Enemy"));
		}
		Step();
		int kits = Object.FindObjectsOfType<prop>().Length;
		Foes().ToList().ForEach(f => f.HealthDeduct(999f, "Enemy"));
		Assert.InRange(Object.FindObjectsOfType<prop>().Length - kits, 1, 9);
		Assert.Equal(43, PlayerPrefs.GetInt("DeadEnemy"));
		// On level 4 the first foe by name drops no key; the last one drops a key at its x and z,
		// at height 11.
		Start(4);
		HealthController gangster = Foes().Last();
		Foes()[0].HealthDeduct(999f, "Enemy");
		Assert.Null(Game.Named("key"));
		gangster.HealthDeduct(999f, "Enemy");
		Vector3 at = gangster.transform.position;
		Assert.Equal(new Vector3(at.x, 11f, at.z), Game.Named("key").transform.position);
	}

	// Only a LiftCar shows the lift button, and not while one is lifted.
	[Fact]
	public void LiftACarInReachThenThrowItAtAFoe()
	{
		Hudscript hud = Start(1);
		CarLift lift = hud.Player.transform.Find("CarLift").GetComponent<CarLift>();
		GameObject car = Game.Named("LiftCar");
		ThrowingCarModule module = car.GetComponent<ThrowingCarModule>();
		// A stay contact with a foe leaves the lift button hidden; one with the LiftCar shows it.
		Contact(lift.GetComponent<Collider>(), Foes()[1].GetComponent<Collider>(), "Stay");
		Assert.False(hud.LiftBtn.activeSelf);
		Contact(lift.GetComponent<Collider>(), car.GetComponent<Collider>(), "Stay");
		Assert.True(hud.LiftBtn.activeSelf);
		// Lifting hides lift, punch and kick; after 1 s the car sits under liftCarParent at
		// carTransform's position with the throw button up, and another stay contact does not
		// bring the lift button back.
		hud.OnLiftingPressed();
		Assert.False(hud.LiftBtn.activeSelf || hud.punchBtn.activeSelf || hud.kickBtn.activeSelf);
		Run(1f);
		Assert.Same(lift.liftCarParent.transform, car.transform.parent);
		Assert.Equal(lift.carTransform.position, car.transform.position);
		Assert.True(hud.ThrowBtn.activeSelf);
		Contact(lift.GetComponent<Collider>(), car.GetComponent<Collider>(), "Stay");
		Assert.False(hud.LiftBtn.activeSelf);
		// Throwing restores punch and kick; by 0.32 s the car is unparented, non-kinematic, marked
		// thrown with its collider on, and hitting a foe leaves it at 20.
		hud.OnThrowPressed();
		Assert.True(hud.punchBtn.activeSelf && hud.kickBtn.activeSelf && !hud.ThrowBtn.activeSelf);
		Run(0.32f);
		Assert.Null(car.transform.parent);
		Assert.False(car.GetComponent<Rigidbody>().isKinematic || hud.carIsLifted);
		Assert.True(module.thisCarIsThrown && car.GetComponent<Collider>().enabled);
		HealthController foe = Foes()[0];
		Contact(car.GetComponent<Collider>(), foe.GetComponent<Collider>());
		Assert.Equal(20f, foe.power);
		// Fire and explosion are running 1.5 s after the hit, and the car's collider is off 0.3 s
		// later.
		Run(1.5f);
		Assert.True(module.Fire.activeSelf && module.explosion.isPlaying);
		Run(0.3f);
		Assert.False(car.GetComponent<Collider>().enabled);
		Assert.Empty(Errors);
	}

	/// <summary>
	/// Cooldowns by hero are 11, 4, 8 and 4 seconds.
	/// </summary>
	[Theory]
	[InlineData(0, 11f)]
	[InlineData(1, 4f)]
	[InlineData(2, 8f)]
	[InlineData(3, 4f)]
	public void SpecialAttackCoverDrainsOverTheHerosCooldown(int hero, float seconds)
	{
		Hudscript hud = Start(1, hero);
		Image cover = Game.Find<SpecialAttackLoading>().loadingCover;
		// The cover appears a frame after the press, is half drained at half the cooldown, still
		// shows 0.1 s before the end, and is gone 0.1 s after it.
		hud.OnSpecialAttackPressed();
		Assert.True(hud.Player.GetComponent<Animator>().GetBool("SpecialAttack"));
		Step();
		Assert.True(cover.gameObject.activeSelf);
		Run(seconds / 2f);
		Assert.Equal(0.5f, cover.fillAmount, 1);
		Run(seconds / 2f - 0.1f);
		Assert.True(cover.gameObject.activeSelf && cover.fillAmount > 0f);
		Run(0.2f);
		Assert.False(cover.gameObject.activeSelf);
	}
}
