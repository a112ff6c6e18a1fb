/*
 * Tests play the lane scene through the Game helpers, clicking and moving the mouse frame by frame
 * through aiming, the power bar, the throw, scoring and the final window. Scene, input and clock
 * are static and shared, so each test boots afresh, and getRank is private and reached by
 * reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LaneTests {
	[Fact]
	public void MouseTurnsTheAimArrowBackToZeroPast60AndAClickAfterTheFirstSecondGoesOn() {
		var lane = Game.Lane();
		// Still inside the first second, so the click leaves the shot in aiming, phase 0.
		Game.Click(500, 400);
		Assert.Equal(0, lane.phase);
		Assert.NotNull(Game.Drawn("Move the mouse to aim:"));
		Assert.NotNull(Game.Drawn("[MouseMove]"));
		// -50 turns the arrow to -50, which eulerAngles wraps to 310. A further -11 makes -61,
		// past 60, and the arrow snaps back to 0.
		Input.mouseX = -50;
		Game.Frames(1);
		Assert.Equal(310, lane.ZielWinkel.eulerAngles.y, 3);
		Input.mouseX = -11;
		Game.Frames(1);
		Assert.Equal(0, lane.ZielWinkel.eulerAngles.y);
		Assert.True(lane.ZielWinkel.GetComponent<Renderer>().enabled);
		Game.Until(() => Time.time > 1);
		Game.Click(500, 400);
		Assert.Equal(1, lane.phase);
		Assert.NotNull(Game.Drawn("Click to throw:"));
	}

	[Fact]
	public void PowerBarRunsUpAndDownAndAClickThrowsAtTheAimWithThatPower() {
		var lane = Game.Lane();
		Game.Until(() => Time.time > 1);
		// The 10 from this frame's mouse move is the aim the stone later leaves at.
		Input.mouseX = 10;
		Game.Click(500, 400);
		Game.Until(() => lane.direction > 0);
		Game.Until(() => lane.direction < 0);
		// The bar turns at its top, between 1300 and 1340, and at its bottom, between -40 and 0.
		Assert.InRange(lane.ZeitbalkenStand, 1300, 1340);
		Game.Until(() => lane.direction > 0);
		Assert.InRange(lane.ZeitbalkenStand, -40, 0);
		Game.Frames(5);
		Assert.NotNull(Game.Drawn("[LadebalkenGraphic]"));
		Game.Click(500, 400);
		var stone = lane.ziel.wurfStein.GetComponent<EisStock>();
		Assert.Equal(2, lane.phase);
		Assert.Equal(10, stone.startangle, 3);
		Assert.Equal(lane.ZeitbalkenStand + lane.minKraft, stone.throwforce);
		Assert.False(lane.ZielWinkel.GetComponent<Renderer>().enabled);
		Game.Frames(100);
		// After 100 frames the following camera keeps 10 m behind the stone along z.
		Assert.Equal(stone.transform.position.z - 10, lane.follow.transform.position.z, 3);
	}

	[Fact]
	public void TargetMeasuresTheThrownStoneAndShowsItsCameraOnlyNearby() {
		var lane = Game.Lane();
		var stone = Game.Throw(lane, 640);
		var ziel = lane.ziel;
		Assert.Equal(Vector2.Distance(ziel.zielPos, new Vector2(stone.transform.position.x, stone.transform.position.z)), ziel.distance);
		// At (0.3, 20.4) the stone is sqrt(0.09 + 0.16) = 0.5 m from the centre (0, 20), worth 8
		// points.
		stone.transform.position = new Vector3(0.3f, 0, 20.4f);
		Game.Frames(1);
		Assert.Equal(0.5f, ziel.distance, 3);
		Assert.Equal(8, ziel.Punkte);
		Assert.Contains(stone.gameObject, ziel.stocks);
		Assert.NotNull(Game.Drawn("Last Score: 8"));
		Assert.True(ziel.myCamera.camera.enabled);
		Assert.Equal(new Vector3(0, 3, 20), ziel.myCamera.transform.position);
		// At z 14.9 it is 5.1 m off, so it scores no points and the target's camera turns off.
		stone.transform.position = new Vector3(0, 0, 14.9f);
		Game.Frames(1);
		Assert.Equal(0, ziel.Punkte);
		Assert.False(ziel.myCamera.camera.enabled);
	}

	[Fact]
	public void ScoringAddsRingPointsAndLetsStoppedStonesOutsideTheFieldVanish() {
		var lane = Game.Lane();
		var thrown = Game.Throw(lane, 640);
		thrown.transform.position = new Vector3(0, 0, 20.2f);
		// Stopped stones are placed along x at the target's depth, one beyond it at z 23.1 and one
		// still moving short of it. The one at 1.49 stays, while 1.51 and z 23.1 vanish.
		var stones = new[] { 0.5f, 0.8f, 1.1f, 1.4f, 1.49f, 1.51f }.Select(x => Place(x, 20)).ToList();
		stones.Add(Place(0, 23.1f));
		var moving = Place(0, 16.9f);
		moving.GetComponent<EisStock>().stoped = false;
		Game.Frames(1);
		Assert.NotNull(Game.Drawn("Total Score: 30"));
		Assert.True(stones[4] && !stones[5] && !stones[6] && moving);
		// The two vanished stones leave three loose clouds each.
		Assert.Equal(6, GameObject.scene.Count(g => g.name == "Wolke" && g.transform.parent == null));
	}

	static GameObject Place(float x, float z) {
		var stone = Game.Stone(new Vector3(x, 0, z), 0, 0);
		stone.stoped = true;
		return stone.gameObject;
	}

	[Fact]
	public void StoneStoppingNearTheCentreGetsApplauseAndAClickGoesToTheNextShot() {
		var lane = Game.Lane();
		var stone = Game.Throw(lane, 640);
		Assert.True(lane.ziel.distance < 0.5f);
		Game.Frames(1);
		Assert.Contains("play klatschen", Game.Log.ToString());
		Assert.NotNull(Game.Drawn("Click for next shot:"));
		Game.Click(500, 400);
		Assert.Equal(0, lane.phase);
		Assert.Equal(5, lane.trys);
	}

	[Fact]
	public void AfterTheLastTryTheScoringWindowShowsRankAndBestAndRetryKeepsIt() {
		var lane = Game.Lane();
		for (int i = 0; i < 6; i++) {
			Game.Throw(lane, 640);
			Game.Click(500, 400);
		}
		Game.Frames(1);
		var best = GameObject.Find("Scores").GetComponent<saveScore>();
		Assert.True(lane.Auswertung && best.score > 0);
		Assert.Contains("You made a score of:\n" + best.score, Game.Drawn("Scoring:").text);
		Game.ClickOn("Retry");
		Assert.Equal(6, GameObject.Find("SceneController").GetComponent<SceneController>().trys);
		// The score object survives the reload as the same instance.
		Assert.Same(best, GameObject.Find("Scores").GetComponent<saveScore>());
	}

	[Fact]
	public void RanksChangeAtTheEdgesOfTheirRanges() {
		var rank = typeof(SceneController).GetMethod("getRank", BindingFlags.Instance | BindingFlags.NonPublic);
		var ranks = new Dictionary<int, string> {
			[4] = "Frozen babyworm!", [5] = "You are good!", [6] = "Worm in the rain!", [10] = "Worm in the rain!",
			[12] = "Frog in the Snow!", [17] = "You are good!", [18] = "Cold Dog!", [24] = "Polar Bear!", [30] = "Polar Bear!",
			[32] = "Advanced ice smoker!", [38] = "Advanced ice smoker!", [40] = "Professional game owner!",
			[42] = "Incredible Challenger!", [44] = "Awesome Champion!", [46] = "God of Curling!",
			[48] = "Awesome God of Gods of Icesports!", [50] = "You are good!",
		};
		// Each key is a score at or next to the edge of a rank's range.
		foreach (var r in ranks) Assert.Equal(r.Value, rank.Invoke(new SceneController(), new object[] { r.Key }));
	}
}
