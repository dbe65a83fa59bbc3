/*
 * Drives the game through GameScene, one frame or trigger at a time, checking running, wall turns,
 * jumps, scoring, spawning, failing, the camera and the music. xUnit builds a new class instance
 * for each test, so each test gets a fresh scene whose load clears the last test's objects.
 * PlayerPrefs is static and carries over between tests.
 */
using TalroDor.WallRider;
using UnityEngine;
using Xunit;

// The game keeps static singletons, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	private readonly GameScene scene = new GameScene();
	private Transform Character => scene.character.transform;
	private Rigidbody2D Body => scene.character.GetComponent<Rigidbody2D>();
	private float Bounciness => scene.character.GetComponent<Collider2D>().sharedMaterial.bounciness;

	[Fact]
	public void RunsOnTheGroundSpinsAndClearsItsTrail() {
		TrailRenderer trail = scene.character.GetComponent<TrailRenderer>();
		trail.positionCount = 3;
		scene.Frame();
		Assert.Equal(5, Body.velocity.x);
		Assert.Equal(0, Bounciness);
		Assert.True(Character.eulerAngles.z < 0);
		Assert.Equal(0, trail.positionCount);
		Character.position.y = 3;
		Body.velocity = new Vector2(9, 0);
		trail.positionCount = 3;
		scene.Frame();
		Assert.Equal(0.7f, Bounciness);
		Assert.Equal(3, trail.positionCount);
	}

	[Fact]
	public void NoGroundWhereWhatStandsUnderIsNotTaggedGround() {
		// At (3, 2.25) the player's bottom at y 2 rests on the wall's top, tagged Wall and not
		// Ground, so no running speed is expected.
		Character.position = new Vector3(3, 2.25f, 0);
		scene.Frame();
		Assert.Equal(0, Body.velocity.x);
		Assert.Equal(0.7f, Bounciness);
	}

	[Fact]
	public void TurnsRoundAtAWallWithTheHitSound() {
		// The player's centre is 0.2 left of the wall's face at x 2.5; the turn shows in the
		// velocity one frame after the sound.
		Character.position.x = 2.3f;
		scene.Frame();
		Assert.True(scene.soundManager.onHitWallSource.isPlaying);
		scene.Frame();
		Assert.Equal(-5, Body.velocity.x);
	}

	[Fact]
	public void NoTurnAtAWallBehindOrAtWhatIsNoWall() {
		// At 3.8 the wall, which ends at 3.5, is behind a player running right; at 2.3 it is ahead
		// but untagged.
		Character.position.x = 3.8f;
		scene.Frame();
		Character.position.x = 2.3f;
		scene.wall.tag = "Untagged";
		scene.Frame();
		Assert.False(scene.soundManager.onHitWallSource.isPlaying);
		Assert.Equal(5, Body.velocity.x);
	}

	[Fact]
	public void TapJumpsWithTheImpulseSound() {
		scene.Frame(true);
		Assert.Equal(new Vector2(7.5f, 5), Body.velocity);
		Assert.True(scene.soundManager.onImpulseSource.isPlaying);
	}

	[Fact]
	public void SucceedCountsOnePointAndLosesItsCollider() {
		Collider2D trigger = scene.Trigger(Consts.TAG_SUCCEED);
		Assert.Equal(1, scene.gameManager.score);
		// A destroyed object compares equal to null, so this checks that the trigger was
		// destroyed.
		Assert.True(trigger == null);
	}

	[Fact]
	public void EachSpawnerPlacesOnePatternAboveTheLast() {
		Collider2D trigger = scene.Trigger(Consts.TAG_TRIGGERSPAWNER);
		GameObject pattern = GameObject.Find("Pattern(Clone)");
		// The first spawn goes at the starting height 10; renaming it lets Find reach the second
		// copy, 10 higher.
		Assert.Equal(new Vector3(0, 10, 0), pattern.transform.position);
		Assert.True(trigger == null);
		pattern.name = "placed";
		scene.Trigger(Consts.TAG_TRIGGERSPAWNER);
		Assert.Equal(20, GameObject.Find("Pattern(Clone)").transform.position.y);
	}

	[Fact]
	public void SpikePausesSavesTheScoresAndReloadsKeepingTheBest() {
		PlayerPrefs.SetInt(Consts.PLAYERPREFS_HIGHSCORE, 1);
		scene.Trigger(Consts.TAG_SUCCEED);
		scene.Trigger(Consts.TAG_SUCCEED);
		scene.Trigger(Consts.TAG_SPIKE);
		Assert.Equal(RigidbodyType2D.Static, Body.bodyType);
		Assert.True(scene.cameraFollow.isPaused && scene.character == null);
		Assert.Equal(2, PlayerPrefs.GetInt(Consts.PLAYERPREF_LAST_SCORE));
		Assert.Equal(2, PlayerPrefs.GetInt(Consts.PLAYERPREFS_HIGHSCORE));
		// The fresh scene's score is 0, which does not beat the saved best of 2, so the best
		// stays.
		new GameScene().Trigger(Consts.TAG_SPIKE);
		Assert.Equal(2, PlayerPrefs.GetInt(Consts.PLAYERPREFS_HIGHSCORE));
	}

	[Fact]
	public void CameraClimbsOverARisingFloorAndFailsTheRunBelowIt() {
		Transform camera = scene.cameraFollow.transform;
		Character.position = new Vector3(1, 10, 0);
		scene.Frame();
		float height = camera.position.y;
		Assert.Equal(new Vector3(0, height, -10), camera.position);
		Assert.True(height > 1.1f);
		Character.position.y = 0.25f;
		scene.Frame();
		Assert.True(camera.position.y >= height);
		// Six below the camera's raised height must end the run; the reload destroys the
		// character, so it reads as null.
		Character.position.y = height - 6;
		scene.Frame();
		Assert.True(scene.cameraFollow.isPaused && scene.character == null);
	}

	[Fact]
	public void PauseStopsTheSpinAndResumeStartsFromRest() {
		scene.Frame();
		scene.character.SetPause();
		float angle = Character.eulerAngles.z;
		scene.Frame();
		Assert.Equal(angle, Character.eulerAngles.z);
		scene.character.Resume();
		Assert.Equal(RigidbodyType2D.Dynamic, Body.bodyType);
		Assert.Equal(new Vector2(0, 0), Body.velocity);
	}

	[Fact]
	public void BackgroundMusicLoopsFromStartUntilStopped() {
		AudioSource source = scene.music.GetComponent<AudioSource>();
		Assert.True(scene.music.IsAudioPlaying() && source.loop && source.clip == scene.music.backgroundMusic);
		scene.music.StopBackgroundAudio();
		Assert.False(scene.music.IsAudioPlaying());
	}
}
