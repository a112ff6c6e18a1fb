/*
 * Tests throw stones on an empty level, so only the stones themselves move, and check sliding,
 * braking, stopping and collisions.
 */
using UnityEngine;
using Xunit;

public class StoneTests {
	static void Ice() {
		Application.levels["Eis"] = () => { };
		Game.Boot("Eis");
	}

	[Fact]
	public void ThrownStoneSlidesAlongItsAngleSlowsAndStopsAfterItsTimer() {
		Ice();
		var stone = Game.Stone(Vector3.zero, 30, 1350);
		var still = Game.Stone(new Vector3(5, 0, 0), 0, 0);
		Game.Frames(10);
		var speed = Vector3.Magnitude(stone.rigidbody.velocity);
		// 0.577 is tan 30°, so the stone moves along its 30-degree angle.
		Assert.Equal(0.577f, stone.transform.position.x / stone.transform.position.z, 2);
		Assert.Equal(0.5f + 0.2f * speed, stone.GetComponent<AudioSource>().pitch, 1);
		Game.Frames(140);
		Assert.False(still.stoped);
		Assert.True(Vector3.Magnitude(stone.rigidbody.velocity) < speed);
		Game.Until(() => stone.stoped);
		Assert.True(still.stoped);
		Assert.Equal(Vector3.zero, stone.rigidbody.velocity);
		// Force 1350 brings the stone to rest about 20 m from where it started.
		Assert.InRange(Vector3.Magnitude(stone.transform.position), 19.5f, 20.5f);
	}

	[Fact]
	public void FastStoneHittingAnotherReflectsBothAndPlaysItsImpact() {
		Ice();
		var slow = Game.Stone(new Vector3(5, 0, 0), 0, 0);
		// 0.25 m apart is inside the 0.27 m sum of radii, so these two touch at once, yet resting
		// stones neither log nor move.
		Game.Stone(new Vector3(5, 0, 0.25f), 0, 0);
		Game.Frames(2);
		Assert.DoesNotContain("collide", Game.Log.ToString());
		Assert.Equal(Vector3.zero, slow.rigidbody.velocity);
		var thrown = Game.Stone(Vector3.zero, 0, 1350);
		var hit = Game.Stone(new Vector3(0.1f, 0, 10), 0, 0);
		Game.Until(() => Vector3.Magnitude(hit.rigidbody.velocity) > 0, 500);
		Assert.Contains("collide", Game.Log.ToString());
		Assert.Contains("play pock", Game.Log.ToString());
		Assert.True(hit.rigidbody.velocity.z < 0);
		Assert.Equal(-hit.rigidbody.velocity.z, thrown.rigidbody.velocity.z, 3);
	}
}
