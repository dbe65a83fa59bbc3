/*
 * Drives a character that rolls along the ground in its current direction, turns back at walls,
 * jumps on each click, and reports goals, spawn triggers and spikes to the game manager;
 * FixedUpdate sets speed and bounciness from two short raycasts, while Update handles input, spin
 * and the trail.
 */
using UnityEngine;

namespace TalroDor.WallRider { 
	public class Character : MonoBehaviour{
		private bool isPaused;

		private Rigidbody2D rb;
		private Vector2 desiredVelocity;

		private Vector2 direction = new Vector2(1, 0);
		private bool isInAir = true;

		private RaycastHit2D hitGround;
		private RaycastHit2D hitWall;

		[SerializeField]
		private float jumpSpeed = 5f;

		[SerializeField]
		private float rotationSpeed = 200f;

		[SerializeField]
		private float speed = 5f;

		[SerializeField]
		private float raycastGroundDistance = 0.3f;

		[SerializeField]
		private float raycastWallDistance = 0.3f;

		private void Awake() {
			// Physics runs 60 steps a second to match the frame target, and one frame advances
			// time by at most 1/12 s, so a stall can't move physics far at once.
			Application.targetFrameRate = 60;
			Time.fixedDeltaTime = 1f / 60;
			Time.maximumDeltaTime = 1f / 12;
		}

		private void Start() {
			rb = GetComponent<Rigidbody2D>();
		}

		private void FixedUpdate() {
			if (IsOnGround()) {
				SetBouciness(false);
				// Only the horizontal speed is forced; the vertical part keeps what gravity and
				// jumps gave it.
				rb.velocity = new Vector2(direction.x * speed, rb.velocity.y);
			} else {
				SetBouciness(true);
			}
			if (IsHittingWall()) {
				SoundManager.instance.onHitWallSource.Play();
				Flip();
			}
		}

		private void SetBouciness(bool active) {
			Collider2D coll = GetComponent<Collider2D>();
			if (active) {
				coll.sharedMaterial.bounciness = 0.7f;
			} else {
				coll.sharedMaterial.bounciness = 0;
			}
			// Toggling the collider makes physics pick up the new bounciness; the change is made
			// on the shared material, so every collider using it is affected.
			coll.enabled = false;
			coll.enabled = true;
		}

		// Update is called once per frame
		void Update() {

			if (GetInput()) {
				isInAir = true;

				// Example: facing right with speed 5 and jumpSpeed 5, the impulse is (2.5, 5), so
				// each jump also pushes forward.
				Vector2 desiredForce = new Vector2(direction.x * (speed / 2), jumpSpeed);
				rb.AddForce(desiredForce, ForceMode2D.Impulse);

				SoundManager.instance.onImpulseSource.Play();
			}

			if (!isPaused) {
				// Negative z spins clockwise when moving right and counter-clockwise when moving
				// left.
				transform.Rotate(0, 0, -rotationSpeed * direction.x * Time.deltaTime);
			}

			float magnitude = gameObject.GetComponent<Rigidbody2D>().velocity.magnitude;
			
			// Below a speed of 8 the trail is wiped every frame, so it only shows during fast
			// movement.
			if (magnitude > 8) {
			} else {
				gameObject.GetComponent<TrailRenderer>().Clear();
			}
		}

		private bool GetInput() {
			if (Input.GetMouseButtonDown(0)) {
				return true;
			}
			return false;
		}

		private void Flip() {
			direction = new Vector2((direction.x * (-1f)), 0);
		}

		private bool IsOnGround() {
			hitGround = Physics2D.Raycast(transform.position, -Vector2.up, raycastGroundDistance);
			if (hitGround.collider != null && hitGround.collider.CompareTag(Consts.TAG_GROUND)) {
				return true;
			}
			return false;
		}

		private bool IsHittingWall() {
			hitWall = Physics2D.Raycast(transform.position, direction, raycastWallDistance);
			if (hitWall.collider != null && hitWall.collider.CompareTag(Consts.TAG_WALL)) {
				return true;
			}
			return false;
		}

		private void OnTriggerEnter2D(Collider2D other) {
			if (other.CompareTag(Consts.TAG_SUCCEED)) {
				GameManager.instance.OnSucceed();
                Destroy(other);
            } else if (other.CompareTag(Consts.TAG_TRIGGERSPAWNER)) {
                GameManager.instance.AddPattern();
                Destroy(other);
            } else if (other.CompareTag(Consts.TAG_SPIKE)) {
				GameManager.instance.OnFail(other.gameObject);
			}
		}

		public void SetPause() {
			isPaused = true;
			rb.bodyType = RigidbodyType2D.Static;
		}

		public void Resume() {
			isPaused = false;
			rb.bodyType = RigidbodyType2D.Dynamic;
		}
	}
}
