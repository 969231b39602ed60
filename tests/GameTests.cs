/*
 * Plays the game's scenes through the host Engine and checks what each job of the game does. Each
 * test seeds PlayerPrefs, starts a scene, and advances frames with Step or Run. It pokes objects
 * through SendMessage and asserts on live objects, UI labels, the captured console text and the
 * host's screen listing. The constructor gives every test a fresh prefs file, captures Console
 * output and sets how scenes are built, and Dispose removes the prefs file. The tests share static
 * state such as PlayerPrefs.path, Console output and heromove's static fields, so they must not
 * run side by side.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job of the game, played on the scenes as the host builds them, then the rules they rest on.
public class GameTests : System.IDisposable {
	/// <summary>
	/// Collects every line the game writes to Console, such as "sound: ...", "particles: ..." and
	/// "ad: ...". Tests clear its StringBuilder before an action so their assertions see only what
	/// that action printed.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own prefs file and its own
	/// writer, and every scene it starts is built by Scenes.Build.
	/// </summary>
	public GameTests () {
		// GetTempFileName creates a new empty file, so values saved by an earlier test don't leak
		// into this one.
		PlayerPrefs.path = Path.GetTempFileName ();
		System.Console.SetOut (output);
		Engine.build = Scenes.Build;
	}

	/// <summary>
	/// Runs after each test and deletes that test's temp prefs file.
	/// </summary>
	public void Dispose () => File.Delete (PlayerPrefs.path);

	/// <summary>
	/// The level is saved before Start because the scene reads it while building: level 1 gives
	/// sixteen villan_1, and level 5 gives a 7/3/3/3 mix. One Step lets the built objects appear
	/// before Hero is looked up; Find returns null if there is none.
	/// </summary>
	static GameObject Play (int scene, int level = 1) {
		PlayerPrefs.SetInt ("level", level);
		Engine.Start (scene);
		Engine.Step ();
		return GameObject.Find ("Hero");
	}

	/// <summary>
	/// The message is sent inside a frame step, so the game handles it as it would a real button.
	/// When value is left out, null is sent, as for Pause_btn.
	/// </summary>
	static void Tap (string path, string method, int? value = null) => Engine.Step (() => GameObject.Find (path).SendMessage (method, value));

	static Text Label (string path) => GameObject.Find (path).GetComponent<Text> ();

	// Where the screen shows objects of that path, read from the host's listing.
	static Vector3[] Places (string path) => Engine.Screen ().Split ('\n').Where (line => line.StartsWith (path + " ")).Select (line => {
		// The coordinates are taken from the last parenthesised text on the line. "Bomb(Clone)
		// [bomb] (1.20, -0.90) hidden" splits into [..., "1.20, -0.90", " hidden"], and [^2] is
		// "1.20, -0.90". A line ending in ")" leaves an empty last piece, so [^2] still finds the
		// coordinates. Parsing with the invariant culture keeps "." as the decimal point on every
		// machine.
		var xy = line.Split ('(', ')') [^2].Split (", ").Select (n => float.Parse (n, System.Globalization.CultureInfo.InvariantCulture)).ToArray ();
		return new Vector3 (xy [0], xy [1], 0);
	}).ToArray ();

	/// <summary>
	/// Sums the x and y gaps and ignores z. For example, (1, 1) and (1.2, 1.05) differ by 0.25,
	/// which counts as near.
	/// </summary>
	static bool Near (Vector3 a, Vector3 b) => Mathf.Abs (a.x - b.x) + Mathf.Abs (a.y - b.y) < 0.3f;

	/// <summary>
	/// Counts listing lines, not found objects. Because Places matches the prefix plus a space, a
	/// name such as "villan_3_1(Clone) [enemy]" counts only the lines carrying the enemy tag.
	/// </summary>
	static int Count (string name) => Places (name).Length;

	/// <summary>
	/// The Step after the Destroy calls lets the removal, and the game's reaction to it, happen
	/// before the caller asserts.
	/// </summary>
	static void Clear (string tag) {
		foreach (var go in GameObject.FindGameObjectsWithTag (tag))
			Object.Destroy (go);
		Engine.Step ();
	}

	/// <summary>
	/// Moves the hero onto the named object, then steps one frame so the touch is registered.
	/// </summary>
	static void Touch (GameObject hero, string name) {
		hero.transform.position = GameObject.Find (name).transform.position;
		Engine.Step ();
	}

	[Fact]
	public void Menu_shows_stock_as_letters_turns_tips_and_fonts_and_clears_leftovers () {
		// The saved stock value the menu turns into letters.
		PlayerPrefs.SetInt ("value", 20304);
		Engine.Start (0);
		// A stray clone made before the menu runs, to check that the menu removes it.
		new GameObject ("villan_3_1(Clone)");
		Engine.Run (1.1f);
		Assert.Null (GameObject.Find ("villan_3_1(Clone)"));
		Assert.Equal ("D", Label ("Bullet_count").text);
		Assert.Equal ("E", Label ("L_Mine_count").text);
		Assert.Equal ("font2", Label ("Bullet_count").font.name);
		var tip = Label ("Canvas/Image/Text").text;
		Assert.NotEqual ("", tip);
		// Each label changes font on its own schedule: one second later the mine count has
		// switched to font1. By 3.6 s in total the tip text has also changed.
		Engine.Run (1);
		Assert.Equal ("font1", Label ("L_Mine_count").font.name);
		Engine.Run (1.5f);
		Assert.NotEqual (tip, Label ("Canvas/Image/Text").text);
	}

	[Fact]
	public void Menu_buttons_play_open_quit_and_go_back () {
		Engine.Start (0);
		// Play loads the scene picked by the saved level: level 1 goes to scene 1, and level 6
		// goes to scene 3.
		Tap ("Canvas", "Click", 1);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
		PlayerPrefs.SetInt ("level", 6);
		Engine.Start (0);
		Tap ("Canvas", "Click", 1);
		Assert.Equal (3, Application.loadedLevel);
		Engine.Start (0);
		// Button 2 opens scene 2, whose Back returns to the menu, and button 3 stops the Engine.
		Tap ("Canvas", "Click", 2);
		Assert.Equal (2, Application.loadedLevel);
		Tap ("Back", "Click", 0);
		Assert.Equal (0, Application.loadedLevel);
		Tap ("Canvas", "Click", 3);
		Assert.False (Engine.running);
	}

	[Fact]
	public void Level_one_builds_the_town_with_power_ups_under_boxes_and_sixteen_first_tier_enemies () {
		Play (1);
		Assert.Equal (16, Count ("villan_1(Clone)"));
		Assert.Equal (18, GameObject.FindGameObjectsWithTag ("obstacle").Length);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("house").Length);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("entertain").Length);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("empty"));
		// Each box's position equals the power at the same index, in the order the two tag lists
		// are returned, so every box hides a power.
		Assert.Equal (GameObject.FindGameObjectsWithTag ("box").Select (b => b.transform.position), GameObject.FindGameObjectsWithTag ("power").Select (p => p.transform.position));
		Assert.Equal (1, Count ("Portal(Clone)"));
		// At level 1, level_enemy is still 0 after four seconds.
		Engine.Run (4);
		Assert.Equal (0, heromove.level_enemy);
	}

	[Fact]
	public void Enemy_tiers_and_power_ups_follow_the_level () {
		Play (1, level: 2);
		// Level 2 keeps sixteen enemies but swaps four for the second tier. Level 5 splits them
		// 7+3+3+3.
		Assert.Equal (12, Count ("villan_1(Clone)"));
		Assert.Equal (4, Count ("villan_2(Clone)"));
		// The power order includes the Portal, which carries the same tag.
		Assert.Equal (new[] { "Portal(Clone)", "Landmine_Power(Clone)", "S_Power(Clone)", "B_len_Power(Clone)" }, GameObject.FindGameObjectsWithTag ("power").Select (p => p.name));
		Engine.Run (4);
		Assert.Equal (1, heromove.level_enemy);
		Play (1, level: 5);
		Assert.Equal (new[] { 7, 3, 3, 3 }, new[] { "villan_1", "villan_2", "villan_3_1", "v4_1" }.Select (e => Count (e + "(Clone)")));
		Engine.Run (4);
		Assert.Equal (3, heromove.level_enemy);
	}

	[Fact]
	public void Hero_walks_each_way_at_the_saved_speed_with_its_animation_and_gun () {
		PlayerPrefs.SetFloat ("speed", 1.6f);
		var hero = Play (1);
		// Each tuple is an arrow code, the expected unit step on x and y, and the animation that
		// should play. Arrows 1 to 4 are up, down, right and left.
		foreach (var (arrow, x, y, animation) in new[] { (4, -1, 0, "Hero_s_flip"), (2, 0, -1, "Hero_font"), (3, 1, 0, "Hero_side"), (1, 0, 1, "Hero_back") }) {
			var start = hero.transform.position;
			Tap ("Hero", "ArrowClick", arrow);
			// At the saved speed, 0.38 s moves exactly one 0.64 tile, checked to two decimals.
			Engine.Run (0.38f);
			Assert.Equal (x * 0.64f, hero.transform.position.x - start.x, 2);
			Assert.Equal (y * 0.64f, hero.transform.position.y - start.y, 2);
			Assert.Contains ("Hero [Player] " + hero.transform.position + " playing " + animation + "\n", Engine.Screen ());
			// The gun faces the last arrow pressed.
			Assert.Equal (arrow, heromove.gun_facing);
		}
		Assert.Equal (1.6f, hero.GetComponent<Animator> ().speed);
	}

	[Fact]
	public void Bomb_blows_after_its_fuse_into_four_blades_that_break_boxes_and_kill_enemies () {
		var hero = Play (1);
		Tap ("Hero", "BombButton", 1);
		var bomb = GameObject.FindWithTag ("bomb");
		// One drop empties the stock, and the button shows its faded sprite.
		Assert.Equal (0, hero.GetComponent<heromove> ().bomb_count);
		Assert.Equal ("Bomb_faded", GameObject.Find ("Button_bomb").GetComponent<Image> ().sprite.name);
		// The hero walks right so the blast doesn't reach it.
		Tap ("Hero", "ArrowClick", 3);
		Engine.Run (5.6f);
		var at = bomb.transform.position;
		var enemy = GameObject.FindWithTag ("enemy");
		// The enemy is put on the bomb just before its fuse runs out. A 0.3 s wait, ending 5.9 s
		// after the drop, covers the blast.
		enemy.transform.position = at;
		Engine.Run (0.3f);
		Assert.False (bomb);
		Assert.False (enemy);
		var blades = Places ("Blast(Clone)/Ninja_blade(Clone)");
		Assert.Equal (4, blades.Length);
		// Each of the four blades lies more than 0.2 beyond the bomb in a different direction.
		Assert.Single (blades, b => b.y > at.y + 0.2f);
		Assert.Single (blades, b => b.y < at.y - 0.2f);
		Assert.Single (blades, b => b.x > at.x + 0.2f);
		Assert.Single (blades, b => b.x < at.x - 0.2f);
		Engine.Run (0.5f);
		Assert.Null (GameObject.Find ("Blast(Clone)"));
		// The blast object is gone half a second later, and two boxes remain.
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("box").Length);
	}

	[Fact]
	public void Bomb_stock_refills_up_to_the_backup_and_blades_kill_the_hero_and_raise_enemies_from_power_ups () {
		var hero = Play (1);
		var move = hero.GetComponent<heromove> ();
		// An open stretch of road, where a blade flies its full length.
		hero.transform.position = new Vector3 (3.5f, -0.9f, 0);
		// No enemy left to reach the hero first: the blade is what kills it.
		Clear ("enemy");
		Tap ("Hero", "BombButton", 1);
		output.GetStringBuilder ().Clear ();
		// The second tap finds no stock, so no bomb is made and only the hero's sound plays.
		Tap ("Hero", "BombButton", 1);
		Assert.Single (GameObject.FindGameObjectsWithTag ("bomb"));
		Assert.Contains ("sound: Hero", output.ToString ());
		var power = GameObject.Find ("Landmine_Power(Clone)");
		// The landmine power is put 0.6 to the right, in the blade's path.
		power.transform.position = hero.transform.position + new Vector3 (0.6f, 0, 0);
		Engine.Run (6.3f);
		// By 6.3 s the blade has killed the hero, and the fail panel shows only the Blade picture.
		// The hit power has raised a v4_1 enemy on its spot.
		Assert.False (hero);
		Assert.Equal (new[] { "Blade" }, new[] { "V1", "V2", "V3", "V4", "Blade" }.Where (v => GameObject.Find ("Panel/" + v) != null));
		Assert.Contains (Places ("v4_1(Clone)"), e => Near (e, power.transform.position));
		// After the bomb has gone, the stock has refilled to 1, its backup.
		Assert.Equal (1, move.bomb_count);
		hero = Play (1);
		move = hero.GetComponent<heromove> ();
		Tap ("Hero", "BombButton", 1);
		hero.transform.position = new Vector3 (20, 20, 0);
		Engine.Run (6);
		// After a full refill, a second drop again leaves exactly one bomb and empties the stock.
		Tap ("Hero", "BombButton", 1);
		Assert.Single (GameObject.FindGameObjectsWithTag ("bomb"));
		Assert.Equal (0, move.bomb_count);
	}

	[Fact]
	public void Landmine_arms_when_the_hero_steps_off_blows_an_enemy_and_goes_back_to_stock () {
		var hero = Play (1);
		var move = hero.GetComponent<heromove> ();
		// Placing a mine takes it from stock, leaving 0.
		Tap ("Hero", "BombButton", 2);
		var mine = GameObject.FindWithTag ("land_mine");
		Assert.Equal (0, move.landmine_count);
		Tap ("Hero", "ArrowClick", 3);
		// Stepping off and waiting half a second arms the mine before the enemy is put on it.
		Engine.Run (0.5f);
		var enemy = GameObject.FindWithTag ("enemy");
		enemy.transform.position = mine.transform.position;
		Engine.Run (0.3f);
		Assert.False (enemy);
		// The mine's sound is printed before its particles, and the mine stays hidden in place.
		Assert.Contains ("sound: Landmine(Clone)\nparticles: Mine_particles", output.ToString ());
		Assert.Contains ("Landmine(Clone) [land_mine] " + mine.transform.position + " hidden", Engine.Screen ());
		// Another 1.5 s removes the mine and returns it to stock.
		Engine.Run (1.5f);
		Assert.False (mine);
		Assert.Equal (1, move.landmine_count);
	}

	[Fact]
	public void Armed_landmine_blows_the_hero_outside_the_bonus_round_only () {
		foreach (var scene in new[] { 1, 3 }) {
			// Scene 1 plays level 1, and scene 3, the bonus round, plays level 3.
			var hero = Play (scene, level: scene);
			Tap ("Hero", "BombButton", 2);
			Tap ("Hero", "ArrowClick", 3);
			Engine.Run (0.5f);
			// The hero walks back onto its own armed mine. It survives only in scene 3, and in
			// both scenes the mine is gone 1.5 s later.
			Tap ("Hero", "ArrowClick", 4);
			Engine.Run (0.8f);
			Assert.Equal (scene == 3, (bool)hero);
			Assert.Contains ("Landmine(Clone) [land_mine] ", Engine.Screen ());
			Engine.Run (1.5f);
			Assert.Null (GameObject.FindWithTag ("land_mine"));
		}
	}

	[Fact]
	public void Bullet_flies_the_way_the_hero_last_walked_until_the_stock_runs_out () {
		// With this stock, two shots use up every bullet.
		PlayerPrefs.SetInt ("value", 10201);
		Play (1);
		foreach (var (arrow, x, y) in new[] { (1, 0, 1), (4, -1, 0) }) {
			Tap ("Hero", "ArrowClick", arrow);
			// Arrow 0 stops the hero, but the bullet still follows the last walking direction.
			Tap ("Hero", "ArrowClick", 0);
			Tap ("Hero", "BombButton", 3);
			var bullet = GameObject.Find ("Bullet(Clone)");
			var start = bullet.transform.position;
			Engine.Run (0.1f);
			// The bullet covers 0.4 in 0.1 s, checked to one decimal.
			Assert.Equal (x * 0.4f, bullet.transform.position.x - start.x, 1);
			Assert.Equal (y * 0.4f, bullet.transform.position.y - start.y, 1);
			// Waiting another 0.3 s lets this bullet finish before the next shot.
			Engine.Run (0.3f);
		}
		output.GetStringBuilder ().Clear ();
		// With no stock left, the tap makes no bullet, prints only the hero's sound and fades the
		// button.
		Tap ("Hero", "BombButton", 3);
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		Assert.Equal ("sound: Hero\n", output.ToString ());
		Assert.Equal ("Bullet_faded", GameObject.Find ("Button_bullet").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void Bullet_breaks_a_box_and_stops_at_a_wall () {
		PlayerPrefs.SetInt ("value", 10201);
		Play (1);
		// Fired downward, the bullet hits a box within 0.3 s and is removed, leaving three boxes.
		// Fired left, it is stopped by a wall within 0.5 s.
		Tap ("Hero", "ArrowClick", 2);
		Tap ("Hero", "ArrowClick", 0);
		Tap ("Hero", "BombButton", 3);
		Engine.Run (0.3f);
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("box").Length);
		Tap ("Hero", "ArrowClick", 4);
		Tap ("Hero", "ArrowClick", 0);
		Tap ("Hero", "BombButton", 3);
		Engine.Run (0.5f);
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
	}

	[Fact]
	public void Enemy_walks_one_way_and_kills_the_hero_it_touches () {
		var hero = Play (1);
		var enemy = GameObject.FindWithTag ("enemy");
		var start = enemy.transform.position;
		Engine.Run (0.5f);
		var moved = enemy.transform.position - start;
		// Exactly one of x and y has changed, so the enemy moves along a single axis.
		Assert.True ((moved.x == 0) != (moved.y == 0));
		enemy.transform.position = hero.transform.position;
		Engine.Step ();
		Assert.False (hero);
		// At level 1, level_enemy stays 0, and the killing enemy plays its own sound.
		Assert.Equal (0, heromove.level_enemy);
		Assert.Contains ("sound: villan_1(Clone)", output.ToString ());
	}

	[Fact]
	public void Enemies_stop_on_meeting_and_the_last_one_gone_sounds_the_camera () {
		Play (1);
		var enemies = GameObject.FindGameObjectsWithTag ("enemy");
		// Putting two enemies on the same spot makes them meet on the next frame.
		enemies [1].transform.position = enemies [0].transform.position;
		Engine.Step ();
		// Both enemies are frozen in place and rotation.
		Assert.All (enemies.Take (2), e => Assert.Equal (RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, e.GetComponent<Rigidbody> ().constraints));
		// Meeting turns the enemy in place of its pending chain, not beside it.
		Assert.All (enemies.Take (2), e => Assert.False (e.GetComponent<Enemy_move> ().IsInvoking ("Reset_force")));
		Assert.All (enemies.Take (2), e => Assert.True (e.GetComponent<Enemy_move> ().IsInvoking ("Change_direction")));
		// Destroying one enemy does nothing to the camera while others remain. The camera sound
		// plays only once every enemy is gone.
		Object.Destroy (enemies [0]);
		Engine.Step ();
		Assert.DoesNotContain ("sound: Main Camera", output.ToString ());
		Clear ("enemy");
		Assert.Contains ("sound: Main Camera", output.ToString ());
	}

	[Fact]
	public void Fourth_tier_passes_through_obstacles_and_the_chained_one_leaves_a_blue_enemy () {
		Play (1, level: 5);
		// After 0.7 s, a solid obstacle is picked and the fourth-tier enemy is put on it.
		Engine.Run (0.7f);
		var v4 = GameObject.Find ("v4_1(Clone)");
		var obstacle = GameObject.FindGameObjectsWithTag ("obstacle").Select (o => o.GetComponent<Collider> ()).First (c => !c.isTrigger);
		v4.transform.position = obstacle.transform.position;
		Engine.Step ();
		// The obstacle becomes a trigger while the v4 enemy overlaps it, and turns solid again
		// once the enemy leaves.
		Assert.True (obstacle.isTrigger);
		v4.transform.position = new Vector3 (20, 20, 0);
		Engine.Step ();
		Assert.False (obstacle.isTrigger);
		// The push through lasts its full second; the reset due from the earlier push is gone.
		Engine.Run (0.5f);
		Assert.NotEqual (Vector3.zero, v4.GetComponent<ConstantForce> ().force);
		var chained = GameObject.Find ("villan_2(Clone)");
		// Destroying the chained villan_2 raises a villan_3_1 at its spot. That one is left out of
		// the "[enemy]" count at first, which stays at level 5's three, and the count reaches four
		// by 0.7 s later.
		Object.Destroy (chained);
		Engine.Step ();
		Assert.Contains (Places ("villan_3_1(Clone)"), e => Near (e, chained.transform.position));
		Assert.Equal (3, Count ("villan_3_1(Clone) [enemy]"));
		Engine.Run (0.7f);
		Assert.Equal (4, Count ("villan_3_1(Clone) [enemy]"));
	}

	[Fact]
	public void Hero_walks_into_a_bomb_power_and_gains_a_bomb_with_its_effect () {
		var hero = Play (1);
		var move = hero.GetComponent<heromove> ();
		// A bomb is dropped first so the stock is at 0. Walking right for a second reaches the
		// bomb power, and the stock comes back to 1 with the backup raised to 2.
		Tap ("Hero", "BombButton", 1);
		Tap ("Hero", "ArrowClick", 3);
		Engine.Run (1);
		Assert.Equal (1, move.bomb_count);
		Assert.Equal (2, move.bomb_count_bak);
		Assert.Equal (1, Count ("Power_particles(Clone)"));
		// The picked-up power stays in place, hidden, for about a second and is then destroyed.
		Assert.Contains ("B_Power(Clone) [power] (-2.00, 3.40) hidden", Engine.Screen ());
		Engine.Run (1);
		Assert.Null (GameObject.Find ("B_Power(Clone)"));
	}

	[Fact]
	public void Each_power_raises_its_own_stock () {
		// At level 2, the landmine, speed and bomb-length powers each raise only their own value:
		// landmines to (2, 2), speed to 1.6, and the static bomb_length to 0.7.
		var hero = Play (1, level: 2);
		var move = hero.GetComponent<heromove> ();
		Touch (hero, "Landmine_Power(Clone)");
		Touch (hero, "S_Power(Clone)");
		Touch (hero, "B_len_Power(Clone)");
		Assert.Equal ((2, 2), (move.landmine_count, move.landmine_count_bak));
		Assert.Equal (1.6f, move.speed, 3);
		Assert.Equal (0.7f, heromove.bomb_length, 3);
		hero = Play (1);
		move = hero.GetComponent<heromove> ();
		// At level 1, the bullet power raises only bullets to (2, 2) and leaves the bomb and
		// landmine stocks at 1.
		Touch (hero, "Bult_Power(Clone)");
		Assert.Equal ((2, 2), (move.bullet_count, move.bullet_count_bak));
		Assert.Equal ((1, 1), (move.bomb_count, move.landmine_count));
	}

	[Fact]
	public void Portal_ends_the_level_once_no_enemy_is_left_saving_progress_and_showing_success () {
		PlayerPrefs.SetInt ("value", 20304);
		var hero = Play (1, level: 2);
		Touch (hero, "S_Power(Clone)");
		// Touching the portal while enemies remain leaves the hero in play.
		Touch (hero, "Portal(Clone)");
		Assert.True (hero);
		hero.transform.position = new Vector3 (20, 20, 0);
		Clear ("enemy");
		// With every enemy gone, the portal takes the hero in, shows success, removes the game
		// Canvas and stops the camera following.
		Touch (hero, "Portal(Clone)");
		Engine.Step ();
		Assert.False (hero);
		Assert.Equal (1, Count ("Hero_portal(Clone)"));
		Assert.NotNull (GameObject.Find ("Success_canvas(Clone)/Panel/Text"));
		Assert.Null (GameObject.Find ("Canvas"));
		Assert.False (GameObject.Find ("Main Camera").GetComponent<CameraFollow> ().enabled);
		// The stock is kept and the level moves from 2 to 3. The speed picked up (1.6) and a
		// bomb_len of 0.5 are saved.
		Assert.Equal ((20304, 3), (PlayerPrefs.GetInt ("value"), PlayerPrefs.GetInt ("level")));
		Assert.Equal ((1.6f, 0.5f), (PlayerPrefs.GetFloat ("speed"), PlayerPrefs.GetFloat ("bomb_len")));
		// Button 1 then loads scene 3, the scene the menu picks for level 3.
		Tap ("Success_canvas(Clone)/Text", "Click", 1);
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void Fail_screen_shows_only_the_enemy_that_won_its_taunt_and_the_time_left () {
		var hero = Play (1, level: 2);
		// Two seconds pass before the villan_2 reaches the hero, so the fail screen shows 248,
		// that is 250 − 2.
		Engine.Run (2);
		GameObject.Find ("villan_2(Clone)").transform.position = hero.transform.position;
		Engine.Run (0.04f);
		// Only the picture of the winning enemy stays on the panel, and its taunt is one of that
		// enemy's two lines.
		Assert.Equal (new[] { "V2" }, new[] { "V1", "V2", "V3", "V4", "Blade" }.Where (v => GameObject.Find ("Panel/" + v) != null));
		Assert.Contains (Label ("RawImage/Text").text, new[] { "Better don't come in my way", "How'z my touch . . :)" });
		Assert.Equal ("248", Label ("Time").text);
		Assert.Contains ("ad: interstitial interstitial_ad_unit shown", output.ToString ());
		// A loss shows an interstitial ad and leaves the saved level at 2. Button 0 on the panel
		// returns to the menu.
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		Tap ("Panel", "Click", 0);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Timer_counts_down_and_escape_opens_the_exit_box_and_stops_time () {
		Play (1);
		Engine.Run (2);
		// The timer starts at 250 and shows 248 after two seconds.
		Assert.Equal ("248", Label ("Timer").text);
		Engine.Press (KeyCode.Escape);
		Engine.Step ();
		Assert.NotNull (GameObject.Find ("Confm_exit(Clone)"));
		// While the exit box is open, three seconds pass without the timer moving.
		Engine.Run (3);
		Assert.Equal ("248", Label ("Timer").text);
	}

	[Fact]
	public void Timer_flashes_in_the_last_30_seconds_and_removes_the_hero_at_0 () {
		var hero = Play (1);
		// No enemies are left, so only the timer can end the run.
		Clear ("enemy");
		// 250 − 220.46 leaves 29.54, which shows as "30" in red. One second later, 28.54 shows as
		// "29" in white, so the colour flashes as the count falls. Another 29 s passes zero, which
		// removes the hero and shows the timer message.
		Engine.Run (220.46f);
		Assert.Equal (("30", Color.red), (Label ("Timer").text, Label ("Timer").color));
		Engine.Run (1);
		Assert.Equal (("29", Color.white), (Label ("Timer").text, Label ("Timer").color));
		Engine.Run (29);
		Assert.False (hero);
		Assert.Equal ("Watch for timer on top right corner", Label ("RawImage/Text").text);
	}

	[Fact]
	public void Confirm_box_closes_on_2_and_goes_to_the_menu_on_1 () {
		Play (1);
		Engine.Press (KeyCode.Escape);
		Engine.Step ();
		// Answer 2 closes the box and time runs again, so one second later the timer reads 249.
		Tap ("Confm_exit(Clone)", "click", 2);
		Assert.Null (GameObject.Find ("Confm_exit(Clone)"));
		Engine.Run (1);
		Assert.Equal ("249", Label ("Timer").text);
		Engine.Press (KeyCode.Escape);
		Engine.Step ();
		// Answer 1 goes straight to the menu, with no fail canvas, and the menu's tip text is
		// there.
		Tap ("Confm_exit(Clone)", "click", 1);
		Engine.Step ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Null (GameObject.Find ("Un_succes_Canvas(Clone)"));
		Assert.NotNull (GameObject.Find ("Canvas/Image/Text"));
	}

	[Fact]
	public void Bonus_round_sends_waves_of_one_type_spares_the_hero_and_levels_up_at_90_s () {
		var hero = Play (3, level: 3);
		var move = hero.GetComponent<heromove> ();
		// The bonus round starts with large stocks of all three weapons.
		Assert.Equal ((150, 100, 150), (move.bomb_count, move.landmine_count, move.bullet_count));
		Engine.Run (1);
		var wave = GameObject.FindGameObjectsWithTag ("enemy");
		// The first wave comes after one second: fifteen enemies, all of the first tier at level
		// 3.
		Assert.Equal (15, wave.Length);
		Assert.All (wave, e => Assert.Equal ("villan_1(Clone)", e.name));
		// In this round, an enemy touching the hero doesn't kill it.
		wave [0].transform.position = hero.transform.position;
		Engine.Step ();
		Assert.True (hero);
		// Nine are destroyed, leaving six. Eight seconds later there are 21, the six plus a new
		// wave of fifteen.
		foreach (var e in wave.Skip (6))
			Object.Destroy (e);
		Engine.Run (8);
		Assert.Equal (21, GameObject.FindGameObjectsWithTag ("enemy").Length);
		// 1 + 8 + 81.1 makes 90.1 s, past the 90 s mark. The hero is removed, the level rises from
		// 3 to 4, Bonus is saved as 2, and success is shown.
		Engine.Run (81.1f);
		Assert.False (hero);
		Assert.Equal ((4, 2), (PlayerPrefs.GetInt ("level"), PlayerPrefs.GetInt ("Bonus")));
		Assert.NotNull (GameObject.Find ("Success_canvas(Clone)"));
		// At level 6 the waves are made of the second tier.
		Play (3, level: 6);
		Engine.Run (1);
		Assert.Equal ("villan_2(Clone)", GameObject.FindWithTag ("enemy").name);
	}

	[Fact]
	public void Ads_show_on_pause_and_result_screens_and_when_the_bonus_camera_goes () {
		Play (1);
		// Pausing sets the label and shows a banner, then an interstitial, printed in that order.
		Tap ("Timer", "Pause_btn");
		Assert.Equal ("Paused", Label ("Pause/Text").text);
		Assert.Equal ("ad: banner banner_ad_unit 320x50 Bottom shown\nad: interstitial interstitial_ad_unit shown\n", output.ToString ());
		output.GetStringBuilder ().Clear ();
		// Unpausing restores timeScale 1, clears the label and hides the banner.
		Tap ("Timer", "Pause_btn");
		Assert.Equal ((1f, ""), (Time.timeScale, Label ("Pause/Text").text));
		Assert.Equal ("ad: banner banner_ad_unit 320x50 Bottom hidden\n", output.ToString ());
		// 90.1 s into the bonus round the success screen is up. Button 0 there shows the banner
		// again.
		Play (3, level: 3);
		Engine.Run (90.1f);
		output.GetStringBuilder ().Clear ();
		Tap ("Success_canvas(Clone)/Text", "Click", 0);
		Assert.Contains ("ad: banner banner_ad_unit 320x50 Bottom shown", output.ToString ());
	}

	[Fact]
	public void Camera_keeps_over_the_hero_until_the_level_ends () {
		var hero = Play (1);
		var camera = GameObject.Find ("Main Camera");
		Tap ("Hero", "ArrowClick", 2);
		Engine.Run (0.5f);
		// After the hero walks down, the camera sits at its x and y with z fixed at −10.
		Assert.Equal (new Vector3 (hero.transform.position.x, hero.transform.position.y, -10), camera.transform.position);
	}
}
