/*
 * Fills Application.levels once with a builder for each level name, and Engine.Load runs the
 * builder whose name matches the level it loads, so the order in Register fixes each level's
 * index. Every builder creates its objects through Make, which places a child relative to its
 * parent's position, and adds bodies and colliders through the small helpers. Templates for
 * enemies, towers, shots, walls and buildings are built the same way and passed through AsPrefab.
 * They are then handed to the components that spawn or place them: the enemy spawner on the UFO,
 * the player's build tools and the gun screens.
 */
using UnityEngine;

/// <summary>
/// Builds each level from the game's scripts, as the engine would load its scenes. Positions,
/// sizes, ranges, rates and enemy health are this start's own plain choices; textures are blank
/// and named after the field they fill.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		// Register only fills an empty list, so a second call adds no duplicate names.
		if (Application.levels.Count != 0)
			return;
		// The order here gives each name its index: menu 0, game 1, level0 2, Ammo 3, customize 4.
		// Host.Start's LoadLevel(0) therefore opens the menu, and an index outside 0..4 becomes a
		// name such as "#7", which Load reports as not in the build.
		Application.levels.Add(("menu", Menu));
		Application.levels.Add(("game", Game));
		// "level0" is a second name for the same scene as "game".
		Application.levels.Add(("level0", Game));
		Application.levels.Add(("Ammo", () => Guns(true)));
		Application.levels.Add(("customize", () => Guns(false)));
	}

	static Texture T(string name) { return new Texture { name = name }; }

	/// <summary>
	/// A null tag leaves the object's default tag. The offset is added to the parent's world
	/// position without being rotated. For example, "red" under the UFO at (0, 150, 0) with offset
	/// (0, -1, 0) lands at (0, 149, 0).
	/// </summary>
	static GameObject Make(string name, string tag, GameObject parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		if (tag != null)
			g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.position = (parent != null ? parent.transform.position : Vector3.zero) + new Vector3(x, y, z);
		return g;
	}

	static Rigidbody Body(GameObject g, float drag, bool gravity)
	{
		Rigidbody r = g.AddComponent<Rigidbody>();
		r.drag = drag;
		r.useGravity = gravity;
		return r;
	}

	static void Box(GameObject g, float x, float y, float z) { g.AddComponent<BoxCollider>().size = new Vector3(x, y, z); }

	static SphereCollider Ball(GameObject g, float radius)
	{
		SphereCollider s = g.AddComponent<SphereCollider>();
		s.radius = radius;
		return s;
	}

	static void Menu()
	{
		// The menu level holds only the object carrying the upgrade shop.
		new GameObject("shop").AddComponent<upgrade>();
	}

	/// <summary>"Ammo" (ammo) and "customize" (customize): one gun and the five kinds of shot.</summary>
	static void Guns(bool ammoScreen)
	{
		GameObject explosion = new GameObject("explosion").AsPrefab();
		GameObject[] shots = new GameObject[5];
		string[] names = { "bulletSmall", "bulletMedium", "bulletBig", "rocket", "lazer" };
		// Each shots[i] is named after names[i], and the tuples below hand shots[0..4] to the
		// fields of the same names, so the array order and those assignments must stay in step.
		for (int i = 0; i < 5; i++) {
			shots[i] = Make(names[i], "bullet", null, 0, 0, 0);
			shots[i].AddComponent<Renderer>().material = new Material();
			shots[i].AddComponent<turretBulletMove>().explosion = explosion;
			shots[i].AsPrefab();
		}
		GameObject gun = Make("gun", null, null, 0, 1, 0).AsPrefab();
		// Each screen object also carries an AudioSource next to its script.
		GameObject screen = new GameObject(ammoScreen ? "ammo" : "customize");
		screen.AddComponent<AudioSource>();
		if (ammoScreen) {
			ammo a = screen.AddComponent<ammo>();
			(a.gun, a.bulletSmall, a.bulletMedium, a.bulletBig, a.rocket, a.lazer) = (gun, shots[0], shots[1], shots[2], shots[3], shots[4]);
		} else {
			customize c = screen.AddComponent<customize>();
			(c.gun, c.bulletSmall, c.bulletMedium, c.bulletBig, c.rocket, c.lazer) = (gun, shots[0], shots[1], shots[2], shots[3], shots[4]);
		}
	}

	static void Game()
	{
		GameObject explosion = new GameObject("explosion").AsPrefab();

		// The ground's top is at y -2.5, below the enemies, which keep to y 0.
		GameObject map = Make("map", null, null, 0, -3, 0);
		printToScreen print = map.AddComponent<printToScreen>();
		(print.healthPic, print.partsPic) = (T("healthPic"), T("partsPic"));
		map.AddComponent<gameover>();
		Body(map, 0, false);
		Box(map, 1000, 1, 1000);

		// The UFO hovers at y 150, and its "red" child sits one unit below it at y 149.
		GameObject ufoShip = Make("UFO", null, null, 0, 150, 0);
		enemyCreate create = ufoShip.AddComponent<enemyCreate>();
		UfoController ufo = ufoShip.AddComponent<UfoController>();
		ufo.red = Make("red", null, ufoShip, 0, -1, 0);
		// The first three enemies share the "wing" prefix and differ by suffix, which changes only
		// their parts' names. The empty prefix of shootingEnemy is what makes Enemy build the
		// shooting kind.
		create.enemy1 = Enemy("enemy1", "wing", "", explosion);
		create.enemy2 = Enemy("enemy2", "wing", "2", explosion);
		create.enemy3 = Enemy("enemy3", "wing", "3", explosion);
		create.shootingEnemy = Enemy("shootingEnemy", "", "", explosion);

		GameObject player = Make("Player", "Player", null, 0, 0, 0);
		Body(player, 5, false);
		Box(player, 1, 5, 1);
		towerCreateEdit towers = player.AddComponent<towerCreateEdit>();
		towers.turret = Turret(explosion);
		towers.turret2 = Turret2(explosion);
		towers.cannon = Cannon(explosion);
		(towers.move, towers.sell, towers.upgrade, towers.turrets) = (T("move"), T("sell"), T("upgrade"), T("turrets"));
		(towers.turretT, towers.turret2T, towers.cannonT) = (T("turretT"), T("turret2T"), T("cannonT"));
		wallCreateEdit walls = player.AddComponent<wallCreateEdit>();
		walls.newWall = Wall();
		walls.transparent = new Material { name = "transparent" };
		(walls.start, walls.select, walls.sell, walls.move, walls.walls) = (T("start"), T("select"), T("sell"), T("move"), T("walls"));
		(walls.wallT, walls.wall2T) = (T("wallT"), T("wall2T"));
		buidingsCreateEdit buildings = player.AddComponent<buidingsCreateEdit>();
		// PowerSource does not call AsPrefab itself. The builder's copy becomes a template here,
		// while the copy made a few lines below stays in the level as a working source at (10, 0,
		// 0).
		buildings.sps = PowerSource().AsPrefab();
		buildings.metalScaner = MetalScanner();
		(buildings.sell, buildings.buildings, buildings.metalScannerT, buildings.spsT) = (T("sell"), T("buildings"), T("metalScannerT"), T("spsT"));
		player.AddComponent<healthPlayer>();
		player.AddComponent<accelerometer>();

		PowerSource().transform.position = new Vector3(10, 0, 0);

		GameObject main = Make("Main Building", "building", null, -10, 0, 0);
		main.AddComponent<health>();
		Body(main, 0, false);
		Box(main, 2, 5, 2);
		// The repairer is placed 3 along z from the main building, at (-10, 0, 3), and gets its
		// own body.
		GameObject fixer = Make("repairer", null, main, 0, 0, 3);
		fixer.AddComponent<repairer>();
		Body(fixer, 2, false);

		// Camera1 starts enabled and follows the player. Camera2 starts disabled, faces the origin
		// from (0, 20, -20) and is given a plane at y -1 for ObliqueNear.
		GameObject camera1 = Make("Camera1", null, null, 0, 10, -10);
		camera1.AddComponent<Camera>();
		camera1.AddComponent<FollowTransform>().targetTransform = player.transform;
		camera1.AddComponent<cameraPosition>().cam = T("cam");
		GameObject camera2 = Make("Camera2", null, null, 0, 20, -20);
		camera2.transform.LookAt(Vector3.zero);
		camera2.AddComponent<Camera>().enabled = false;
		camera2.AddComponent<ObliqueNear>().plane = Make("plane", null, null, 0, -1, 0).transform;

		pause menu = new GameObject("pause").AddComponent<pause>();
		(menu.logo, menu.background, menu.continueGame, menu.restart, menu.options) = (T("logo"), T("background"), T("continueGame"), T("restart"), T("options"));
		(menu.levels, menu.plus, menu.minus, menu.SoundOnTexture, menu.off) = (T("levels"), T("plus"), T("minus"), T("SoundOnTexture"), T("off"));
	}

	/// <summary>An enemy prefab: its model stages under "enemyRotation", and the parts it drops, named prefix + 2a..5b + suffix.</summary>
	static GameObject Enemy(string name, string prefix, string suffix, GameObject explosion)
	{
		// An empty prefix marks the shooting enemy. That choice decides where its sphere goes, the
		// parts' names and whether it gets a gun or enemyMoveRotate.
		bool shooting = prefix == "";
		GameObject enemy = Make(name, "enemy", null, 0, 0, 0);
		Body(enemy, 1, false);
		enemy.AddComponent<AudioSource>();
		// The shooting enemy fires from its top, above its body, so its shots leave its collider.
		GameObject model = Make("enemyRotation", null, enemy, 0, shooting ? -2.3f : 0, 0);
		// The shooting enemy's sphere of radius 2 is on the model 2.3 below the root, so the root
		// lies 0.3 outside the sphere. Other enemies carry the sphere on the root itself.
		Ball(shooting ? model : enemy, 2);
		// There are four model stages, enemy1 to enemy4, and only enemy1 starts active.
		for (int i = 1; i <= 4; i++)
			Make("enemy" + i, null, model, 0, 0, 0).SetActive(i == 1);
		enemyDestroy stages = enemy.AddComponent<enemyDestroy>();
		stages.health = 40;
		GameObject[] parts = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			// i / 2 gives 2, 2, 3, 3, 4, 4, 5, 5, and even i adds "a", odd i adds "b". For enemy2,
			// i = 3 gives "wing3b2". For the shooting enemy, names run from "2a" to "5b".
			parts[i] = Make(prefix + (2 + i / 2) + (i % 2 == 0 ? "a" : "b") + suffix, "parts", null, 0, 0, 0);
			Ball(parts[i], 0.5f);
			parts[i].AddComponent<partsDestroy>();
			parts[i].AsPrefab();
		}
		(stages.wing2a, stages.wing2b, stages.wing3a, stages.wing3b) = (parts[0], parts[1], parts[2], parts[3]);
		(stages.wing4a, stages.wing4b, stages.wing5a, stages.wing5b) = (parts[4], parts[5], parts[6], parts[7]);
		if (shooting) {
			shootingEnemy gun = enemy.AddComponent<shootingEnemy>();
			(gun.fireRate, gun.turretDistance) = (1, 40);
			GameObject laser = Make("laser", "bullet", null, 0, 0, 0);
			laser.AddComponent<shootingEnemyBullet>();
			Ball(laser, 0.25f);
			Body(laser, 0, false);
			gun.laser = laser.AsPrefab();
		} else
			enemy.AddComponent<enemyMoveRotate>().damage = 10;
		return enemy.AsPrefab();
	}

	/// <summary>
	/// Tower only tags the object and gives it health, so each caller adds its own body and
	/// collider.
	/// </summary>
	static GameObject Tower(string name)
	{
		GameObject tower = Make(name, "tower", null, 0, 0, 0);
		tower.AddComponent<health>();
		return tower;
	}

	/// <summary>
	/// Each call makes a new bulletGreen template. Turret2 calls it once, so both of its guns share
	/// one template.
	/// </summary>
	static GameObject Bullet(GameObject explosion)
	{
		GameObject bullet = Make("bulletGreen", "bullet", null, 0, 0, 0);
		bullet.AddComponent<turretBulletMove>().explosion = explosion;
		Ball(bullet, 0.25f);
		Body(bullet, 0, false);
		return bullet.AsPrefab();
	}

	/// <summary>The guns stand 2 ahead of the part that turns, outside the tower's own collider.</summary>
	static GameObject Turret(GameObject explosion)
	{
		GameObject turret = Tower("Turret");
		Body(turret, 0, false);
		Box(turret, 2, 5, 2);
		GameObject head = Make("head", null, turret, 0, 0.5f, 0);
		// The box is 2 wide, so its face is at z 1, and the gun at z 2 stands 1 clear of it. The
		// head lifts the gun 0.5.
		turret1BulletCreateRotate gun = Make("gun", null, head, 0, 0, 2).AddComponent<turret1BulletCreateRotate>();
		(gun.bulletGreen, gun.fireRate, gun.turretDistance) = (Bullet(explosion), 0.5f, 30);
		return turret.AsPrefab();
	}

	static GameObject Turret2(GameObject explosion)
	{
		GameObject turret = Tower("Turret 2");
		Body(turret, 0, false);
		Box(turret, 2, 5, 2);
		GameObject bullet = Bullet(explosion);
		// side takes the values -1 and 1, which puts the two stands at x -0.8 and 0.8.
		for (int side = -1; side <= 1; side += 2) {
			GameObject stand = Make("stand", null, turret, side * 0.8f, 0.5f, 0);
			GameObject barrel = Make("barrel", null, stand, 0, 0, 0);
			turret2BulletCreateRotate gun = Make("gun", null, barrel, 0, 0, 2).AddComponent<turret2BulletCreateRotate>();
			(gun.bulletGreen, gun.fireRate, gun.turretDistance) = (bullet, 0.5f, 30);
		}
		return turret.AsPrefab();
	}

	/// <summary>Its collider sits on the child named "Cannon", whose body the balls ignore as they leave.</summary>
	static GameObject Cannon(GameObject explosion)
	{
		GameObject cannon = Tower("Cannon");
		GameObject body = Make("Cannon", null, cannon, 0, 0, 0);
		Body(body, 0, false);
		Box(body, 2, 5, 2);
		// The head is 2 above the cannon's root and the gun 1 ahead of the head. The cannon's
		// range of 60 is twice a turret's 30.
		GameObject head = Make("head", null, cannon, 0, 2, 0);
		GameObject gun = Make("gun", null, head, 0, 0, 1);
		gun.AddComponent<AudioSource>();
		cannonBulletCreateRotate fire = gun.AddComponent<cannonBulletCreateRotate>();
		(fire.fireRate, fire.turretDistance) = (2, 60);
		GameObject ball = Make("cannonball", "bullet", null, 0, 0, 0);
		// Only the cannonball's body uses gravity. Every other body built here turns it off.
		Body(ball, 0, true);
		Ball(ball, 0.5f);
		ball.AddComponent<cannonBulletExplode>().explosion = explosion;
		fire.cannonball = ball.AsPrefab();
		return cannon.AsPrefab();
	}

	static GameObject Wall()
	{
		GameObject wall = Make("Wall", "wall", null, 0, 0, 0);
		wall.AddComponent<Renderer>().material = new Material();
		Box(wall, 1, 5, 1);
		Body(wall, 0, false);
		wall.AddComponent<health>();
		wall.AddComponent<LaserWall>();
		return wall.AsPrefab();
	}

	static GameObject PowerSource()
	{
		GameObject sps = Make("SPS building", "powerSource", null, 0, 0, 0);
		// The "range" child sits at the source's own spot and is handed to powerOnOff.
		sps.AddComponent<powerOnOff>().powerSources = Make("range", null, sps, 0, 0, 0);
		sps.AddComponent<health>();
		Body(sps, 0, false);
		Box(sps, 2, 5, 2);
		return sps;
	}

	static GameObject MetalScanner()
	{
		GameObject building = Make("Metal scaner all", "building", null, 0, 0, 0);
		Body(building, 0, false);
		Box(building, 2, 5, 2);
		building.AddComponent<health>();
		GameObject scanner = Make("scanner", null, building, 0, 0, 3);
		scanner.AddComponent<metalScanner>();
		scanner.AddComponent<pickUpParts>();
		scanner.AddComponent<healthMetalScanner>();
		scanner.AddComponent<AudioSource>();
		Body(scanner, 2, false);
		// This trigger sphere of radius 1 is the only collider built here that is marked as a
		// trigger.
		Ball(scanner, 1).isTrigger = true;
		return building.AsPrefab();
	}
}
