// Plays the Unity host's part: loads the Game scene, builds its objects and sends their messages.
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using TalroDor.WallRider;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds one Game scene as the host would. The constructor clears the previous scene, creates the
/// objects and wires private references by reflection. It then sends Awake to every scripted object
/// before Start reaches any of them.
/// </summary>
public class GameScene {
	public Character character;
	public CameraFollow cameraFollow;
	public GameManager gameManager;
	public SoundManager soundManager;
	public AdsManager ads;
	public AudioBG music;
	public GameObject wall;
	/// <summary>
	/// The objects that get Awake, Start, FixedUpdate and Update, in array order; the ground, the
	/// wall and the objects made by Trigger get no messages.
	/// </summary>
	private readonly GameObject[] scripted;

	public GameScene() {
		// Comes first so that any unkept objects of an earlier GameScene are destroyed before the
		// new ones exist, and Find sees only this scene.
		SceneManager.LoadScene(Consts.SCENE_GAME);
		// A 0.5 by 0.5 box centred at y 0.25 has its bottom at y 0, exactly on the ground's top
		// (centre -0.5, height 1).
		GameObject player = Box("Player", 0, 0.25f, 0.5f, 0.5f);
		player.GetComponent<BoxCollider2D>().sharedMaterial = new PhysicsMaterial2D();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<TrailRenderer>();
		character = player.AddComponent<Character>();
		Box(Consts.TAG_GROUND, 0, -0.5f, 20, 1);
		// The wall spans x 2.5 to 3.5 and y 0 to 2, so a player running right meets its left face
		// at x 2.5.
		wall = Box(Consts.TAG_WALL, 3, 1, 1, 2);

		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 1.1f, -10);
		cameraFollow = camera.AddComponent<CameraFollow>();
		Set(cameraFollow, "transformToFollow", player.transform);

		GameObject sound = new GameObject("SoundManager");
		soundManager = sound.AddComponent<SoundManager>();
		soundManager.onHitWallSource = sound.AddComponent<AudioSource>();
		soundManager.onImpulseSource = sound.AddComponent<AudioSource>();
		// Both sources need a clip, since AudioSource.Play marks a source playing only when its
		// clip is not null.
		soundManager.onHitWallSource.clip = soundManager.onImpulseSource.clip = new AudioClip();

		GameObject manager = new GameObject("GameManager");
		gameManager = manager.AddComponent<GameManager>();
		Set(gameManager, "character", character);
		Set(gameManager, "cameraFollow", cameraFollow);
		// With one pattern, Random.Range(0, 1) can only pick index 0, so every spawn is named
		// "Pattern(Clone)".
		Set(gameManager, "patterns", new[] { new GameObject("Pattern") });

		GameObject adsObject = new GameObject("AdsManager");
		ads = adsObject.AddComponent<AdsManager>();
		ads.testMode = ads.enableNative = true;

		GameObject musicObject = new GameObject("AudioBG");
		musicObject.AddComponent<AudioSource>();
		music = musicObject.AddComponent<AudioBG>();
		music.backgroundMusic = new AudioClip();

		scripted = new[] { player, camera, sound, manager, adsObject, musicObject };
		// Every Awake runs before any Start, so the static instances that Awake sets exist when
		// Start runs.
		Send("Awake");
		Send("Start");
	}

	/// <summary>
	/// Runs FixedUpdate, then Update with the tap, then the move a physics step would make. The tap
	/// is cleared after Update, so it lasts one frame.
	/// </summary>
	public void Frame(bool tap = false) {
		Time.deltaTime = Time.fixedDeltaTime;
		Send("FixedUpdate");
		Input.mouseButtonDown = tap;
		Send("Update");
		Input.mouseButtonDown = false;
		Vector2 velocity = character.GetComponent<Rigidbody2D>().velocity;
		// For example, velocity (5, 0) moves the player 5 × deltaTime right; the scripts see the
		// new place on the next frame.
		character.transform.position.x += velocity.x * Time.deltaTime;
		character.transform.position.y += velocity.y * Time.deltaTime;
	}

	// The character enters a trigger with this tag.
	public Collider2D Trigger(string tag) {
		// This object has no BoxCollider2D, so raycasts never meet it, and only the character's
		// object gets the message.
		Collider2D trigger = new GameObject(tag) { tag = tag }.AddComponent<Collider2D>();
		character.gameObject.SendMessage("OnTriggerEnter2D", trigger);
		return trigger;
	}

	// Reads and writes a field as the inspector does, private too.
	public static object Get(object target, string field) => Field(target, field).GetValue(target);

	public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

	/// <summary>
	/// An unknown name gives null here, and the GetValue or SetValue call then throws
	/// NullReferenceException.
	/// </summary>
	private static FieldInfo Field(object target, string field) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

	private void Send(string message) {
		foreach (GameObject gameObject in scripted) gameObject.SendMessage(message);
	}

	private static GameObject Box(string tag, float x, float y, float width, float height) {
		GameObject box = new GameObject(tag) { tag = tag };
		box.transform.position = new Vector3(x, y, 0);
		box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return box;
	}
}

