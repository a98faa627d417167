/*
 * Checks, one table row at a time, the rules that change by level, form or attacker: kill goals,
 * the rate at which attackers drain life, release events, damage to police, wall tags and the
 * button slots for pickups. Rows that need a powered form run HulkConv and a one-second wait
 * first. The kills overload of Level presets the count after the load has cleared it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The rules that the jobs rest on, where they branch by level, form or attacker.
public class Rules : Play
{
	[Theory]
	[InlineData(3, 3, "success")]
	[InlineData(4, 10, "key")]
	[InlineData(5, 15, "success")]
	[InlineData(6, 25, "success")]
	[InlineData(7, 20, "L1")]
	[InlineData(7, 25, "L2")]
	[InlineData(8, 10, "success")]
	[InlineData(9, 25, "success")]
	[InlineData(10, 15, "L1")]
	[InlineData(10, 20, "L2")]
	[InlineData(11, 25, "key")]
	[InlineData(12, 10, "L1")]
	[InlineData(12, 20, "success")]
	[InlineData(13, 10, "success")]
	[InlineData(14, 5, "success")]
	[InlineData(15, 15, "success")]
	[InlineData(16, 20, "success")]
	[InlineData(17, 20, "inner wall")]
	[InlineData(17, 30, "success")]
	public void EachLevelsKillGoal(int level, int goal, string shown)
	{
		// Starts one kill short of the goal, so the first assert proves the goal is not reached
		// early. For example, row (7,20,L1) loads 19 kills, so L1 stays hidden until the count is
		// set to 20. The inner wall row checks a static flag instead of an object.
		Game game = Level(level, goal - 1, "wait 1.2");
		bool reached() => shown == "inner wall" ? HeroController.isinnerEnemyKilled : Active(game, shown);
		Assert.False(reached());
		HeroController.KilledEnemyCount = goal;
		game.Run("wait 1.2");
		Assert.True(reached());
	}

	[Theory]
	[InlineData(6, false, "enemy1", 0.01f)]
	[InlineData(6, true, "enemy1", 0.005f)]
	[InlineData(14, true, "enemy1", 0.0005f)]
	[InlineData(13, false, "police1", 0.01f)]
	[InlineData(15, true, "police1", 0.0005f)]
	[InlineData(16, false, "benemy1", 0.005f)]
	public void AttackersTakeLifeAtTheirRates(int level, bool powered, string attacker, float rate)
	{
		Game game = Level(level, powered ? new[] { "press HulkConv", "wait 1" } : new string[0]);
		// Alone leaves only this attacker, placed one unit beside the body.
		Alone(game, attacker);
		float life = Life(game);
		game.Run("wait 0.5");
		// Levels 13 and above expect the blood overlay instead of the isReact animation, except
		// for benemy1.
		bool overlay = level >= 13 && attacker != "benemy1";
		Assert.Equal(overlay, Active(game, "bloodscreen"));
		Assert.Equal(!overlay, game.body.GetComponent<Animator>().GetBool("isReact"));
		game.Run("wait 2.5");
		// Life drains for 0.5 plus 2.5 seconds, so the loss is about three times the rate. For
		// 0.01 it must fall between 0.0285 and 0.0305.
		Assert.InRange(life - Life(game), rate * 2.85f, rate * 3.05f);
		game.objects[attacker].SetActive(false);
		game.Run("wait 1.1");
		Assert.False(Active(game, "bloodscreen"));
	}

	[Theory]
	[InlineData("enemy1")]
	[InlineData("police1")]
	[InlineData("benemy1")]
	public void EachKindOfAttackerKillsTheHeroWhenLifeRunsOut(string attacker)
	{
		Game game = Level(6);
		Alone(game, attacker);
		// Life is set nearly to zero, so one second of attack is expected to end it and send the
		// attacker back to idle.
		game.objects["MainCamera"].GetComponent<herohealth>().lifecount = 0.001f;
		game.Run("wait 1");
		Assert.Equal("playerdead", game.body.tag);
		Assert.True(game.body.GetComponent<Animator>().GetBool("isDead"));
		Assert.False(game.body.GetComponent<CapsuleCollider>().enabled);
		Assert.False(game.body.GetComponent<CharacterController>().enabled);
		Assert.Equal("idle", game.objects[attacker].GetComponent<Animator>().state);
	}

	[Theory]
	[InlineData(5, "enemy1", "press HulkConv;wait 1;press punchBtn;hit wall1;hit wall1;hit wall2;hit wall2")]
	[InlineData(8, "enemy1", "press Key;enter door")]
	[InlineData(17, "enemy1", "press punchBtn;hit wall1;hit wall1")]
	[InlineData(17, "police1", "press punchBtn;hit wall1;hit wall1")]
	[InlineData(7, "police1", "press lasersbeams")]
	public void AttackersAreReleasedByTheirLevelsEvent(int level, string attacker, string commands)
	{
		string[] steps = commands.Split(';');
		// Every step except the last is setup. The last step is the event that must enable the
		// attacker, and fireControllerEnemy is enabled only on level 17.
		Game game = Level(level, steps.Take(steps.Length - 1).ToArray());
		GameObject go = game.objects[attacker];
		Assert.False(go.GetComponent<EnemyController>().enabled);
		game.Run(steps.Last());
		Assert.True(go.GetComponent<EnemyController>().enabled);
		Assert.Equal(level == 17, go.GetComponent<fireControllerEnemy>().enabled);
	}

	[Theory]
	[InlineData(14, false, 0.5f)]
	[InlineData(14, true, 0f)]
	[InlineData(6, false, 0f)]
	public void PoliceTakeHalfDamageFromTheNormalFormIn14To17(int level, bool powered, float life)
	{
		Game game = Level(level, powered ? new[] { "press HulkConv", "wait 1" } : new string[0]);
		game.Run("press punchBtn");
		game.Run("hit police1");
		// The police life left after one punch is 0.5 only for the normal form on level 14, and a
		// kill counts only when it reaches 0.
		Assert.Equal(life, game.objects["police1"].GetComponent<EnemyController>().enemylifecount);
		Assert.Equal(life > 0 ? 0 : 1, HeroController.KilledEnemyCount);
	}

	[Fact]
	public void TheRoommateTakesThreeHitsAndKnockingItOutFailsLevel3()
	{
		Game game = Level(3, "press punchBtn");
		Material hurt = game.body.GetComponent<HeroController>().newmaterial;
		for(int hit = 0; hit < 3; hit++)
		{
			game.Run("hit enemy1");
			// After hit number n, parts 0 to n wear newmaterial. Three hits put the roommate into
			// its death state without a kill, and the level fails.
			for(int part = 0; part < 3; part++)
				Assert.Equal(part <= hit, game.objects["enemy1part" + part].GetComponent<Renderer>().material == hurt);
		}
		Assert.Equal("death", game.objects["enemy1"].GetComponent<Animator>().state);
		Assert.Equal(0, HeroController.KilledEnemyCount);
		game.Run("wait 3.1");
		Assert.True(Active(game, "failed"));
	}

	[Theory]
	[InlineData(5, false, 0, "Untagged")]
	[InlineData(5, true, 0, "Wall")]
	[InlineData(17, false, 0, "Wall")]
	[InlineData(17, false, 20, "Untagged")]
	public void TheWallTagFollowsTheForm(int level, bool powered, int kills, string tag)
	{
		// The normal form waits 0.1 seconds so there is something to run. On level 17 the tag
		// changes from Wall to Untagged at 20 kills.
		Game game = Level(level, kills, powered ? new[] { "press HulkConv", "wait 1" } : new[] { "wait 0.1" });
		Assert.Equal(tag, game.objects["wall1"].tag);
	}

	[Theory]
	[InlineData(false, "key", "5,7,8,9")]
	[InlineData(true, "key", "0,1,2,3,6,10")]
	[InlineData(false, "L1", "5,7,8,11")]
	[InlineData(true, "L1", "0,1,2,3,6,12")]
	[InlineData(false, "L1;L2", "5,7,8,13")]
	[InlineData(true, "L1;L2", "0,1,2,3,6,14")]
	public void PickupButtonsGoToTheFormsSlot(bool powered, string pickups, string buttons)
	{
		Game game = Level(7, 25, powered ? new[] { "press HulkConv", "wait 1" } : new string[0]);
		// The key object is switched on by hand. In the normal form the pickups go to slots 9, 11
		// and 13, and in the powered form to 10, 12 and 14; picking up L2 after L1 takes over L1's
		// slot.
		game.objects["key"].SetActive(true);
		foreach(string pickup in pickups.Split(';'))
			game.Run("touch " + pickup);
		Assert.Equal(buttons, Buttons(game));
	}

	[Fact]
	public void TheKeyButtonMovesWithTheForm()
	{
		// Ten kills is level 4's key goal, and the key's button follows each form change in both
		// directions.
		Game game = Level(4, 10, "touch key");
		Assert.True(Active(game, "keyused"));
		Assert.Equal("5,7,8,9", Buttons(game));
		game.Run("press HulkConv");
		game.Run("wait 1");
		Assert.Equal("0,1,2,3,6,10", Buttons(game));
		game.Run("press PersonConv");
		Assert.Equal("5,7,8,9", Buttons(game));
	}
}
