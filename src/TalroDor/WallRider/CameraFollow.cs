/*
 * Moves the camera up after a target, over a floor height that only rises and also creeps up with
 * time, and reports a fail to the game manager once the target falls too far below that floor.
 */
using UnityEngine;

namespace TalroDor.WallRider{ 
	public class CameraFollow : MonoBehaviour{
		[SerializeField]
		private Transform transformToFollow;

		[HideInInspector]
		public bool isPaused;

		[SerializeField]
		private float cameraSpeed = 5f;

		[SerializeField]
		private	float minY = 1.1f;

		[SerializeField]
		private float step = 0.1f;

		[SerializeField]
		private float characterOffset = 5.5f;

		void Update() {

			if (isPaused) { return; } 
			
			if (transformToFollow == null) { return; }

			Vector3 wantedPosition = Vector3.Lerp(transform.position, transformToFollow.position, Time.deltaTime * cameraSpeed);
			wantedPosition.z = -10f;	
			wantedPosition.x = 0;
			if (wantedPosition.y < minY) {
				wantedPosition.y = minY;
			}

			transform.position = wantedPosition;

			// minY ratchets up to the camera's height and then grows by step per second, so the
			// camera never moves down; with step 0.1, ten seconds without climbing raises it by 1.
			if (transform.position.y > minY) {
				minY = transform.position.y;
			}


			minY += step * Time.deltaTime;


			// Sí el player se va por fuera de la cámara:
			if (transformToFollow.position.y + characterOffset < minY) {
				GameManager.instance.OnFail(null);
			}



		}
	}
}
