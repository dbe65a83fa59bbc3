/*
 * Keeps the run's score and the next pattern height, and Awake stores the latest manager in the
 * static instance. AddPattern copies a randomly picked pattern at the next height. OnFail pauses
 * the character and camera, saves the last score, raises the best only when it is beaten and
 * reloads the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TalroDor.WallRider {
	public class GameManager : MonoBehaviour {
		public static GameManager instance;

		[SerializeField]
		private Character character;

		[SerializeField]
		private CameraFollow cameraFollow;

		[SerializeField]
		private GameObject[] patterns;

		[SerializeField]
		private float nextPatternHeight = 10f;

		[SerializeField]
		private float patternHeight = 10f;

		[HideInInspector]
		public int score;

		private void Awake() {
			instance = this;
		}

		public void OnSucceed() {
			score++;
		}

		public void AddPattern() {
			Instantiate(patterns[Random.Range(0, patterns.Length)], new Vector3(0, nextPatternHeight, 0), Quaternion.identity);
			// With both heights at 10, spawns land at y 10, 20, 30 and so on.
			nextPatternHeight += patternHeight;
		}

		/// <summary>
		/// Stops the run, saves its score and starts the next run.
		/// </summary>
		public void OnFail(GameObject cause) {
			character.SetPause();
			cameraFollow.isPaused = true;
			PlayerPrefs.SetInt(Consts.PLAYERPREF_LAST_SCORE, score);
			if (score > PlayerPrefs.GetInt(Consts.PLAYERPREFS_HIGHSCORE)) {
				PlayerPrefs.SetInt(Consts.PLAYERPREFS_HIGHSCORE, score);
			}
			SceneManager.LoadScene(Consts.SCENE_GAME);
		}
	}
}
