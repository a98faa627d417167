/*
 * Drives levels through Play's Level helper and text commands such as press, hit, wait, touch,
 * enter, leave and start, then checks HeroController's statics and named scene objects. Each test
 * exercises one job end to end. The commands must come in order, since a hit only counts after an
 * attack is pressed. Several tests load a second level inside one test, and they depend on Play
 * resetting Time.timeScale and on tests running one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// One test a job, each through the level's scene and the example's commands.
public class Jobs : Play
{
	[Fact]
	public void StartResetsTheLevelForEachBody()
	{
		// Seeds the statics with values that are not their defaults, so the asserts after Level(6)
		// show the load overwrote them; lifeenemylevel4, for example, goes from 0 to 3.
		HeroController.BrokenWall = 4;
		HeroController.TotalCash = 700;
		HeroController.isLaseroff = true;
		HeroController.lifeenemylevel4 = 0;
		Game game = Level(6);
		Assert.Equal(0, HeroController.BrokenWall);
		Assert.Equal(0, HeroController.TotalCash);
		Assert.False(HeroController.isLaseroff);
		Assert.Equal(3, HeroController.lifeenemylevel4);
		// Cash is set again after the load, and the punch, hit, HulkConv and one-second wait are
		// expected to bring it back to 0 while counting one kill.
		HeroController.TotalCash = 700;
		game.Run("press punchBtn");
		game.Run("hit enemy1");
		game.Run("press HulkConv");
		game.Run("wait 1");
		Assert.Equal(0, HeroController.TotalCash);
		Assert.Equal(1, HeroController.KilledEnemyCount);
		// A second load with no reseeding must clear the kill count and convcount again.
		Level(7);
		Assert.Equal(0, HeroController.KilledEnemyCount);
		Assert.Equal(0, HeroController.convcount);
	}

	[Fact]
	public void KillingTheGoalCompletesTheLevel()
	{
		Game game = Level(6, "press punchBtn");
		// Hits enemy1 through enemy25 in turn, 25 in all. After two seconds the count and
		// killstext both read 25, and success is shown with time paused at scale 0.
		for(int i = 1; i <= 25; i++)
			game.Run("hit enemy" + i);
		game.Run("wait 2");
		Assert.Equal(25, HeroController.KilledEnemyCount);
		Assert.Equal("25", game.objects["killstext"].GetComponent<Text>().text);
		Assert.True(Active(game, "success"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheRoommateReleasesThePolice()
	{
		// In level 3 police1 starts disabled, and one hit on enemy1 is expected to enable it
		// together with the door's DoorRotate and spotlightred.
		Game game = Level(3, "press punchBtn");
		Assert.False(game.objects["police1"].GetComponent<EnemyController>().enabled);
		game.Run("hit enemy1");
		Assert.True(game.objects["police1"].GetComponent<EnemyController>().enabled);
		Assert.True(game.objects["door"].GetComponent<DoorRotate>().enabled);
		Assert.True(Active(game, "spotlightred"));
	}

	/// <summary>
	/// Each row pairs a button with the Animator state it sets and the single limb collider it
	/// enables.
	/// </summary>
	[Theory]
	[InlineData("punchBtn", "punch", "rightpunch")]
	[InlineData("punchBtn2", "attack1", "leftpunch")]
	[InlineData("kickBtn", "attack2", "rightkick")]
	[InlineData("kickBtn2", "attack4", "leftkick")]
	public void AnAttackSwingsOneLimbTowardABEnemy(string button, string state, string limb)
	{
		Game game = Level(6);
		// benemy1 sits at x 1.5, so the body is expected to turn toward +x, giving forward.x above
		// 0.9.
		game.objects["benemy1"].transform.position = new Vector3(1.5f, 0, 0);
		game.Run("press " + button);
		Assert.Equal(state, game.body.GetComponent<Animator>().state);
		// All four limbs are checked, so the three that were not chosen must stay disabled.
		foreach(string name in new[] { "rightpunch", "leftpunch", "rightkick", "leftkick" })
			Assert.Equal(name == limb, game.objects[name].GetComponent<CapsuleCollider>().enabled);
		Assert.Same(game.body.GetComponent<HeroController>().punchsound, game.objects[limb].GetComponent<AudioSource>().lastPlayed);
		Assert.True(game.body.transform.forward.x > 0.9f);
	}

	[Fact]
	public void AHitDuringAnAttackKillsAnEnemyOnce()
	{
		// A hit without a pressed attack is expected to leave enemylifecount at 1.
		Game game = Level(6, "hit enemy1");
		Assert.Equal(1, game.objects["enemy1"].GetComponent<EnemyController>().enemylifecount);
		game.Run("press punchBtn");
		game.Run("hit enemy1");
		Assert.Equal("death", game.objects["enemy1"].GetComponent<Animator>().state);
		Assert.Same(game.body.GetComponent<HeroController>().hitsound, game.body.GetComponent<AudioSource>().lastPlayed);
		// A second hit on an enemy already in its death state must not add a second kill.
		game.Run("hit enemy1");
		Assert.Equal(1, HeroController.KilledEnemyCount);
		game.Run("leave enemy1");
		Assert.False(game.body.GetComponent<CapsuleCollider>().enabled);
		// Compared with == rather than Assert.Null, because Unity's overloaded == reports a
		// destroyed object as null.
		game.Run("wait 2");
		Assert.True(game.objects["enemy1"] == null);
	}

	[Fact]
	public void TwoHitsBreakAWall()
	{
		// The first hit leaves BrokenWall at 0, and the second breaks the wall.
		Game game = Level(6, "press punchBtn", "hit wall1");
		Assert.Equal(0, HeroController.BrokenWall);
		game.Run("hit wall1");
		Assert.Equal(1, HeroController.BrokenWall);
		// Checks pieces wall1piece0 to wall1piece4, each expected to get a collider and a z force
		// of 50, compared to 3 decimals.
		for(int i = 0; i < 5; i++)
		{
			Assert.NotNull(game.objects["wall1piece" + i].GetComponent<BoxCollider>());
			Assert.Equal(50, game.objects["wall1piece" + i].GetComponent<Rigidbody>().force.z, 3);
		}
		Assert.False(game.objects["wall1"].GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void TheEyeLaserAimsAtTheNearestAttackerForOneSecond()
	{
		Game game = Level(6);
		// enemy1 is placed at (0,0,3), so the beam's second point is expected to land exactly
		// there.
		game.objects["enemy1"].transform.position = new Vector3(0, 0, 3);
		game.Run("press B_Fire");
		LineRenderer beam = game.objects["eye2"].GetComponent<LineRenderer>();
		Assert.True(beam.enabled);
		Assert.Equal(new Vector3(0, 0, 3), beam.positions[1]);
		// After 1.1 seconds the beam and its TargetDefiner are both off.
		game.Run("wait 1.1");
		Assert.False(beam.enabled);
		Assert.False(game.objects["EyeLasers"].GetComponent<TargetDefiner>().enabled);
	}

	[Fact]
	public void FlyingLiftsTheHeroAndTheCameraFollowsTheViews()
	{
		// After Fly_Girl the body is at y 10, only btn6 is active, and the camera is at
		// (0,18,-12).
		Game game = Level(6, "press Fly_Girl");
		Transform camera = game.objects["camera2"].transform;
		Assert.Equal(10, game.body.transform.position.y);
		Assert.Equal("6", Buttons(game));
		Assert.Equal(new Vector3(0, 18, -12), camera.position);
		// Moving powered to x 5 shows that the camera follows it: after Fly the camera is at
		// (5,8,-12), and after 2.1 seconds it is at (5,3,-6).
		game.objects["powered"].transform.position = new Vector3(5, 0, 0);
		game.Run("press Fly");
		foreach(string limb in new[] { "rightpunch", "leftpunch", "rightkick", "leftkick" })
			Assert.True(game.objects[limb].GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(new Vector3(5, 8, -12), camera.position);
		game.Run("wait 2.1");
		Assert.Equal(new Vector3(5, 3, -6), camera.position);
		// Two presses return to the (5,8,-12) view and a third goes back to (5,3,-6).
		game.Run("press CamChange");
		game.Run("press CamChange");
		Assert.Equal(new Vector3(5, 8, -12), camera.position);
		game.Run("press CamChange");
		Assert.Equal(new Vector3(5, 3, -6), camera.position);
	}

	[Theory]
	[InlineData(12, "0,1,2,3,6")]
	[InlineData(13, "0,1,2,3,4,6")]
	public void TheFormChangesSwapBodyAndControls(int level, string buttons)
	{
		// Level 12 expects buttons 0,1,2,3,6, and level 13 adds 4. Buttons joins the indexes of
		// the active objects btn0 to btn14.
		Game game = Level(level, "press HulkConv", "wait 1");
		Assert.Equal("powered", game.body.name);
		Assert.False(Active(game, "hero"));
		Assert.Equal(1, HeroController.convcount);
		Assert.Equal(buttons, Buttons(game));
		Assert.True(Active(game, "cashbar"));
		Assert.False(Active(game, "joysticks"));
		Assert.Equal("mainBarHulk", game.objects["mainbar"].GetComponent<Image>().sprite.name);
		// PersonConv reverses the change with no wait and restores buttons 5,7,8.
		game.Run("press PersonConv");
		Assert.Equal("hero", game.body.name);
		Assert.Equal(0, HeroController.convcount);
		Assert.Equal("5,7,8", Buttons(game));
		Assert.False(Active(game, "cashbar"));
		Assert.True(Active(game, "joysticks"));
		Assert.Equal("mainBarPrison", game.objects["mainbar"].GetComponent<Image>().sprite.name);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(8, false)]
	public void TheKeyOpensTheDoor(int level, bool completes)
	{
		// Entering the door before using the key must leave DoorRotate off.
		Game game = Level(level, "enter door");
		GameObject door = game.objects["door"];
		Assert.False(door.GetComponent<DoorRotate>().enabled);
		// Pressing Key disables the limb colliders and turns keyused into an enabled trigger
		// collider.
		game.Run("press Key");
		foreach(string limb in new[] { "rightpunch", "leftpunch", "rightkick", "leftkick" })
			Assert.False(game.objects[limb].GetComponent<CapsuleCollider>().enabled);
		Assert.True(game.objects["keyused"].GetComponent<CapsuleCollider>().enabled);
		Assert.True(game.objects["keyused"].GetComponent<CapsuleCollider>().isTrigger);
		game.Run("enter door");
		Assert.False(door.GetComponent<Rigidbody>().isKinematic);
		// isDoorOpened is expected to be true only on level 8, the row that does not show success.
		Assert.Equal(!completes, HeroController.isDoorOpened);
		game.Run("wait 1.1");
		Assert.Equal(completes, Active(game, "success"));
		// On both levels the door ends facing +x, with forward.x at 1.
		Assert.Equal(1, door.transform.forward.x, 3);
	}

	[Fact]
	public void TheSwitchesTurnTheBarriersOffAndALaserFailsTheLevel()
	{
		// The first switch hides laser1 only, and the second switch hides laser2.
		Game game = Level(7, "press lasersbeams");
		Assert.False(Active(game, "laser1"));
		Assert.True(Active(game, "laser2"));
		game.Run("press lasersbeams2");
		Assert.False(Active(game, "laser2"));
		// A fresh level 9 checks that touching a laser sets isLaser, tags the body playerdead and
		// shows failed within 3.1 seconds.
		game = Level(9, "touch laser1", "wait 3.1");
		Assert.True(HeroController.isLaser);
		Assert.Equal("playerdead", game.body.tag);
		Assert.True(Active(game, "failed"));
	}

	[Fact]
	public void CashAddsAHundredAndTheDiamondCompletesTheLevel()
	{
		// Each cash pickup adds 100, so two pickups give 200, and the touched cash object is
		// destroyed.
		Game game = Level(5, "touch cash1", "touch cash2");
		Assert.Equal(200, HeroController.TotalCash);
		Assert.True(game.objects["cash1"] == null);
		game.Run("touch diamond");
		Assert.True(HeroController.isDiamondPick);
		game.Run("wait 1.1");
		Assert.True(Active(game, "success"));
	}

	[Fact]
	public void TheLevelEndsHideTheControlsThenShowTheirDialogs()
	{
		// At 0.1 seconds LevelComplete has hidden the controls but has not yet shown success,
		// which appears after one more second.
		Game game = Level(6, "start LevelComplete", "wait 0.1");
		foreach(string control in new[] { "btns", "joysticks", "cashbar", "pasuebtn" })
			Assert.False(Active(game, control));
		Assert.False(Active(game, "success"));
		game.Run("wait 1");
		Assert.True(Active(game, "success"));
		Assert.Equal(0, Time.timeScale);
		// Restored by hand, because the constructor resets the time scale only once per test and
		// the second level is loaded in the same test.
		Time.timeScale = 1;
		// LevelFail turns off the body's colliders and the buttons at once, and shows its three
		// dialogs within another 3 seconds.
		game = Level(6, "start LevelFail", "wait 0.1");
		Assert.False(game.body.GetComponent<CapsuleCollider>().enabled);
		Assert.False(game.body.GetComponent<CharacterController>().enabled);
		Assert.False(Active(game, "btns"));
		game.Run("wait 3");
		foreach(string shown in new[] { "arresteddialouge", "deathmessage", "failed" })
			Assert.True(Active(game, shown));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CoroutinesStartedByNameRunTheirCourse()
	{
		// The start command takes a coroutine name and an optional object. At 3.1 seconds bombtext
		// is already off but the cars are not yet enabled; they are enabled by 5.1 seconds.
		Game game = Level(5, "start TrafficOn car", "start TrafficOn1 car1", "start textoffbomb", "wait 3.1");
		Assert.False(Active(game, "bombtext"));
		Assert.False(game.objects["car"].GetComponent<CharterScript>().enabled);
		game.Run("wait 2");
		foreach(string car in new[] { "car", "car1" })
		{
			Assert.True(game.objects[car].GetComponent<CharterScript>().enabled);
			Assert.True(game.objects[car + "wheel3"].GetComponent<Behaviour>().enabled);
			Assert.True(game.objects[car].transform.position.z > 0);
		}
		// LevelComplete2 silences the plane by 2.1 seconds but shows success only after 3 more.
		game.Run("start LevelComplete2");
		game.Run("wait 2.1");
		Assert.False(game.objects["plane"].GetComponent<AudioSource>().enabled);
		Assert.False(Active(game, "success"));
		game.Run("wait 3");
		Assert.True(Active(game, "success"));
		Assert.Equal(0, Time.timeScale);
	}
}
