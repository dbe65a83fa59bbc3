/*
 * Keeps the hit-wall and impulse sources together, reachable through the static instance that
 * Awake sets.
 */
using UnityEngine;

namespace TalroDor.WallRider {
	public class SoundManager : MonoBehaviour {
		public static SoundManager instance;

		public AudioSource onHitWallSource;
		public AudioSource onImpulseSource;

		private void Awake() {
			instance = this;
		}
	}
}
