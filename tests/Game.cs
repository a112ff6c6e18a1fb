using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes frame by frame, as the example does from typed commands.
static class Game {
	public static StringWriter Log;
	public static void Boot(string level) {
		Scenes.Register();
		// Console output is captured so tests can read logged messages such as played sounds.
		Console.SetOut(Log = new StringWriter());
		Application.Boot(level);
		// One frame, so Start has run and the first screen is drawn.
		Application.Frame();
	}
	public static void Frames(int n) {
		for (int i = 0; i < n; i++) Application.Frame();
	}
	public static void Until(Func<bool> done, int most = 3000) {
		for (int i = 0; i < most && !done(); i++) Application.Frame();
		// Fails unless the condition is met within most frames; 3000 frames are 60 s of game time.
		Assert.True(done());
	}
	public static void Click(float x, float y) {
		Input.click = new Vector2(x, y);
		Application.Frame();
	}
	public static GUI.Item Drawn(string text) => GUI.screen.Find(i => i.text.StartsWith(text));
	public static void ClickOn(string text) => Click(Drawn(text).rect.x + 1, Drawn(text).rect.y + 1);
	// A stone of the example's lane, thrown at the given angle and force.
	public static EisStock Stone(Vector3 position, float angle, float force) {
		var stone = (GameObject)UnityEngine.Object.Instantiate(Scenes.Stock());
		stone.transform.position = position;
		var eisStock = stone.GetComponent<EisStock>();
		eisStock.startangle = angle;
		eisStock.throwforce = force;
		return eisStock;
	}
	public static SceneController Lane() {
		Boot("Menu");
		ClickOn("Starten");
		return GameObject.Find("SceneController").GetComponent<SceneController>();
	}
	// Aims, waits for the power bar to show the given power, throws, and waits until the stone stops.
	public static EisStock Throw(SceneController lane, float power) {
		Until(() => Time.time > 1);
		Click(500, 400);
		// The throwing frame adds 40 * direction before the click is read, so this aims at the
		// next frame's bar value.
		Until(() => Math.Abs(lane.ZeitbalkenStand + 40 * lane.direction - power) < 20);
		Click(500, 400);
		var stone = lane.ziel.wurfStein.GetComponent<EisStock>();
		Until(() => stone.stoped);
		return stone;
	}
}
