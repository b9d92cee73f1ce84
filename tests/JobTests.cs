/*
 * Plays the game's levels through the Play helper and checks the results: each test opens a level
 * by name and feeds it input steps as strings, such as clicks on drawn buttons, key presses,
 * player moves and tilts, and runs of frames. It then asserts on what is drawn, on saved
 * PlayerPrefs values, on Application.loadedLevel and on fields of the game's scripts. Steps within
 * a test build on each other, so an assertion holds only after the clicks and frames before it.
 * Volleys and Gaps turn a run of frames into bullets added per frame and the spacing between
 * firing frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played through the levels the start builds.</summary>
public class JobTests
{
	[Fact]
	public void UpgradeShopBuysWithEnoughPartsOnlyAndResetsAndStarts()
	{
		Play.Open("menu");
		Play.Do("frames 1");
		// Set after the menu's first frame and before level 0 loads, so the 150 parts the shop
		// then shows come from this saved value.
		PlayerPrefs.SetInt("parts", 150);
		Play.Do("load 0", "frames 1");
		foreach (string stat in new[] { "Parts: 150", "Damage: 5", "Fire rate: 40", "Health: 100", "Magnetic field: 20" })
			Assert.True(Play.Shows("label " + stat), stat);

		// The damage button is the first "Upgrade: 100" drawn.
		Play.Do("click Upgrade: 100", "frames 1");
		// The purchase takes 100 of the 150 parts, raises damage from 5 to 6 and doubles the
		// damage price to 200, so the first "Upgrade: 100" on screen is now another stat's button.
		Assert.True(Play.Shows("label Parts: 50") && Play.Shows("label Damage: 6") && Play.Shows("button Upgrade: 200"));
		// The same three numbers must also be saved, not only drawn.
		Assert.Equal(new[] { 50, 6, 200 }, new[] { PlayerPrefs.GetInt("parts"), PlayerPrefs.GetInt("damage"), PlayerPrefs.GetInt("damagePrice") });

		// Now the fire rate's: 50 parts are too few.
		Play.Do("click Upgrade: 100", "frames 1");
		Assert.True(Play.Shows("label Parts: 50") && Play.Shows("label Fire rate: 40"));
		// A refused purchase changes neither the label nor the saved fire rate.
		Assert.Equal(40, PlayerPrefs.GetInt("fireRate"));

		Play.Do("click Reset", "frames 1");
		// Reset leaves the game on level 0 but sets parts to 0 and damage back to 5.
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Play.Shows("label Parts: 0") && Play.Shows("label Damage: 5"));
		Play.Do("click Start");
		// Start leads to level 1 without a frame being run after the click.
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Steps frames one at a time and after each counts bullet-tagged copies of the shot prefab
	/// that pass counted; each entry is the change from the frame before, starting from zero.
	/// Counts 0, 2, 2, 4 give 0, 2, 0, 2, and a frame where counted bullets vanish gives a negative
	/// entry.
	/// </summary>
	static int[] Volleys(string shot, int frames, System.Func<GameObject, bool> counted)
	{
		int[] added = new int[frames];
		for (int f = 0, before = 0; f < frames; f++) {
			Engine.Frame();
			// Copies made by Instantiate carry the "(Clone)" suffix, so only fired shots of that
			// prefab match.
			int now = Play.Tagged("bullet").Count(g => g.name == shot + "(Clone)" && counted(g));
			added[f] = now - before;
			before = now;
		}
		return added;
	}

	/// <summary>
	/// Takes the frames with a positive entry and returns the distances between neighbours: added
	/// 0, 2, 0, 0, 2, 0, 2 fires at frames 1, 4 and 6, giving gaps 3 and 2. Fewer than two firing
	/// frames give an empty array.
	/// </summary>
	static int[] Gaps(int[] added)
	{
		int[] at = Enumerable.Range(0, added.Length).Where(f => added[f] > 0).ToArray();
		return at.Skip(1).Select((f, i) => f - at[i]).ToArray();
	}

	[Fact]
	public void AmmoSetsTheBulletAndItsRateAndTheGunsFireItAsAimed()
	{
		Play.Open("menu");
		Play.Do("frames 1");
		// Saved before the Ammo screen loads: weapon 1 with guns turned 10 and −20 degrees, and a
		// fire rate of 30 for the Rocket choice to replace.
		foreach (var (key, value) in new[] { ("firstTime2", 1), ("weapon", 1), ("b0", 10), ("b1", -20), ("fireRate", 30) })
			PlayerPrefs.SetInt(key, value);
		Play.Do("load Ammo", "click Rocket");
		Assert.Equal(3, PlayerPrefs.GetInt("weaponType"));
		// Choosing Rocket stores weapon type 3 and gives the screen's ammo script a fire rate of
		// 80 in place of the saved 30.
		Assert.Equal(80, Play.Get<ammo>("ammo").fireRate);

		int[] added = Volleys("rocket", 250, g => true);
		// Every frame that fires adds exactly two rockets, one for each gun.
		Assert.All(added.Where(n => n > 0), n => Assert.Equal(2, n));
		// Volleys come 81 frames apart, the fire rate of 80 plus one.
		Assert.Equal(new[] { 81, 81 }, Gaps(added).Take(2));
		float[] aims = Play.Tagged("bullet").Where(g => g.name == "rocket(Clone)").Select(g => (float)System.Math.Round(g.transform.rotation.eulerAngles.y)).Distinct().OrderBy(a => a).ToArray();
		// Rounded yaws collapse all volleys into one value per gun: 10 for b0, and 340 for b1,
		// since eulerAngles reports −20 as 340.
		Assert.Equal(new float[] { 10, 340 }, aims);

		// The next screen fires at the chosen rate.
		Play.Do("click Customize", "frames 1");
		Assert.Equal(4, Application.loadedLevel);
		// Customize is level 4, and its own script picks up the fire rate of 80 chosen on the Ammo
		// screen.
		Assert.Equal(80, Play.Get<customize>("customize").fireRate);
		Play.Do("load Ammo", "click Start");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CustomizeAddsRemovesAndTurnsGunsAndSavesEachChange()
	{
		Play.Open("customize");
		// Add makes weapon 1, the second gun, and each Right click turns it 5 degrees, so two
		// clicks give b1 = 10.
		Play.Do("click Add", "click Right", "click Right");
		Assert.Equal(1, PlayerPrefs.GetInt("weapon"));
		Assert.Equal(10, PlayerPrefs.GetInt("b1"));
		// A gun's button shows its number counted from 1 and its angle.
		Assert.True(Play.Shows("button Weapon 2 10"));

		// One volley every fireRate+1 frames: a shot a gun, the selected gun's grey.
		int[] grey = Volleys("bulletSmall", 70, g => g.renderer.material.color == Color.grey);
		// Only the selected gun's shots are grey, so each volley adds one; 70 frames hold two
		// volleys, 31 frames apart.
		Assert.Equal(2, grey.Count(n => n == 1));
		Assert.Equal(new[] { 31 }, Gaps(grey));

		// Selects the first gun, whose angle still reads 0.
		Play.Do("click Weapon 1 0");
		for (int i = 0; i < 12; i++)
			Play.Do("click Left");
		// Twelve Left clicks would take 60 degrees off, but the angle stops at −50.
		Assert.Equal(-50, PlayerPrefs.GetInt("b0"));
		for (int i = 0; i < 25; i++)
			Play.Do("click Right");
		// Twenty-five Right clicks add 125, which would reach 75, but the angle stops at 50.
		Assert.Equal(50, PlayerPrefs.GetInt("b0"));

		for (int i = 0; i < 5; i++)
			Play.Do("click Add");
		// Five Adds from 1 would give 6, but weapon stops at 4.
		Assert.Equal(4, PlayerPrefs.GetInt("weapon"));
		for (int i = 0; i < 6; i++)
			Play.Do("click Remove");
		Assert.Equal(0, PlayerPrefs.GetInt("weapon"));
		// Six Removes from 4 stop at 0, and the second gun's saved angle of 10 is back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("b1"));

		Play.Do("click Start");
		// Start here leads to level 2, not level 1 as from the Ammo screen.
		Assert.Equal(2, Application.loadedLevel);
		Play.Do("load customize", "click Ammo");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTheGameAndItsMenuResumesSetsOptionsAndLeaves()
	{
		Play.Open("game");
		Play.Do("key Escape");
		// One key press stops both time and audio, with no frame run.
		Assert.True(Time.timeScale == 0 && AudioListener.pause);
		Assert.True(Play.Shows("texture background") && Play.Shows("button continueGame"));
		Play.Do("click continueGame");
		Assert.True(Time.timeScale == 1 && !AudioListener.pause);

		Play.Do("key Escape", "click options", "click plus", "click plus", "click minus");
		// The sensitivity is held as a decimal, so 1.4 compares exactly; the saved float is
		// checked to four places.
		Assert.Equal(1.4m, Play.Get<pause>("pause").sensitivity);
		Assert.Equal(1.4f, PlayerPrefs.GetFloat("sensitivity"), 4);
		Play.Do("click SoundOnTexture", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("disableAudio"));
		Assert.True(Play.Shows("button off"));
		Play.Do("key Escape");
		Assert.True(Time.timeScale == 1 && AudioListener.pause);
		// With sound switched off, leaving the pause menu restores time but keeps the audio
		// paused.
		Assert.False(Play.Get<pause>("pause").IsPaused);

		Play.Do("key Escape", "click restart");
		// Restart loads level 1 and puts time back to 1 after the paused menu.
		Assert.True(Application.loadedLevel == 1 && Time.timeScale == 1);
		Play.Do("key Escape", "click levels");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HudShowsHealthAndPartsAndGameOverStopsTime()
	{
		Play.Open("game");
		Play.Do("frames 1");
		Assert.True(Play.Shows("label <size=20>100</size>") && Play.Shows("label <size=20>1000</size>"));

		Play.Spawn(Play.Waves.enemy1, 0, 0, 2);
		Play.Do("frames 1");
		// An enemy spawned 2 units from the origin costs 10 health within a frame, which is not
		// yet game over.
		Assert.True(Play.Shows("label <size=20>90</size>"));
		Assert.False(Play.Shows("label <size=40>Game over</size>"));

		Play.Hud.health = 10;
		Play.Spawn(Play.Waves.enemy1, 0, 0, -2);
		Play.Do("frames 1");
		// With health set to 10, one more such hit brings it to 0, which draws the game-over label
		// and stops time.
		Assert.True(Play.Shows("label <size=40>Game over</size>"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void StartButtonSendsTheUfoDownAndAWaveFollowsAndEarnsParts()
	{
		Play.Open("game");
		Play.Do("frames 1");
		Assert.True(Play.Shows("button start"));
		Play.Do("click start", "frames 1");
		float pressed = Time.time;
		Assert.False(Play.Shows("button start"));
		Assert.True(Play.Waves.ufoSk.down);

		Assert.True(Play.Until(() => Play.Tagged("enemy").Length > 0, 400));
		// The first enemy appears 6 seconds, within a tenth, after the click's frame.
		Assert.InRange(Time.time - pressed, 5.9f, 6.1f);
		Vector3 ufo = GameObject.Find("UFO").transform.position;
		Assert.InRange(ufo.y, 24, 27);
		// The UFO is 24 to 27 high when the wave appears, and every enemy is within 30 of it along
		// x.
		Assert.All(Play.Tagged("enemy"), e => Assert.True(System.Math.Abs(e.transform.position.x - ufo.x) <= 30));
		Play.Do("frames 1");
		Assert.True(Play.Shows("label <size=20> Round: 1</size>"));

		int parts = Play.Hud.parts;
		Play.Do("frames 125");
		// Parts keep coming in during the round: 2 or 3 more after 125 frames.
		Assert.InRange(Play.Hud.parts, parts + 2, parts + 3);

		Assert.True(Play.Until(() => GameObject.Find("UFO").transform.position.y > 40, 900));
	}

	[Fact]
	public void EnemiesAndTheirLasersDamageTheNearestStructureAndBreakIt()
	{
		Play.Open("game");
		health power = Play.Get<health>("SPS building");
		GameObject enemy = Play.Spawn(Play.Waves.enemy1, 10, 0, 20);
		Assert.True(Play.Until(() => power.h < 100, 120));
		// An enemy1 at 10, 0, 20 takes the SPS building from 100 to 90.
		Assert.Equal(90, power.h);
		Assert.False(((enemyMoveRotate)enemy.GetComponent(typeof(enemyMoveRotate))).atack);

		// A shooting enemy's target here is the Main Building, 30 away.
		health main = Play.Get<health>("Main Building");
		Play.Spawn(Play.Waves.shootingEnemy, -10, 2.2f, -30);
		Assert.True(Play.Until(() => main.h < 100, 120));
		Assert.Equal(90, main.h);
		main.h = 10;
		// Set to 10, the Main Building breaks at the next 10-point hit, after which
		// GameObject.Find no longer returns it.
		Assert.True(Play.Until(() => GameObject.Find("Main Building") == null, 120));
	}

	[Fact]
	public void EnemyDamageChangesTheModelAndDropsPartsAtEachStage()
	{
		Play.Open("game");
		GameObject enemy = Play.Spawn(Play.Waves.enemy1, 0, 0, -100);
		Play.Do("frames 1");
		Transform model = enemy.transform.FindChild("enemyRotation");
		AudioSource sound = (AudioSource)enemy.GetComponent(typeof(AudioSource));
		// Each 10-point hit moves the model one stage on: enemyN shows, enemyN−1 hides and two
		// more parts drop, so stages 2, 3 and 4 leave 2, 4 and 6 parts.
		for (int stage = 2; stage <= 4; stage++) {
			// SendMessage on the transform reaches every component of the enemy's object.
			enemy.transform.SendMessage("takeDamage", 10, SendMessageOptions.DontRequireReceiver);
			Play.Do("frames 1");
			Assert.True(model.FindChild("enemy" + stage).gameObject.active);
			Assert.False(model.FindChild("enemy" + (stage - 1)).gameObject.active);
			Assert.Equal(2 * (stage - 1), Play.Tagged("parts").Length);
		}
		// The impact sounds once a hit, not every frame.
		Assert.Equal(3, sound.played);
		enemy.transform.SendMessage("takeDamage", 10, SendMessageOptions.DontRequireReceiver);
		Play.Do("frames 1");
		// The fourth hit destroys the enemy, and == null is true for a destroyed object.
		Assert.True(enemy == null);
		Assert.Equal(new[] { "wing2a", "wing2b", "wing3a", "wing3b", "wing4a", "wing4b", "wing5a", "wing5b" }, Play.Tagged("parts").Select(p => p.name.Replace("(Clone)", "")).OrderBy(n => n));
		Play.Do("frames 590");
		// All eight parts still lie there 590 frames after the kill and are gone 20 frames later.
		Assert.Equal(8, Play.Tagged("parts").Length);
		Play.Do("frames 20");
		Assert.Empty(Play.Tagged("parts"));
	}

	[Fact]
	public void TowersAreBoughtMovedUpgradedAndSold()
	{
		Play.Open("game");
		Play.Do("click walls", "click turrets", "frames 1");
		// Opening the turret panel after the wall panel leaves the wall script's button hidden,
		// while the turret button and range marker show.
		Assert.False(Play.Get<wallCreateEdit>("Player").isButtonVisible);
		Assert.True(Play.Shows("button turretT") && GameObject.Find("range") != null);

		Play.BuildAt(0, -10, "turretT");
		Play.BuildAt(0, -20, "turret2T");
		Play.BuildAt(0, -30, "cannonT");
		// The three towers cost 450 together, leaving 550 of the 1000.
		Assert.Equal(550, Play.Hud.parts);
		Assert.Equal(new[] { "Cannon(Clone)", "Turret 2(Clone)", "Turret(Clone)" }, Play.Tagged("tower").Select(t => t.name).OrderBy(n => n));

		Play.Hud.parts = 90;
		Play.BuildAt(0, -40, "turretT");
		// With 90 parts a turret is not bought and nothing is spent.
		Assert.Equal(90, Play.Hud.parts);
		Assert.Equal(3, Play.Tagged("tower").Length);

		Play.Hud.parts = 1000;
		// Standing on the first turret at 0, −10 lets the upgrade button act on it.
		Play.Do("move Player 0 0 -10", "click upgrade", "click upgrade", "frames 1");
		health turret = (health)GameObject.Find("Turret(Clone)").GetComponent(typeof(health));
		Assert.Equal(3, turret.level);
		Assert.Equal(700, Play.Hud.parts);
		// Two upgrades leave it at level 3 for 300 parts, and the upgrade button is then gone.
		Assert.False(Play.Shows("button upgrade"));

		Play.Do("click move", "move Player 5 0 -5", "frames 1");
		Assert.Equal(new Vector3(5, 0, -5), turret.transform.position);
		Play.Do("click move", "move Player 6 0 -5", "frames 1");
		// While move is on the turret follows the player; clicking move again leaves it where it
		// was.
		Assert.Equal(new Vector3(5, 0, -5), turret.transform.position);

		Play.Do("click sell", "frames 1");
		// Selling the upgraded turret returns 450.
		Assert.Equal(700 + 150 + 300, Play.Hud.parts);
		Assert.Null(GameObject.Find("Turret(Clone)"));
	}

	[Fact]
	public void TurretsShootTheNearestEnemyOnlyWithinPowerRange()
	{
		Play.Open("game");
		Play.Do("click turrets");
		Play.BuildAt(70, 0, "turretT");
		Play.Do("move Player 0 0 -30");
		GameObject enemy = Play.Spawn(Play.Waves.enemy1, 70, 0, 15);
		Play.Do("frames 20");
		// The turret at 70, 0 is out of power range: it fires nothing in 20 frames and its powerOn
		// is false.
		Assert.Empty(Play.Tagged("bullet"));
		Assert.False(Play.Get<turret1BulletCreateRotate>("Turret(Clone)").powerOn);

		Play.BuildAt(10, 8, "turretT");
		Play.Do("move Player 0 0 -30");
		enemyDestroy hit = (enemyDestroy)enemy.GetComponent(typeof(enemyDestroy));
		Assert.True(Play.Until(() => hit.health < 40, 300));
		// A turret at 10, 8, within range, brings the enemy from 40 to 32.
		Assert.Equal(32, hit.health);
	}

	[Fact]
	public void CannonLobsAtTheNearestEnemyBeyondTwentyAndItsBlastHitsAllNear()
	{
		Play.Open("game");
		Play.Do("click turrets");
		Play.BuildAt(10, 5, "cannonT");
		Play.Do("move Player 0 0 -30");
		enemyDestroy near = (enemyDestroy)Play.Spawn(Play.Waves.shootingEnemy, 10, 2.2f, 15).GetComponent(typeof(enemyDestroy));
		enemyDestroy far = (enemyDestroy)Play.Spawn(Play.Waves.shootingEnemy, 10, 2.2f, 35).GetComponent(typeof(enemyDestroy));
		enemyDestroy beside = (enemyDestroy)Play.Spawn(Play.Waves.shootingEnemy, 13, 2.2f, 35).GetComponent(typeof(enemyDestroy));
		Assert.True(Play.Until(() => far.health < 40 || beside.health < 40, 300));
		// The cannon stands at 10, 5: near is 10 away and left at 40, far is 30 away and targeted,
		// and beside, 3 from far, takes the same 20 blast damage.
		Assert.Equal(new[] { 40, 20, 20 }, new[] { near.health, far.health, beside.health });

		// A ball landing on a collider with no body blasts too.
		GameObject.CreatePrimitive(PrimitiveType.Cube).transform.position = new Vector3(-60, 0, -60);
		enemyDestroy landed = (enemyDestroy)Play.Spawn(Play.Waves.enemy1, -64, 0, -60).GetComponent(typeof(enemyDestroy));
		// The cube has a collider and no Rigidbody; a cannonball 0.8 above its centre lands on it
		// within two frames, and the blast takes the enemy 4 away from 40 to 20.
		Play.Spawn(Play.Get<cannonBulletCreateRotate>("Cannon(Clone)").cannonball, -60, 0.8f, -60);
		Play.Do("frames 2");
		Assert.Equal(20, landed.health);
	}

	[Fact]
	public void WallsAreBuiltWithBarriersSelectedPairedSoldAndDropBarriersOutOfPower()
	{
		Play.Open("game");
		Play.Do("click walls");
		Play.BuildAt(5, 5, "wallT");
		Assert.Empty(Play.Tagged("laserWall"));
		Play.BuildAt(5, 15, "wallT");
		// The second wall, 10 from the first, gets a barrier at the midpoint 5, 0, 10; positions
		// are compared as text.
		Assert.Equal(new Vector3(5, 0, 10).ToString(), Play.Tagged("laserWall").Single().transform.position.ToString());
		Play.BuildAt(15, 15, "wall2T");
		Assert.Single(Play.Tagged("laserWall"));
		// Three walls cost 150, and the wall at 15, 15 adds no barrier.
		Assert.Equal(850, Play.Hud.parts);

		// With the panel closed, pick the wall at 15,15 and then the one at 5,5.
		Play.Do("click walls", "move Player 15 0 15", "click select", "move Player 5 0 5", "click select");
		Assert.Equal(2, Play.Tagged("laserWall").Length);
		Play.Do("click sell", "frames 1");
		// Selling returns 50 and leaves two walls and no barrier.
		Assert.Equal(900, Play.Hud.parts);
		Assert.Equal(2, Play.Tagged("wall").Length);
		Assert.Empty(Play.Tagged("laserWall"));

		// Moving the wall at 5,15 takes its barriers with it.
		Play.Do("move Player 15 0 15", "click select", "move Player 5 0 15", "click select");
		// Pairing 15, 15 with 5, 15 makes one barrier again.
		Assert.Single(Play.Tagged("laserWall"));
		Play.Do("click move", "move Player 5 0 20", "frames 2", "click move");
		Assert.Empty(Play.Tagged("laserWall"));

		// A wall 60 away from the power source loses its barrier.
		Play.Do("click walls");
		Play.BuildAt(70, 0, "wallT");
		Play.Do("frames 2");
		Assert.Empty(Play.Tagged("laserWall"));
	}

	[Fact]
	public void BuildingsAreBoughtAndSoldButNotTheMainBuilding()
	{
		Play.Open("game");
		Play.Do("click buildings", "click buildings", "frames 1");
		// Clicking buildings twice closes the panel, and the range marker goes with it.
		Assert.Null(GameObject.Find("range"));
		Play.Do("click buildings");
		Play.BuildAt(0, 20, "spsT");
		Play.BuildAt(0, -20, "metalScannerT");
		Play.Do("frames 1");
		Assert.Equal(700, Play.Hud.parts);
		// The SPS and the metal scanner cost 300 together; with the SPS building there from the
		// start, two power sources stand.
		Assert.Equal(2, Play.Tagged("powerSource").Length);
		Assert.True(GameObject.Find("range") != null);

		Play.Do("move Player 0 0 20", "click sell", "move Player 0 0 -20", "click sell", "frames 1");
		// Selling both returns the full 300, leaving one power source and one building.
		Assert.Equal(1000, Play.Hud.parts);
		Assert.Single(Play.Tagged("powerSource"));
		Assert.Single(Play.Tagged("building"));

		Play.Do("move Player -10 0 0", "frames 1");
		Assert.False(Play.Shows("button sell"));
	}

	[Fact]
	public void MetalScannerFetchesTheNearestPartIntoRoomThenGoesHome()
	{
		Play.Open("game");
		Play.Do("click buildings");
		Play.BuildAt(0, -30, "metalScannerT");
		Play.Do("move Player 0 0 -60");
		enemyDestroy drops = (enemyDestroy)Play.Waves.enemy1.GetComponent(typeof(enemyDestroy));
		// A wing from the enemy1 prefab's drops, about 12.8 from the scanner at 0, −30.
		GameObject part = Play.Spawn(drops.wing2a, 8, 0, -20);
		healthMetalScanner scanner = Play.Get<healthMetalScanner>("Metal scaner all(Clone)");
		Assert.True(Play.Until(() => Vector3.Distance(part.transform.position, new Vector3(8, 0, -20)) > 1, 300));
		Assert.True(Play.Until(() => scanner.room > 0, 300));
		Assert.Equal(4, scanner.room);
		Play.Do("frames 1");
		// The part moves off its spot, the scanner's room becomes 4 and the part is gone a frame
		// later.
		Assert.Empty(Play.Tagged("parts"));

		metalScanner drive = (metalScanner)scanner.GetComponent(typeof(metalScanner));
		float away = Vector3.Distance(drive.transform.position, drive.home);
		// Once loaded, the scanner halves its distance home.
		Assert.True(Play.Until(() => Vector3.Distance(drive.transform.position, drive.home) < away / 2, 300));
	}

	[Fact]
	public void RepairerDrivesToTheDamagedStructureElseHome()
	{
		Play.Open("game");
		repairer fixer = Play.Get<repairer>("Main Building");
		GameObject power = GameObject.Find("SPS building");
		((health)power.GetComponent(typeof(health))).h = 50;
		float start = Vector3.Distance(fixer.transform.position, power.transform.position);
		Play.Do("frames 60");
		Assert.True(fixer.closest == power);
		// With the SPS at 50 the repairer's closest is the SPS, and it gets at least 5 nearer in
		// 60 frames.
		Assert.True(Vector3.Distance(fixer.transform.position, power.transform.position) < start - 5);

		((health)power.GetComponent(typeof(health))).h = 100;
		Play.Do("frames 1");
		float away = Vector3.Distance(fixer.transform.position, fixer.home);
		Play.Do("frames 60");
		Assert.True(fixer.closest == null);
		// Back at full health closest turns null, and the repairer gets at least 2 nearer home.
		Assert.True(Vector3.Distance(fixer.transform.position, fixer.home) < away - 2);
	}

	[Fact]
	public void CamButtonSwitchesBetweenTheTwoCameras()
	{
		Play.Open("game");
		Camera one = GameObject.Find("Camera1").camera, two = GameObject.Find("Camera2").camera;
		Play.Do("click cam");
		Assert.True(!one.enabled && two.enabled);
		Play.Do("click cam");
		Assert.True(one.enabled && !two.enabled);
	}

	[Fact]
	public void CameraFollowsThePlayersPositionAndFacingWhenSet()
	{
		Play.Open("game");
		Transform camera = GameObject.Find("Camera1").transform;
		Play.Do("move Player 3 0 4", "frames 1");
		Assert.Equal(new Vector3(3, 0, 4), camera.position);
		Play.Get<FollowTransform>("Camera1").faceForward = true;
		Play.Do("tilt 1", "frames 9");
		// With faceForward on, the camera's forward matches the player's after nine frames of tilt
		// and differs from the starting 0, 0, 1.
		Assert.Equal(GameObject.Find("Player").transform.forward.ToString(), camera.forward.ToString());
		Assert.NotEqual(new Vector3(0, 0, 1).ToString(), camera.forward.ToString());
	}

	[Fact]
	public void ObliqueNearPlaneLiesOnThePlaneObjectsHeight()
	{
		Play.Open("game");
		Play.Do("click cam", "frames 3");
		Camera two = GameObject.Find("Camera2").camera;
		float height = GameObject.Find("plane").transform.position.y;
		System.Func<float, float, float, float> depth = (x, y, z) => {
			// Takes a world point through the view and projection matrices to a normalized depth,
			// where −1 is the near plane.
			Vector4 clip = two.projectionMatrix * (two.worldToCameraMatrix * new Vector4(x, y, z, 1));
			return clip.z / clip.w;
		};
		Assert.Equal(-1, depth(0, height, 0), 3);
		Assert.Equal(-1, depth(4, height, -3), 3);
		Assert.Equal(-1, depth(-2, height, 5), 3);
		// Three points at the plane's height, spread in x and z, all lie on the near plane, so the
		// near plane is that horizontal plane; a point 2 higher is nearer than it.
		Assert.True(depth(0, height + 2, 0) < -1);
	}

	[Fact]
	public void TiltTurnsThePlayerFiveDegreesAFrameAndShowsIt()
	{
		Play.Open("game");
		Transform player = GameObject.Find("Player").transform;
		Play.Do("tilt 1", "frames 3");
		// Tilt 1 turns the player 5 degrees a frame: 15 after three frames.
		Assert.Equal(15, player.rotation.eulerAngles.y, 2);
		Assert.True(Play.Shows("label acc: (5.0, 0.0, 0.0)"));
		Play.Do("tilt -0.4", "frames 1");
		// Tilt −0.4 turns back 2 degrees in one frame, 15 to 13.
		Assert.Equal(13, player.rotation.eulerAngles.y, 2);
	}
}