/// <summary>
/// Runs 60 frames and taps ten frames after the hit-wall sound first plays. It then fires each
/// trigger kind, works the ads and music, fails the run and loads the scene again.
/// </summary>
public static class Program {
	public static void Main() {
		GameScene scene = new GameScene();
		SoundManager sound = scene.soundManager;
		Rigidbody2D body = scene.character.GetComponent<Rigidbody2D>();
		int tapFrame = 0;
		for (int frame = 1; frame <= 60; frame++) {
			scene.Frame(frame == tapFrame);
			if (tapFrame == 0 && sound.onHitWallSource.isPlaying) {
				// For example, a wall hit first heard at frame 12 sets the tap for frame 22.
				tapFrame = frame + 10;
				Console.WriteLine($"frame {frame}: turned round at the wall, hit-wall sound playing");
			}
			if (frame % 10 == 0 || frame == tapFrame) {
				Vector3 p = scene.character.transform.position;
				string tap = frame == tapFrame ? $"tap, impulse sound playing {sound.onImpulseSource.isPlaying}, " : "";
				Console.WriteLine($"frame {frame}: {tap}position ({p.x:F2}, {p.y:F2}), velocity ({body.velocity.x:F2}, {body.velocity.y:F2}), camera height {scene.cameraFollow.transform.position.y:F2}");
			}
		}
		scene.Trigger(Consts.TAG_SUCCEED);
		Console.WriteLine($"Succeed: score {scene.gameManager.score}");
		scene.Trigger(Consts.TAG_TRIGGERSPAWNER);
		Console.WriteLine($"TriggerSpawner: pattern placed at height {GameObject.Find("Pattern(Clone)").transform.position.y}");

		AdsManager ads = scene.ads;
		AdView interstitial = (AdView)GameScene.Get(ads, "interstitial");
		void Call(string name, Action call, string field) {
			call();
			Console.WriteLine($"{name}: {field} shown {((AdView)GameScene.Get(ads, field)).isShown}");
		}
		Call("ShowTopBanner", ads.ShowTopBanner, "bannerViewTop");
		Call("HideTopBAnner", ads.HideTopBAnner, "bannerViewTop");
		Call("ShowNativeAd", ads.ShowNativeAd, "nativeExpressAdView");
		Call("HideNativeAd", ads.HideNativeAd, "nativeExpressAdView");
		ads.ShowInterestitial();
		Console.WriteLine($"ShowInterestitial: shown {interstitial.isShown}, a new one requested {GameScene.Get(ads, "interstitial") != interstitial}");
		Console.WriteLine($"IsVideoAvailable {ads.IsVideoAvailable()}");
		ads.ShowVideoAd(() => Console.WriteLine("ShowVideoAd: reward callback"), () => Console.WriteLine("ShowVideoAd: failed callback"));
		Console.Write($"IsAudioPlaying {scene.music.IsAudioPlaying()}, ");
		scene.music.StopBackgroundAudio();
		Console.WriteLine($"after StopBackgroundAudio {scene.music.IsAudioPlaying()}");

		scene.Trigger(Consts.TAG_SPIKE);
		Console.WriteLine($"Spike: body {body.bodyType}, camera paused {scene.cameraFollow.isPaused}, last score {PlayerPrefs.GetInt(Consts.PLAYERPREF_LAST_SCORE)}, best {PlayerPrefs.GetInt(Consts.PLAYERPREFS_HIGHSCORE)}");
		// The new scene's load destroys the old scene's unkept objects, so the old character
		// compares equal to null.
		GameScene next = new GameScene();
		Console.WriteLine($"scene loaded again: old character gone {scene.character == null}, first AdsManager kept {AdsManager.instance == ads && ads != null}, new copy's object destroyed {next.ads.gameObject == null}");
	}
}
