using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job of the game, played on the scenes as the host builds them, then the rules they rest on.
public class GameTests : System.IDisposable {
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		PlayerPrefs.path = Path.GetTempFileName ();
		System.Console.SetOut (output);
		Engine.build = Scenes.Build;
	}

	public void Dispose () => File.Delete (PlayerPrefs.path);

	static GameObject Play (int scene, int level = 1) {
		PlayerPrefs.SetInt ("level", level);
		Engine.Start (scene);
		Engine.Step ();
		return GameObject.Find ("Hero");
	}

	static void Tap (string path, string method, int? value = null) {
		GameObject.Find (path).SendMessage (method, value);
		Engine.Step ();
	}

	static Text Label (string path) => GameObject.Find (path).GetComponent<Text> ();

	// Where the screen shows objects of that path, read from the host's listing.
	static Vector3[] Places (string path) => Engine.Screen ().Split ('\n').Where (line => line.StartsWith (path + " ")).Select (line => {
		var xy = line.Split ('(', ')') [^2].Split (", ").Select (n => float.Parse (n, System.Globalization.CultureInfo.InvariantCulture)).ToArray ();
		return new Vector3 (xy [0], xy [1], 0);
	}).ToArray ();

	static int Count (string name) => Places (name).Length;

	static void Clear (string tag) {
		foreach (var go in GameObject.FindGameObjectsWithTag (tag))
			Object.Destroy (go);
		Engine.Step ();
	}

	static void Touch (GameObject hero, string name) {
		hero.transform.position = GameObject.Find (name).transform.position;
		Engine.Step ();
	}

	[Fact]
	public void Menu_shows_stock_as_letters_turns_tips_and_fonts_and_clears_leftovers () {
		PlayerPrefs.SetInt ("value", 20304);
		Engine.Start (0);
		new GameObject ("villan_3_1(Clone)");
		Engine.Run (1.1f);
		Assert.Null (GameObject.Find ("villan_3_1(Clone)"));
		Assert.Equal ("D", Label ("Bullet_count").text);
		Assert.Equal ("E", Label ("L_Mine_count").text);
		Assert.Equal ("font2", Label ("Bullet_count").font.name);
		var tip = Label ("Canvas/Image/Text").text;
		Assert.NotEqual ("", tip);
		Engine.Run (1);
		Assert.Equal ("font1", Label ("L_Mine_count").font.name);
		Engine.Run (1.5f);
		Assert.NotEqual (tip, Label ("Canvas/Image/Text").text);
	}

	[Fact]
	public void Menu_buttons_play_open_quit_and_go_back () {
		Engine.Start (0);
		Tap ("Canvas", "Click", 1);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
		PlayerPrefs.SetInt ("level", 6);
		Engine.Start (0);
		Tap ("Canvas", "Click", 1);
		Assert.Equal (3, Application.loadedLevel);
		Engine.Start (0);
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
		Assert.Equal (GameObject.FindGameObjectsWithTag ("box").Select (b => b.transform.position), GameObject.FindGameObjectsWithTag ("power").Select (p => p.transform.position));
		Assert.Equal (1, Count ("Portal(Clone)"));
		Engine.Run (4);
		Assert.Equal (0, heromove.level_enemy);
	}

	[Fact]
	public void Enemy_tiers_and_power_ups_follow_the_level () {
		Play (1, level: 2);
		Assert.Equal (12, Count ("villan_1(Clone)"));
		Assert.Equal (4, Count ("villan_2(Clone)"));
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
		foreach (var (arrow, x, y, animation) in new[] { (4, -1, 0, "Hero_s_flip"), (2, 0, -1, "Hero_font"), (3, 1, 0, "Hero_side"), (1, 0, 1, "Hero_back") }) {
			var start = hero.transform.position;
			Tap ("Hero", "ArrowClick", arrow);
			Engine.Run (0.38f);
			Assert.Equal (x * 0.64f, hero.transform.position.x - start.x, 2);
			Assert.Equal (y * 0.64f, hero.transform.position.y - start.y, 2);
			Assert.Contains ("Hero [Player] " + hero.transform.position + " playing " + animation + "\n", Engine.Screen ());
			Assert.Equal (arrow, heromove.gun_facing);
		}
		Assert.Equal (1.6f, hero.GetComponent<Animator> ().speed);
	}

	[Fact]
	public void Bomb_blows_after_its_fuse_into_four_blades_that_break_boxes_and_kill_enemies () {
		var hero = Play (1);
		Tap ("Hero", "BombButton", 1);
		var bomb = GameObject.FindWithTag ("bomb");
		Assert.Equal (0, hero.GetComponent<heromove> ().bomb_count);
		Assert.Equal ("Bomb_faded", GameObject.Find ("Button_bomb").GetComponent<Image> ().sprite.name);
		Tap ("Hero", "ArrowClick", 3);
		Engine.Run (5.6f);
		var at = bomb.transform.position;
		var enemy = GameObject.FindWithTag ("enemy");
		enemy.transform.position = at;
		Engine.Run (0.3f);
		Assert.False (bomb);
		Assert.False (enemy);
		var blades = Places ("Blast(Clone)/Ninja_blade(Clone)");
		Assert.Equal (4, blades.Length);
		Assert.Single (blades, b => b.y > at.y + 0.3f);
		Assert.Single (blades, b => b.y < at.y - 0.3f);
		Assert.Single (blades, b => b.x > at.x + 0.3f);
		Assert.Single (blades, b => b.x < at.x - 0.3f);
		Engine.Run (0.5f);
		Assert.Null (GameObject.Find ("Blast(Clone)"));
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("box").Length);
	}

	[Fact]
	public void Bomb_stock_refills_up_to_the_backup_and_blades_kill_the_hero_and_raise_enemies_from_power_ups () {
		var hero = Play (1);
		var move = hero.GetComponent<heromove> ();
		// An open stretch of road, where a blade flies its full length.
		hero.transform.position = new Vector3 (3.5f, -0.9f, 0);
		Tap ("Hero", "BombButton", 1);
		output.GetStringBuilder ().Clear ();
		Tap ("Hero", "BombButton", 1);
		Assert.Single (GameObject.FindGameObjectsWithTag ("bomb"));
		Assert.Contains ("sound: Hero", output.ToString ());
		var power = GameObject.Find ("Landmine_Power(Clone)");
		power.transform.position = hero.transform.position + new Vector3 (0.6f, 0, 0);
		Engine.Run (6.3f);
		Assert.False (hero);
		Assert.NotNull (GameObject.Find ("Un_succes_Canvas(Clone)"));
		Assert.Contains (Places ("villan_1(Clone)"), e => Mathf.Abs (e.x - power.transform.position.x) + Mathf.Abs (e.y - power.transform.position.y) < 0.3f);
		Assert.Equal (0, move.bomb_count);
		hero = Play (1);
		move = hero.GetComponent<heromove> ();
		Tap ("Hero", "BombButton", 1);
		hero.transform.position = new Vector3 (5, 0, 0);
		Engine.Run (6);
		Tap ("Hero", "BombButton", 1);
		Assert.Single (GameObject.FindGameObjectsWithTag ("bomb"));
		Assert.Equal (0, move.bomb_count);
	}

	[Fact]
	public void Landmine_arms_when_the_hero_steps_off_blows_an_enemy_and_goes_back_to_stock () {
		var hero = Play (1);
		var move = hero.GetComponent<heromove> ();
		Tap ("Hero", "BombButton", 2);
		var mine = GameObject.FindWithTag ("land_mine");
		Assert.Equal (0, move.landmine_count);
		Tap ("Hero", "ArrowClick", 3);
		Engine.Run (0.5f);
		var enemy = GameObject.FindWithTag ("enemy");
		enemy.transform.position = mine.transform.position;
		Engine.Run (0.3f);
		Assert.False (enemy);
		Assert.Contains ("sound: Landmine(Clone)\nparticles: Mine_particles", output.ToString ());
		Assert.Contains ("Landmine(Clone) [land_mine] " + mine.transform.position + " hidden", Engine.Screen ());
		Engine.Run (1.5f);
		Assert.False (mine);
		Assert.Equal (1, move.landmine_count);
	}

	[Fact]
	public void Armed_landmine_blows_the_hero_outside_the_bonus_round_only () {
		foreach (var scene in new[] { 1, 3 }) {
			var hero = Play (scene, level: scene);
			Tap ("Hero", "BombButton", 2);
			Tap ("Hero", "ArrowClick", 3);
			Engine.Run (0.5f);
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
		PlayerPrefs.SetInt ("value", 10201);
		Play (1);
		foreach (var (arrow, x, y) in new[] { (1, 0, 1), (4, -1, 0) }) {
			Tap ("Hero", "ArrowClick", arrow);
			Tap ("Hero", "ArrowClick", 0);
			Tap ("Hero", "BombButton", 3);
			var bullet = GameObject.Find ("Bullet(Clone)");
			var start = bullet.transform.position;
			Engine.Run (0.1f);
			Assert.Equal (x * 0.4f, bullet.transform.position.x - start.x, 1);
			Assert.Equal (y * 0.4f, bullet.transform.position.y - start.y, 1);
			Engine.Run (0.3f);
		}
		output.GetStringBuilder ().Clear ();
		Tap ("Hero", "BombButton", 3);
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		Assert.Equal ("sound: Hero\n", output.ToString ());
		Assert.Equal ("Bullet_faded", GameObject.Find ("Button_bullet").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void Bullet_breaks_a_box_and_stops_at_a_wall () {
		PlayerPrefs.SetInt ("value", 10201);
		Play (1);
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
}
