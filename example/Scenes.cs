/*
 * Builds each scene the engine loads from GameObjects that carry the game's scripts. Scenes 0 and
 * 2 hold menu objects only. Every other index gets the enemy, weapon and result-screen prefabs,
 * the camera, the hero and the HUD, and all but 3 then get the town. Make places an object, Solid
 * adds a box collider and maybe a Rigidbody, and Engine.Prefab takes finished templates out of the
 * scene so that they act only through their copies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes the scripts load by index (0 menu, 1 level, 2 the menu's second screen, 3 bonus
/// round), built from objects that carry the game's scripts; art is a named placeholder.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Positions are world coordinates: the parent is set after the position, and the parent setter
	/// does not move the object, so a child made here sits at (x, y), not offset from its parent.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null) {
		var go = new GameObject (name) { tag = tag };
		go.transform.position = new Vector3 (x, y, 0);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static Text Label (string name, string text, GameObject parent) {
		var label = Make (name, parent: parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Solid (string name, float x, float y, string tag, float width, float height = 0, bool trigger = false, bool body = false) {
		var go = Make (name, x, y, tag);
		var box = go.AddComponent<BoxCollider> ();
		// A height of 0 makes the box square, so Solid("Box", x, y, "box", 0.5f) gets 0.5 by 0.5;
		// the engine tests overlap on x and y only.
		box.size = new Vector3 (width, height > 0 ? height : width, 1);
		box.isTrigger = trigger;
		if (body)
			go.AddComponent<Rigidbody> ();
		return go;
	}

	static Sprite[] Art (string name) => new[] { new Sprite { name = name }, new Sprite { name = name + "_faded" } };

	static GameObject Effect (string name, float seconds) {
		// A template whose only script is a Destroy_Time, with destry set and t holding the
		// seconds.
		var effect = Make (name).AddComponent<Destroy_Time> ();
		effect.destry = true;
		effect.t = seconds;
		return Engine.Prefab (effect.gameObject);
	}

	static GameObject Enemy (string name, string tag) {
		// The Rigidbody matters twice in Engine: a ConstantForce moves only an object that also
		// has one, and a pair of colliders gets enter messages only when one side has a body.
		var go = Solid (name, 0, 0, tag, 0.4f, body: true);
		go.AddComponent<ConstantForce> ();
		go.AddComponent<AudioSource> ();
		go.AddComponent<Enemy_move> ();
		return Engine.Prefab (go);
	}

	static GameObject Power (string name, GameObject anim = null, GameObject particles = null) {
		var go = Solid (name, 0, 0, "power", 0.4f, trigger: true);
		go.AddComponent<SpriteRenderer> ();
		go.AddComponent<AudioSource> ();
		var power = go.AddComponent<PowerGain> ();
		power.hero_portal_anim = anim;
		power.particle_effect = particles;
		return Engine.Prefab (go);
	}

	public static void Build (int level) {
		if (level == 0) {
			var menu = Make ("Canvas").AddComponent<MainMenu> ();
			menu.font1 = new Font { name = "font1" };
			menu.font2 = new Font { name = "font2" };
			Label ("Text", "", Make ("Image", parent: menu.gameObject));
			Label ("Bullet_count", "", menu.gameObject);
			Label ("L_Mine_count", "", menu.gameObject);
			return;
		}
		if (level == 2) {
			Make ("Back").AddComponent<MainMenu> ();
			return;
		}
		//prefabs
		var blue = Enemy ("villan_3_1", "Untagged");
		var chained = Enemy ("villan_2", "enemy");
		chained.AddComponent<Enemy_bulechain> ().obj = blue;
		// Indexes 0 to 3 hold villan_1, villan_2, villan_3_1 and v4_1; the blades below get these
		// four plus v4_1 again, five in all.
		var enemies = new[] { Enemy ("villan_1", "enemy"), chained, blue, Enemy ("v4_1", "enemy") };
		var blade = Solid ("Ninja_blade", 0, 0, "Untagged", 0.3f, trigger: true, body: true);
		blade.AddComponent<NinjaBlades> ().enemy = enemies.Append (enemies [3]).ToArray ();
		// Prefabs chain: the bomb's BombExplosion points at the Blast prefab, whose
		// PostBomb_Effect points at the blade prefab.
		var blast = Make ("Blast").AddComponent<PostBomb_Effect> ();
		blast.ninja_blade = Engine.Prefab (blade);
		var bomb = Solid ("Bomb", 0, 0, "bomb", 0.4f);
		bomb.AddComponent<BombExplosion> ().bom_effect = Engine.Prefab (blast.gameObject);
		var mine = Solid ("Landmine", 0, 0, "land_mine", 0.4f, trigger: true);
		mine.AddComponent<SpriteRenderer> ();
		mine.AddComponent<AudioSource> ();
		mine.AddComponent<LandMine_Blast> ();
		Make ("Mine_particles", parent: mine).AddComponent<ParticleSystem> ();
		var bullet = Solid ("Bullet", 0, 0, "Untagged", 0.2f, body: true);
		bullet.AddComponent<bullet_fire> ();
		var success = Make ("Success_canvas");
		Label ("Text", "Next level", success).gameObject.AddComponent<MainMenu> ();
		Label ("Text", "Level complete", Make ("Panel", parent: success));
		// Only the Panel is kept in a variable; the hero's un_success template is its parent,
		// fail.transform.parent, so the whole Un_succes_Canvas tree becomes one prefab.
		var fail = Make ("Panel", parent: Make ("Un_succes_Canvas"));
		fail.AddComponent<MainMenu> ();
		foreach (var v in new[] { "V1", "V2", "V3", "V4", "Blade" })
			Make (v, parent: fail).AddComponent<Image> ().sprite = new Sprite { name = v };
		Label ("Text", "", Make ("RawImage", parent: fail));
		Label ("Time", "", fail);
		var exit = Make ("Confm_exit", tag: "exit_menu");
		exit.AddComponent<Cnf_Exit> ();
		//camera, hero and HUD
		var camera = Make ("Main Camera", tag: "MainCamera");
		// Starts over the hero's spawn point (-3.4, 3.4); the z of -10 stays, since CameraFollow
		// copies only x and y.
		camera.transform.position = new Vector3 (-3.4f, 3.4f, -10);
		camera.AddComponent<CameraFollow> ();
		camera.AddComponent<GoogleMobileAdsDemoScript> ();
		camera.AddComponent<AudioSource> ();
		var hero = Solid ("Hero", -3.4f, 3.4f, "Player", 0.4f, body: true);
		hero.AddComponent<Animator> ();
		hero.AddComponent<AudioSource> ();
		hero.AddComponent<AudioSource> ();
		var move = hero.AddComponent<heromove> ();
		move.bomb = Engine.Prefab (bomb);
		move.landmine = Engine.Prefab (mine);
		move.bullet = Engine.Prefab (bullet);
		move.particle_eff = Effect ("Power_particles", 1);
		move.success = Engine.Prefab (success);
		move.un_success = Engine.Prefab (fail.transform.parent.gameObject);
		move.fade_Bomb = Art ("Bomb");
		move.fade_LandMine = Art ("LandMine");
		move.fade_Bullet = Art ("Bullet");
		var hud = Make ("Canvas");
		foreach (var b in new[] { "Button_bomb", "Button_LandMine", "Button_bullet" })
			Make (b, parent: hud).AddComponent<Image> ();
		// The label starts at 90 in scene 3 and at 250 otherwise; its Timer gets the exit prompt
		// as a prefab.
		Label ("Timer", level == 3 ? "90" : "250", hud).gameObject.AddComponent<Timer> ().cnfm_exit = Engine.Prefab (exit);
		Label ("Text", "", Make ("Pause", parent: hud));
		if (level == 3) {
			var end = camera.AddComponent<Destroy_Time> ();
			end.sound_obj = Effect ("Game_over_sound", 2);
			Make ("Bonus").AddComponent<Bonus_enmy_creation> ().enemy = enemies;
			return;
		}
		//the town: houses, obstacles and power-ups, the markers HousesRandom reads, and walls
		var town = Make ("Town").AddComponent<HousesRandom> ();
		// Ten one-unit house prefabs: i from 0 to 4 gives house_0 to house_4, tagged house; i from
		// 5 to 9 gives entertain_5 to entertain_9, tagged entertain.
		town.houses = Enumerable.Range (0, 10).Select (i => Engine.Prefab (Solid (i < 5 ? "house_" + i : "entertain_" + i, 0, 0, i < 5 ? "house" : "entertain", 1))).ToArray ();
		town.obstacles = Enumerable.Range (0, 8).Select (i => Engine.Prefab (Solid ("obstacle_" + i, 0, 0, "obstacle", 0.5f))).ToArray ();
		town.enemies = enemies;
		// Boxes bring up powers from 0 on levels 1, 4, 7..., from 2 on the others: the Portal every level.
		town.powers = new[] { Power ("B_Power"), Power ("Bult_Power"), Power ("Portal", Effect ("Hero_portal", 2), Effect ("Portal_particles", 1)), Power ("Landmine_Power"), Power ("S_Power"), Power ("B_len_Power") };
		for (int i = 0; i < 7; i++) {
			Make ("road", -3 + 2 * i, 1.2f, "road");
			Make ("road", -3 + 2 * i, -3.8f, "road");
		}
		// Eighteen markers: i % 6 sets x to -1, 1, ..., 9, and i / 6 picks y 2.5, -0.2 or -2.9
		// (2.5 - 2.7 * 2).
		for (int i = 0; i < 18; i++)
			Make ("empty", -1 + 2 * (i % 6), 2.5f - 2.7f * (i / 6), "empty");
		foreach (var (x, tag) in new[] { (0f, "house"), (2.5f, "house"), (5f, "entertain"), (9f, "entertain") })
			Make (tag, x, 3.6f, tag);
		foreach (var (x, y) in new[] { (-2f, 3.4f), (-3.4f, 2.2f), (-3.4f, -0.4f), (-2f, -2.8f) })
			Solid ("Box", x, y, "box", 0.5f);
		// The walls enclose x from -4.5 to 10.5 and y from -4.5 to 4.5; having no Rigidbody, they
		// report contact only with objects that have one.
		Solid ("Wall", -4.5f, 0, "wall", 0.5f, 9.5f);
		Solid ("Wall", 10.5f, 0, "wall", 0.5f, 9.5f);
		Solid ("Wall", 3, 4.5f, "wall", 15.5f, 0.5f);
		Solid ("Wall", 3, -4.5f, "wall", 15.5f, 0.5f);
	}
}
