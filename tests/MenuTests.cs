/*
 * Tests boot the menu scene and check its Starten button, the stones thrown in the background, the
 * ambient sounds and the database rows it shows. The last test needs a local MySQL server with a
 * test database whose password comes from DB_PASSWORD.
 */
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void StartenLoadsTheLaneAndAClickElsewhereDoesNothing() {
		Game.Boot("Menu");
		Game.Click(10, 10);
		Assert.Null(GameObject.Find("SceneController"));
		Game.ClickOn("Starten");
		Assert.NotNull(GameObject.Find("SceneController"));
		Assert.Null(GameObject.Find("Menu"));
		// The example's host reads a mistyped number as an unknown command and goes on.
		Console.SetIn(new StringReader("click 9x0 720\nclick 900 720\nwait 1"));
		// Main boots the menu anew and reads the lines above: the bad one prints help, and the
		// next click opens the lane.
		Program.Main();
		Assert.Contains("commands: click X Y", Game.Log.ToString());
		Assert.NotNull(GameObject.Find("SceneController"));
	}

	[Fact]
	public void BackgroundThrowsStonesOneAfterAnotherAndSixVanishInSmoke() {
		Game.Boot("Menu");
		var daube = GameObject.FindGameObjectWithTag("Daube").transform;
		var stones = new List<EisStock>();
		bool Thrown(int count) {
			foreach (var stone in GameObject.FindGameObjectsWithTag("Stock").Select(g => g.GetComponent<EisStock>()).Except(stones)) {
				Assert.InRange(stone.startangle, -2.5f, 2.5f);
				Assert.InRange(stone.throwforce, 500, 1500);
				// Each new stone appears only after every earlier one has stopped.
				Assert.True(stones.All(s => s.stoped));
				stones.Add(stone);
			}
			return stones.Count == count;
		}
		Game.Until(() => Thrown(6), 5000);
		daube.position = new Vector3(3, 0, 3);
		Game.Until(() => Thrown(7));
		// The first six stones are destroyed by now, leaving three loose clouds each, 18 in all.
		Assert.True(stones.Take(6).All(s => !s));
		Assert.Equal(18, GameObject.scene.Count(g => g.name == "Wolke" && g.transform.parent == null));
		Assert.Equal(new Vector3(0, 0, 20), daube.position);
	}

	[Fact]
	public void AmbientSoundsPlayAtRandomIntervals() {
		Game.Boot("Menu");
		Game.Frames(500);
		// 500 frames of 0.02 s are 10 seconds of game time.
		Assert.InRange(Game.Log.ToString().Split('\n').Count(l => l == "play wind" || l == "play publikum"), 1, 5);
	}

	[Fact]
	public void MenuShowsTheRowsOfTesttableAndStillWorksWithoutTheDatabase() {
		var password = Environment.GetEnvironmentVariable("DB_PASSWORD");
		using (var db = new MySqlConnection("SERVER=localhost;DATABASE=test;UID=root;PASSWORD=" + password)) {
			db.Open();
			var command = db.CreateCommand();
			command.CommandText = "DELETE FROM testtable; INSERT INTO testtable VALUES (1, 'Eisstock'), (2, 'Daube')";
			command.ExecuteNonQuery();
		}
		Game.Boot("Menu");
		Assert.NotNull(Game.Drawn("1, Eisstock, 2, Daube, "));
		// A wrong password makes the connection fail, but the error is only logged and the menu
		// still works.
		Environment.SetEnvironmentVariable("DB_PASSWORD", "falsch");
		Game.Boot("Menu");
		Environment.SetEnvironmentVariable("DB_PASSWORD", password);
		Assert.Contains("MySqlException", Game.Log.ToString());
		Game.ClickOn("Starten");
		Assert.NotNull(GameObject.Find("SceneController"));
	}
}
