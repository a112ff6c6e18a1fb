// A stand-in for the Unity engine: the frame loop, levels, time, input, screen and GUI.
namespace UnityEngine;

public static class Application {
	// The scenes the host registered, built by name.
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	static string next;
	public static void LoadLevel(string name) => next = name;
	// Starts afresh with the given level: nothing kept, the clock at zero.
	public static void Boot(string level) {
		GameObject.scene.ForEach(g => g.kept = false);
		Time.time = 0;
		next = level;
		Load();
	}
	static void Load() {
		foreach (var g in GameObject.scene.ToArray()) if (!g.kept) Object.Destroy(g);
		var level = next;
		next = null;
		levels[level]();
	}
	// One frame of one fixed step.
	public static void Frame() {
		Each("Start", true);
		// One FixedUpdate per frame, unlike Unity, which may run none or several depending on
		// elapsed time.
		Each("FixedUpdate");
		Rigidbody.Step();
		Each("Update");
		Each("LateUpdate");
		GUI.screen.Clear();
		Each("OnGUI");
		Input.click = null;
		Input.mouseX = 0;
		Time.time += Time.deltaTime;
		if (next != null) Load();
	}
	static void Each(string message, bool start = false) {
		foreach (var script in GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
			if (script && script.started != start) {
				script.started = true;
				script.Call(message);
			}
	}
}

public static class Time {
	/// <summary>
	/// deltaTime is fixed here, unlike Unity, where it is the measured frame time.
	/// </summary>
	public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

// The host sets the frame's input.
public static class Input {
	public static float mouseX;
	public static Vector2? click;
	public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : 0;
	public static bool GetMouseButtonDown(int button) => button == 0 && click != null;
}

public static class Screen {
	public static int width = 1024, height = 768;
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}

// What GUI drew in the frame, on screen: for the host to print and for tests to read.
public static class GUI {
	public record Item(string kind, Rect rect, string text) {
		public override string ToString() => $"{kind} {rect} {text.Replace("\n", " | ")}";
	}
	public static List<Item> screen = new List<Item>();
	public static GUISkin skin;
	// A group moves what it holds and clips it to its rectangle.
	static Stack<(Vector2, Rect)> groups = new Stack<(Vector2, Rect)>();
	static Vector2 origin;
	static Rect clip = new Rect(0, 0, 1e6f, 1e6f);
	public static void BeginGroup(Rect r) {
		groups.Push((origin, clip));
		clip = OnScreen(r);
		origin = new Vector2(origin.x + r.x, origin.y + r.y);
	}
	public static void EndGroup() => (origin, clip) = groups.Pop();
	static Rect OnScreen(Rect r) {
		float x = Math.Max(origin.x + r.x, clip.x), y = Math.Max(origin.y + r.y, clip.y);
		return new Rect(x, y, Math.Max(0, Math.Min(origin.x + r.x + r.width, clip.x + clip.width) - x),
			Math.Max(0, Math.Min(origin.y + r.y + r.height, clip.y + clip.height) - y));
	}
	static Rect Put(string kind, Rect r, string text) {
		var item = new Item(kind, OnScreen(r), text);
		screen.Add(item);
		return item.rect;
	}
	public static void Box(Rect r, string text) => Put("Box", r, text);
	public static void Label(Rect r, string text) => Put("Label", r, text);
	public static void Label(Rect r, Texture image) => Put("Label", r, "[" + image.name + "]");
	public static bool Button(Rect r, string text) {
		var onScreen = Put("Button", r, text);
		return Input.click is Vector2 c && onScreen.Contains(c);
	}
}
