// Builds the scenes that Unity's editor would hold and runs the stand-in's frame loop on standard input.
using UnityEngine;

public static class Program {
	static void Main() {
		// Scenes must be registered first: LoadLevel only records the name, and the first Frame of
		// Engine.Run builds the scene from this table.
		Register();
		Application.LoadLevel("mainmenu");
		Engine.Run(System.Console.In);
	}

	/// <summary>
	/// The tests call this too, to fill the scene table without running Main.
	/// </summary>
	public static void Register() {
		Engine.scenes["mainmenu"] = MainMenu;
		Engine.scenes["level"] = Level;
	}

	static void MainMenu() {
		GameObject menu = new GameObject("mainmenu");
		mainmenu m = menu.AddComponent<mainmenu>();
		m.version = "1.0";
		m.autor = new GUIStyle();
		Engine.Add(menu);
	}

	static void Level() {
		GameObject g = new GameObject("Global");
		g.tag = "Global";
		Global glob = g.AddComponent<Global>();
		// Starts the clock at 2:00; the first Update takes 0.02 s, borrows a minute and leaves 1
		// min 59.98 s.
		glob.timeMin = 2;
		glob.gameTime = 0;
		glob.plusPoint = 10;
		glob.plusMinute = 30;
		Engine.Add(g);

		// The four block prefabs are never passed to Engine.Add, so their triggers and scripts
		// stay out of the scene; copies made by Instantiate are added.
		generation free = Block("freeBlock"), one = Block("oneBlock"), two = Block("twoBlock"), bonus = Block("bonusBlock");
		bonus.bonus = true;
		// Each generation gets the root objects of all four prefabs, set before the Instantiate
		// below so the clone's copied generation holds them too.
		foreach (generation b in new[] { free, one, two, bonus }) {
			b.freeBlock = free.transform.parent.gameObject;
			b.oneBlock = one.transform.parent.gameObject;
			b.twoBlock = two.transform.parent.gameObject;
			b.bonusBlock = bonus.transform.parent.gameObject;
		}
		Object.Instantiate(free.transform.parent.gameObject, Vector3.zero, Quaternion.identity);

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		character c = player.AddComponent<character>();
		c.uCharControler = player.AddComponent<CharacterController>();
		userGUI u = player.AddComponent<userGUI>();
		u.glob = glob;
		u.timer = new GUIStyle();
		light l = player.AddComponent<light>();
		l.l = player.AddComponent<Light>();
		Engine.Add(player);

		GameObject fin = new GameObject("finish");
		fin.transform.position = new Vector3(0, 0, 30);
		Trigger(fin);
		fin.AddComponent<finish>();
		Engine.Add(fin);
	}

	// A prefab: a block (walls and art not modelled) whose child holds its trigger and its generation.
	static generation Block(string name) {
		GameObject block = new GameObject(name);
		GameObject inside = new GameObject("trigger");
		inside.transform.parent = block.transform;
		Trigger(inside);
		return inside.AddComponent<generation>();
	}

	static void Trigger(GameObject o) {
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(10, 2, 10);
		c.isTrigger = true;
	}
}
