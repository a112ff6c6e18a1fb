// The host's part: builds the scenes "Menu" and "Bahn01" from the game's classes and plays them
// from typed commands: "click X Y", "mouse DX" and "wait N" (frames), one a line.
using UnityEngine;

/// <summary>
/// Each scene is a method stored by name. Loading a level destroys every object not kept, then runs
/// the method to rebuild the scene.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Must run before Application.Boot, whose lookup of a level name that was never registered
	/// throws.
	/// </summary>
	public static void Register() {
		Application.levels["Menu"] = MenuScene;
		Application.levels["Bahn01"] = Bahn01;
	}

	static void MenuScene() {
		var sql = new GameObject("SQLPost");
		sql.AddComponent<SQLDatabase>();
		new GameObject("Menu").AddComponent<Menu>().SQLPost = sql;
		new GameObject("Scores").AddComponent<saveScore>();
		Daube(new Vector3(0, 0, 20));
		// Stock returns a prefab, which is outside the scene and never runs, and RandomSchuss gets
		// it as a template.
		new GameObject("RandomSchuss").AddComponent<RandomSchuss>().EisStock = Stock();
		Sounds();
	}

	static void Bahn01() {
		var ziel = new GameObject("Ziel").AddComponent<Ziel>();
		ziel.zielPos = new Vector2(0, 20);
		var camera = new GameObject("MainCamera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 2, -5);
		camera.AddComponent<Camera>();
		var winkel = new GameObject("ZielWinkel");
		winkel.AddComponent<Renderer>();
		var controller = new GameObject("SceneController").AddComponent<SceneController>();
		controller.EisStock = Stock();
		controller.follow = camera.AddComponent<SmoothFollowEisStock2>();
		controller.ziel = ziel;
		controller.ZielWinkel = winkel.transform;
		// Textures are only names here: GUI.Label draws one as its name in brackets, such as
		// [MouseMove], which the tests look for.
		controller.LadebalkenBGR = new Texture2D(40, 200) { name = "LadebalkenBGR" };
		controller.LadebalkenGraphic = new Texture2D(40, 200) { name = "LadebalkenGraphic" };
		controller.MouseMove = new Texture2D(100, 40) { name = "MouseMove" };
		controller.MouseKlick = new Texture2D(40, 40) { name = "MouseKlick" };
		controller.klatschen = new AudioClip { name = "klatschen" };
		Daube(new Vector3(0, 0, 23.5f));
		Sounds();
	}

	// The stone: mass and brake bring a middle-power throw (about 1350) 20 m down the lane.
	public static GameObject Stock() {
		// Three cloud prefabs hang under the smoke prefab. Instantiate copies children, so each
		// copy of the smoke brings its own three clouds.
		var rauch = GameObject.Prefab("Rauch");
		for (int i = 0; i < 3; i++)
			GameObject.Prefab("Wolke").transform.parent = rauch.transform;
		// Made as a prefab, so Attach calls no Awake on its scripts here. Each instantiated copy
		// gets Awake as its components are attached.
		var stock = GameObject.Prefab("EisStock");
		stock.tag = "Stock";
		stock.AddComponent<AudioSource>().clip = new AudioClip { name = "gleiten" };
		stock.AddComponent<Rigidbody>().mass = 5;
		// Two stones touch when their centres come within 0.27 m, the sum of both radii.
		stock.AddComponent<Collider>().radius = 0.135f;
		var eisStock = stock.AddComponent<EisStock>();
		eisStock.brakeforce = 3.6f;
		eisStock.impaktSound = new AudioClip { name = "pock" };
		// The smoke stays a separate prefab: Instantiate does not copy it with the stone, and the
		// shallow component copy leaves every stone's field pointing at this one prefab.
		eisStock.ParticleGizmo = rauch;
		return stock;
	}

	static void Daube(Vector3 position) {
		var daube = new GameObject("Daube") { tag = "Daube" };
		daube.transform.position = position;
		daube.AddComponent<Rigidbody>();
		daube.AddComponent<Collider>().radius = 0.06f;
	}

	static void Sounds() {
		var sounds = new GameObject("Sounds").AddComponent<PlayRandomSound>();
		sounds.sounds = new[] { new AudioClip { name = "wind" }, new AudioClip { name = "publikum" } };
		sounds.minTime = 2;
		sounds.maxTime = 6;
	}
}

public static class Program {
	public static void Main() {
		Scenes.Register();
		Application.Boot("Menu");
		string shown = null;
		// Starting with "wait 1" runs one frame and prints the first screen before any input is
		// read. The loop ends when input runs out.
		for (string line = "wait 1"; line != null; line = Console.ReadLine()) {
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			// Input holds the click for one frame only, as Application.Frame clears click and
			// mouseX after OnGUI.
			if (word.Length == 3 && word[0] == "click" && float.TryParse(word[1], out float x) && float.TryParse(word[2], out float y))
				Input.click = new Vector2(x, y);
			else if (word.Length == 2 && word[0] == "mouse" && float.TryParse(word[1], out float dx))
				Input.mouseX = dx;
			else if (!(word.Length == 2 && word[0] == "wait" && int.TryParse(word[1], out frames))) {
				Console.WriteLine("commands: click X Y | mouse DX | wait N");
				continue;
			}
			for (int i = 0; i < frames; i++)
				Application.Frame();
			var screen = string.Join("\n", GUI.screen);
			// shown keeps the last screen printed, so a screen is printed only when it changes.
			if (screen != shown)
				Console.WriteLine("--- screen\n" + (shown = screen));
		}
	}
}
