/*
 * Drives the free-roam city's scripted encounters through EngineHost's simulated frames and checks
 * their outcomes: the rooftop house boss, the tower defense with its waves and finale, and the
 * thief. Each test starts a fresh game with Game.FreeRoam. It then feeds collider contacts,
 * animation events sent as SendMessage calls, and elapsed time in the order the scene would
 * produce them. State is read back from components, animator bools, GameData, PlayerPrefs and the
 * camera follower's target. Run advances game time, Step runs one frame, and RunUntil reports
 * whether its condition held before the limit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class EventTests
{
	/// <summary>
	/// The hero's own collider, used as one side of every contact with the player.
	/// </summary>
	private static Collider Body(Hudscript hud) => hud.Player.GetComponent<Collider>();

	/// <summary>
	/// The camera follower's current target; asserts compare it with a transform to tell which
	/// object the camera is showing.
	/// </summary>
	private static Transform Camera => AbstractTargetFollower.inis.m_Target;

	// The tower defense's foes on the field now (the waves'; the last field waits inactive).
	private static Collider[] Foes() => Object.FindObjectsOfType<Collider>().Where((Collider c) => c.enabled && c.CompareTag("Enemy1")).ToArray();

	/// <summary>
	/// Touches the lead's collider and steps one frame, so the portals and the first wave are out
	/// by the time it returns.
	/// </summary>
	private static TowerDefense TouchTower(Hudscript hud)
	{
		TowerDefense td = Game.Find<TowerDefense>();
		EngineHost.Contact(Body(hud), td.GetComponent<Collider>());
		EngineHost.Step();
		return td;
	}

	/// <summary>
	/// Delivers one contact phase (Enter, Stay or Exit) between the hero and the house top without
	/// stepping a frame, so the caller decides when time moves.
	/// </summary>
	private static HousesTopCollder TouchHouse(Hudscript hud, string phase = "Enter")
	{
		HousesTopCollder top = Game.Find<HousesTopCollder>();
		EngineHost.Contact(Body(hud), top.GetComponent<Collider>(), phase);
		return top;
	}

	[Fact]
	public void HouseBossWakesSwingsLeftAndRightThrowsAndExplodes()
	{
		Hudscript hud = Game.FreeRoam();
		HealthController hero = hud.Player.GetComponent<HealthController>();
		HousesTopCollder top = TouchHouse(hud);
		Animator anim = top.anim;
		Assert.True(anim.enabled && anim.GetBool("Fuhuo"));
		TouchHouse(hud, "Stay");
		// After 3.1 s of the hero staying on the roof, the first swing is the left one.
		EngineHost.Run(3.1f);
		Assert.True(top.Lbox.gameObject.activeSelf && anim.GetBool("LiftAttack") && top.effect_left.activeSelf);
		// each swing played to its end brings the other one 2 s later
		anim.Play("L");
		EngineHost.RunUntil(() => top.effect_right.activeSelf, 2f);
		anim.Play("Back");
		EngineHost.Run(2.1f);
		Assert.True(anim.GetBool("RightAttack") && !anim.GetBool("LiftAttack"));
		anim.Play("R");
		EngineHost.RunUntil(() => top.effect_left.activeSelf, 2f);
		anim.Play("Back");
		EngineHost.Run(2.1f);
		Assert.True(anim.GetBool("LiftAttack") && !anim.GetBool("RightAttack"));
		// The right arm's box touching the hero costs him 80 power.
		float power = hero.power;
		EngineHost.Contact(top.Rbox, Body(hud));
		Assert.Equal(power - 80f, hero.power);

		// the hero steps off: it throws bullets at him
		TouchHouse(hud, "Exit");
		EngineHost.Run(0.5f);
		Assert.True(anim.GetBool("Touzhi"));
		// The throw clip carries exactly one animation event; sending StartEvent below plays the
		// part of that event firing.
		Assert.Single(anim.runtimeAnimatorController.animationClips[0].events);
		top.anim.gameObject.SendMessage("StartEvent", "end");
		EngineHost.Step();
		// The thrown bullet costs 2 more, so the hero ends 82 below where he stood before the arm
		// hit.
		EngineHost.Contact(Game.Find<HousesBullet>().GetComponent<Collider>(), Body(hud));
		Assert.Equal(power - 82f, hero.power);

		// elves wear its head down 0.5 a blow: at 0 it explodes and shows its reward
		Houseshp head = top.Headobj.GetComponent<Houseshp>();
		// 200 blows of 0.5 deal 100 in all, which takes the head to 0; the following Step lets the
		// explosion and the reward appear.
		for (int i = 0; i < 200; i++)
		{
			head.HealthDeduct(0.5f);
		}
		EngineHost.Step();
		Assert.Null(Game.Named("HouseBoss"));
		Assert.True(Game.Named("HouseReward").activeSelf);
		Assert.NotNull(Game.Named("NukeVerticalExplosionFire(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HouseBossSweepsBothArmsAfter50SecondsThenSwingsAgain()
	{
		// Between swings the boss keeps time: at 49 s there is no sweep, but by 50.1 s the Sao
		// sweep has made both arm boxes solid (not triggers) and lit both effects. 4.1 s after the
		// Sao clip plays, the boxes are triggers again.
		Hudscript hud = Game.FreeRoam();
		HousesTopCollder top = TouchHouse(hud);
		TouchHouse(hud, "Stay");
		top.anim.Play("idle");
		EngineHost.Run(49f);
		Assert.False(top.anim.GetBool("Sao"));
		EngineHost.Run(1.1f);
		Assert.True(top.anim.GetBool("Sao") && !top.Lbox.isTrigger && !top.Rbox.isTrigger && top.effect_left.activeSelf && top.effect_right.activeSelf);
		top.anim.Play("Sao");
		EngineHost.Run(4.1f);
		Assert.True(!top.anim.GetBool("Sao") && top.Lbox.isTrigger && top.Rbox.isTrigger);
	}

	[Fact]
	public void HouseBossCallsOffItsFirstSwingWhenTheHeroStepsOffAtOnce()
	{
		// Enter, Stay and Exit all arrive in one frame, and 3.1 s later the left swing that
		// staying would start has not begun.
		Hudscript hud = Game.FreeRoam();
		HousesTopCollder top = TouchHouse(hud);
		TouchHouse(hud, "Stay");
		TouchHouse(hud, "Exit");
		EngineHost.Run(3.1f);
		Assert.False(top.anim.GetBool("LiftAttack"));
	}

	[Fact]
	public void TowerDefenseWavesThenTheDefenseHeroClearsTheFieldAndAnIronManJoins()
	{
		// Plays the tower defense end to end: the portals and the first wave, the recorded later
		// arrivals, the field's bomber, the Defense hero's clearing blow, and the dialogs that end
		// with an iron man elf.
		Hudscript hud = Game.FreeRoam();
		TowerDefense td = TouchTower(hud);
		Assert.Equal(td.Portal.transform, Camera);
		Assert.True(td.Portalpos.activeSelf && td.Portalpos1.activeSelf && td.Portalpos2.activeSelf && !hud.gameplayUI.activeSelf);
		GameObject[] portals = new GameObject[] { td.Portalpos, td.Portalpos1, td.Portalpos2 };
		// Every first-wave foe stands within 1 m of one of the three portals.
		Assert.All(Foes(), (Collider f) => Assert.Contains(portals, (GameObject p) => Vector3.Distance(p.transform.position, f.transform.position) < 1f));
		// touched again, it opens no more
		EngineHost.Contact(Body(hud), td.GetComponent<Collider>());
		Assert.Equal(3, Foes().Length);
		// Felling the first wave hands the camera back to the hero 4 s later and shows the tips
		// dialog.
		foreach (Collider foe in Foes())
		{
			Game.Attack(hud, foe);
		}
		EngineHost.Run(4f);
		Assert.Equal(hud.Player.transform, Camera);
		Assert.True(hud.gameplayUI.activeSelf && hud.DialogBoxTipsPanel.activeSelf);

		// the hero beats each foe as it comes out of the portals: waves every 5 s, 15 s after the 4th, 7th, 10th and 13th
		HashSet<Collider> seen = new HashSet<Collider>();
		List<float> waves = new List<float>();
		int big = 0;
		// The loop ends once 54 foes are counted, or after 200 s of game time, so a stalled
		// defense fails the asserts below instead of looping on.
		while (TowerDefense.TowerDefenseIndex < 54 && Time.time < 200f)
		{
			EngineHost.Run(0.1f);
			Collider[] foes = Foes();
			// Count calls seen.Add on every foe, so all of them are recorded and the result is the
			// number of new ones; any new foe stamps the current time as a wave.
			if (foes.Count(seen.Add) > 0)
			{
				waves.Add(Time.time);
			}
			// Whenever a foe at scale 2 is on the field, big takes the number of waves recorded so
			// far; otherwise it keeps its value. A result of 17 means the big one came with the
			// last recorded wave.
			big = foes.Any((Collider f) => f.transform.localScale.x == 2f) ? waves.Count : big;
			// the last wave holds the field, though the field stood empty in the long gaps before it
			if (big == 17 && foes.Length > 0)
			{
				EngineHost.Run(0.1f);
				Assert.False(td.EnemyObj.activeSelf);
			}
			foreach (Collider foe in foes)
			{
				Game.Attack(hud, foe);
			}
		}
		// Zip pairs each arrival with the next, giving 16 rounded gaps for 17 arrivals; for
		// example, arrivals at 10.2, 15.1 and 30.2 s give gaps of 5 and 15.
		float[] gaps = waves.Zip(waves.Skip(1), (float a, float b) => (float)System.Math.Round(b - a)).ToArray();
		Assert.Equal(new float[] { 5, 5, 15, 5, 5, 15, 5, 5, 15, 5, 5, 15, 5, 5, 5, 5 }, gaps);
		Assert.Equal(17, big);
		Assert.Equal(54, TowerDefense.TowerDefenseIndex);
		// 0.2 s after the last wave falls, the camera shows Porta2, the field's foes are out and
		// the HUD hides. 4 s later control returns and the field's zombie is active.
		EngineHost.Run(0.2f);
		Assert.True(td.Porta2.transform == Camera && td.EnemyObj.activeSelf && !hud.gameplayUI.activeSelf);
		EngineHost.Run(4f);
		Assert.True(hud.Player.transform == Camera && Game.Named("zombie").GetComponent<EnemyAiNew>().enabled);

		// the field's bomber blows up at the lead: 10 off the lead, none off the hero, and it counts
		EnemyAiNew bomber = Game.Named("zombie").GetComponent<EnemyAiNew>();
		// The bomber's blast collider appears within 20 s. A contact in the Stay phase then costs
		// the lead 10, leaves the hero at his full 100 and adds one to the felled count.
		Assert.True(EngineHost.RunUntil(() => bomber.Collider.activeSelf, 20f));
		float lead = td.power;
		int felled = TowerDefense.TowerDefenseIndex;
		EngineHost.Contact(bomber.Collider.GetComponent<Collider>(), td.GetComponent<Collider>(), "Stay");
		EngineHost.Run(1f);
		Assert.Equal(lead - 10f, td.power);
		Assert.Equal(100f, hud.Player.GetComponent<HealthController>().power);
		Assert.Equal(felled + 1, TowerDefense.TowerDefenseIndex);

		// a field foe reaches the lead: the Defense hero drops, lands, and his blow clears the field
		EngineHost.Contact(Game.Named("DefenseZone").GetComponent<Collider>(), Game.Named("TreeEnemy1").GetComponent<Collider>());
		EngineHost.Step();
		Assert.True(td.Defense.activeSelf && td.Porta3.transform == Camera && !hud.gameplayUI.activeSelf);
		// "down" is set within 1.2 s, and by then he stands at his landing spot.
		Assert.True(EngineHost.RunUntil(() => td.Defense.GetComponent<Animator>().GetBool("down"), 1.2f));
		Assert.Equal(new Vector3(152f, 10.68f, -346.3f), td.Defense.transform.position);
		EngineHost.Run(2.04f);
		Assert.True(td.Defense.GetComponent<Animator>().GetBool("Attack"));
		// DefenseEnd plays the part of his attack clip's last event; one Step later the field has
		// no children left.
		td.Defense.SendMessage("DefenseEvent", "DefenseEnd");
		EngineHost.Step();
		Assert.Equal(0, td.EnemyObj.transform.childCount);
		EngineHost.Run(4f);
		Assert.True(hud.DefensePanel.activeSelf);

		// the dialogs: the lead rises, thanks the hero and flies away, leaving an iron man elf
		hud.OnDefensePanelClose();
		// Closing the Defense panel turns the camera to Porta4 and hides the lead's health bar;
		// the dialog opens 1.6 s later.
		Assert.True(!hud.DefensePanel.activeSelf && td.Porta4.transform == Camera && !td.HealthBarObj.activeSelf);
		EngineHost.Run(1.6f);
		Assert.True(hud.DialogBoxPanel.activeSelf);
		hud.OnDialogBoxPanelClose();
		EngineHost.Run(1f);
		// After the dialog closes the lead flies above 55. 2.1 s later it is destroyed, the camera
		// is back on the hero and one type-3 elf is on the list.
		Assert.True(td.transform.position.y > 55f && td.GetComponent<Animator>().GetBool("Fly"));
		EngineHost.Run(2.1f);
		Assert.Null(Game.Named("TowerDefenseLead"));
		Assert.True(hud.Player.transform == Camera && hud.gameplayUI.activeSelf);
		Assert.Equal(3, hud.ElvesList.Single().GetComponent<Elves>().ElvesType);
		Assert.Equal(1, PlayerPrefs.GetInt("IronManElves"));
		Assert.Empty(EngineHost.Errors);
	}

	// The first wave's bomber at the lead: 10, or 100 when it is the big one of the last wave (the lead falls).
	[Theory]
	[InlineData(1f, 90f)]
	[InlineData(2f, 0f)]
	public void TowerDefenseBomberBlowsUpAtTheLead(float scale, float left)
	{
		Hudscript hud = Game.FreeRoam();
		TowerDefense td = TouchTower(hud);
		EnemyAiNew bomber = Game.Named("zombie(Clone)").GetComponent<EnemyAiNew>();
		// At scale 2 the bomber counts as the big one, whose blast takes all 100 of the lead's
		// power and removes it; at scale 1 the lead keeps 90.
		bomber.transform.localScale = new Vector3(scale, scale, scale);
		// The other first-wave foes are felled, so the bomber is the only foe left on the field.
		foreach (Collider foe in Foes().Where((Collider c) => c.gameObject != bomber.gameObject))
		{
			Game.Attack(hud, foe);
		}
		Assert.True(EngineHost.RunUntil(() => bomber.Collider.activeSelf, 15f));
		EngineHost.Contact(bomber.Collider.GetComponent<Collider>(), td.GetComponent<Collider>(), "Stay");
		EngineHost.Step();
		Assert.Equal(left, td.power);
		Assert.Equal(left == 0f, Game.Named("TowerDefenseLead") == null);
	}

	// A punch fells a wave tree past 0; a second blow in the same frame does not count it again.
	[Fact]
	public void TowerDefenseFoeFelledPastZeroCountsOnce()
	{
		Hudscript hud = Game.FreeRoam();
		TouchTower(hud);
		Collider tree = Game.Named("TreeEnemy(Clone)").GetComponent<Collider>();
		Collider fist = hud.Player.GetComponent<Quantao>().Co.GetComponent<Collider>();
		hud.OnPunchPress();
		hud.Player.SendMessage("AttackStartEvent", "punch");
		// Both fist contacts arrive before the single Step, so they land as two blows in one
		// frame, yet the felled count moves only from 0 to 1.
		EngineHost.Contact(fist, tree);
		EngineHost.Contact(fist, tree);
		EngineHost.Step();
		Assert.Equal(1, TowerDefense.TowerDefenseIndex);
	}

	[Fact]
	public void TowerDefenseMissileBlowsUpAtTheLeadAndTreesShootIt()
	{
		Hudscript hud = Game.FreeRoam();
		TowerDefense td = TouchTower(hud);
		// With the bomber attacked at once, something still hits the lead for 10 (100 to 90)
		// within 15 s. Then a tree's attack, ended by its NewEvent, fires a TrueBullet whose
		// contact takes 2 more, leaving 88.
		Game.Attack(hud, Game.Named("zombie(Clone)").GetComponent<Collider>());
		GameObject tree = Game.Named("TreeEnemy(Clone)");
		Assert.True(EngineHost.RunUntil(() => td.power < 100f, 15f));
		Assert.Equal(90f, td.power);
		Assert.True(EngineHost.RunUntil(() => tree.GetComponent<Animator>().GetBool("attackbool"), 15f));
		tree.SendMessage("NewEvent", "end");
		EngineHost.Step();
		EngineHost.Contact(Game.Find<TrueBullet>().GetComponent<Collider>(), td.GetComponent<Collider>());
		Assert.Equal(88f, td.power);
	}

	[Fact]
	public void ThiefStealsTauntsDrillsAwayAndPays500WhenBeaten()
	{
		Hudscript hud = Game.FreeRoam();
		// 300 coins let the thief take its full 100, leaving 200; beating it later pays 500, for
		// 700.
		GameData.SetRewardCoin(300);
		GameObject thief = Game.Named("Thief");
		Animator anim = thief.GetComponent<Animator>();
		EngineHost.Contact(Game.Named("ThiefTrigger").GetComponent<Collider>(), Body(hud));
		float far = Vector3.Distance(thief.transform.position, hud.Player.transform.position);
		EngineHost.Run(1f);
		Assert.True(thief.activeSelf && anim.GetBool("Run"));
		// Within 1 s of the trigger the thief has run more than 9 m closer to the hero.
		Assert.True(Vector3.Distance(thief.transform.position, hud.Player.transform.position) < far - 9f);

		EngineHost.Contact(thief.GetComponent<Collider>(), Body(hud));
		EngineHost.Run(0.5f);
		Assert.True(anim.GetBool("Steal"));
		thief.SendMessage("StealEvents", "StealEnd");
		Assert.Equal(200, GameData.GetRewardCoin());
		// A full theft shows "- 100" on the coin text, with a space, and the text hides again by
		// the time Ridicule is set.
		Assert.True(hud.CoinText.gameObject.activeSelf && hud.CoinText.text == "- 100");
		EngineHost.Run(2.6f);
		Assert.True(anim.GetBool("Ridicule") && !hud.CoinText.gameObject.activeSelf);

		// it drills under the street to its first waypoint and comes out there
		EngineHost.Run(1.1f);
		Assert.True(anim.GetBool("Drilling"));
		thief.SendMessage("DrillingEvent", "DrillingEnd");
		Transform point = Game.Named("ThiefPoint1").transform;
		// The position check is exact, so it passes only once the thief's move ends precisely on
		// the waypoint's local position.
		Assert.True(EngineHost.RunUntil(() => thief.transform.localPosition == point.localPosition, 10f));
		EngineHost.Step();
		Assert.True(anim.GetBool("DrillOut"));
		thief.SendMessage("DrillOutEvent", "DrillOutEnd");
		// DrillOutEnd puts the thief back up at local height 11.
		Assert.Equal(11f, thief.transform.localPosition.y);

		// Four hits beat the thief; within 1 s the 500 is paid and the thief object is gone.
		for (int i = 0; i < 4; i++)
		{
			Game.Attack(hud, thief.GetComponent<Collider>());
		}
		EngineHost.Run(1f);
		Assert.Equal(700, GameData.GetRewardCoin());
		Assert.Null(Game.Named("Thief"));
		Assert.Empty(EngineHost.Errors);
	}

	// A wallet under 100 loses what it holds; an empty one loses nothing and shows nothing.
	[Theory]
	[InlineData(50, "-50")]
	[InlineData(0, "")]
	public void ThiefTakesAllOfASmallWalletAndNothingFromAnEmptyOne(int coins, string shown)
	{
		Hudscript hud = Game.FreeRoam();
		GameData.SetRewardCoin(coins);
		GameObject thief = Game.Named("Thief");
		// The steal contact and StealEnd come at once, without the run: 50 coins show "-50" with
		// no space, while an empty wallet shows an empty text that stays hidden.
		EngineHost.Contact(Game.Named("ThiefTrigger").GetComponent<Collider>(), Body(hud));
		EngineHost.Contact(thief.GetComponent<Collider>(), Body(hud));
		thief.SendMessage("StealEvents", "StealEnd");
		Assert.Equal(0, GameData.GetRewardCoin());
		Assert.Equal(shown, hud.CoinText.text);
		Assert.Equal(coins > 0, hud.CoinText.gameObject.activeSelf);
	}
}
