/*
 * The tests open the game level through Play, drive it with the same move and click commands the
 * start uses, and read component fields and tagged objects to check build costs, refunds, upgrade
 * limits, wave sizes, enemy damage stages and power range.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class RuleTests
{
	[Fact]
	public void EveryBuildIsRefusedForWantOfParts()
	{
		Play.Open("game");
		// With only 40 parts, every button below is expected to leave the count at 40 and place
		// nothing.
		Play.Hud.parts = 40;
		Play.Do("click turrets");
		foreach (string button in new[] { "turretT", "turret2T", "cannonT" })
			Play.BuildAt(0, -10, button);
		Play.Do("click walls");
		Play.BuildAt(0, -20, "wallT");
		Play.BuildAt(0, -20, "wall2T");
		Play.Do("click buildings");
		Play.BuildAt(0, -30, "spsT");
		Play.BuildAt(0, -30, "metalScannerT");
		Assert.Equal(40, Play.Hud.parts);
		Assert.Empty(Play.Tagged("tower").Concat(Play.Tagged("wall")));
		// One power source and one building are expected, so neither build added a second.
		Assert.Single(Play.Tagged("powerSource"));
		Assert.Single(Play.Tagged("building"));
	}

	[Fact]
	public void RefundsScaleWithLevelAndRemainingHealth()
	{
		Play.Open("game");
		Play.Do("click turrets");
		Play.BuildAt(0, -10, "turretT");
		Play.Do("click upgrade", "frames 1");
		health turret = (health)GameObject.Find("Turret(Clone)").GetComponent(typeof(health));
		Assert.Equal(new[] { 2f, 150, 150 }, new[] { turret.level, turret.healthMax, turret.h });
		// Half of the level-two turret's 150 health remains, and the sale is expected to return
		// 150.
		turret.h = 75;
		int parts = Play.Hud.parts;
		Play.Do("click sell");
		Assert.Equal(parts + 150, Play.Hud.parts);

		Play.Do("click walls");
		Play.BuildAt(0, -20, "wall2T");
		Play.Do("click walls");
		((health)GameObject.Find("Wall(Clone)").GetComponent(typeof(health))).h = 30;
		parts = Play.Hud.parts;
		Play.Do("click sell");
		Assert.Equal(parts + 15, Play.Hud.parts);

		Play.Do("click buildings");
		Play.BuildAt(0, -30, "metalScannerT");
		// The scanner's health sits in its own component, not in health, and at 50 it is expected
		// to return 50.
		Play.Get<healthMetalScanner>("Metal scaner all(Clone)").health = 50;
		parts = Play.Hud.parts;
		Play.Do("click sell");
		Assert.Equal(parts + 50, Play.Hud.parts);
	}

	[Fact]
	public void TwinTurretAndCannonUpgradesCostOneFiftyAndStopAtLevelThree()
	{
		Play.Open("game");
		Play.Do("click turrets");
		Play.BuildAt(0, -10, "turret2T");
		Play.Do("click upgrade");
		health twin = Play.Get<health>("Turret 2(Clone)");
		Assert.Equal(new[] { 2f, 150 }, new[] { twin.level, twin.healthMax });
		Assert.All(GameObject.Find("Turret 2(Clone)").GetComponentsInChildren(typeof(turret2BulletCreateRotate)), g => Assert.Equal(2, ((turret2BulletCreateRotate)g).damage));
		// 1000 starting parts, less 100 for the twin turret and 150 for its upgrade, leaves 750.
		Assert.Equal(1000 - 100 - 150, Play.Hud.parts);

		Play.BuildAt(0, -20, "cannonT");
		cannonBulletCreateRotate gun = Play.Get<cannonBulletCreateRotate>("Cannon(Clone)");
		Play.Do("click upgrade", "click upgrade", "frames 1");
		Assert.Equal(3, Play.Get<health>("Cannon(Clone)").level);
		Assert.Equal(new[] { 26, 7, 100 }, new[] { gun.damage, gun.radius, gun.turretDistance });
		// Once the cannon reaches level three, the upgrade button is no longer drawn.
		Assert.False(Play.Shows("button upgrade"));
		// 750, less 200 for the cannon and 150 for each of two upgrades, leaves 250.
		Assert.Equal(750 - 200 - 300, Play.Hud.parts);
	}

	[Fact]
	public void WavesAreNeverEmptyAndGrowWithTheRound()
	{
		Play.Open("game");
		enemyCreate waves = Play.Waves;
		int before = 0;
		for (int round = 2; round <= 6; round++) {
			waves.create();
			Play.Do("frames 1");
			int added = Play.Tagged("enemy").Length - before;
			// Integer division sets the upper bound: rounds 2 and 3 allow 4 enemies, 4 and 5 allow
			// 8, and 6 allows 12.
			Assert.InRange(added, 1, 4 * (round / 2));
			before += added;
		}
	}

	[Fact]
	public void DamageStagesFallAtThreeQuartersHalfAndAQuarter()
	{
		Play.Open("game");
		GameObject enemy = Play.Spawn(Play.Waves.enemy1, 0, 0, -100);
		Play.Do("frames 1");
		enemyDestroy stages = (enemyDestroy)enemy.GetComponent(typeof(enemyDestroy));
		Assert.Equal(new[] { 30, 20, 10 }, new[] { stages.health75, stages.health50, stages.health25 });
		enemy.transform.SendMessage("takeDamage", 28, SendMessageOptions.DontRequireReceiver);
		Play.Do("frames 1");
		Transform model = enemy.transform.FindChild("enemyRotation");
		Assert.True(model.FindChild("enemy3").gameObject.active);
		Assert.False(model.FindChild("enemy4").gameObject.active);
		Assert.Equal(4, Play.Tagged("parts").Length);
	}

	[Fact]
	public void PowerReachesUnderFiftyFromTheNearestSource()
	{
		Play.Open("game");
		powerOnOff power = Play.Get<powerOnOff>("SPS building");
		Assert.True(power.isCloseSPS(new Vector3(10, 0, 49.9f)));
		// A point at 49.9 is in reach and one at exactly 50 is not, so the range is strictly under
		// fifty.
		Assert.False(power.isCloseSPS(new Vector3(10, 0, 50)));
		Play.Do("click buildings");
		Play.BuildAt(10, 40, "spsT");
		// This point is 40 from the new source, so power counts from the nearest source and not
		// from the first.
		Assert.True(power.isCloseSPS(new Vector3(10, 0, 80)));
	}
}
