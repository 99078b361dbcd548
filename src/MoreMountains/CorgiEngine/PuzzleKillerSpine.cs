/*
 * Moves a set of spine objects toward this object's position once a Player-tagged collider enters
 * the trigger, and Initialization can put them back where they started.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine {
    public class PuzzleKillerSpine : MonoBehaviour {
        public GameObject[] Spine;
        public CheckPoint _CheckPoint;
        public bool FallowPlayer;
        public float speed = 1.0f;

        /// <summary>
        /// Starting positions recorded in Start, which Initialization uses to put the spines back.
        /// </summary>
        private Vector3[] Pos;
        private Vector3 TargetPos;
        private bool start;
        private int i;

        private void Start() {
            Pos = new Vector3[Spine.Length];
            for (i = 0; i < Spine.Length; i++) {
                Pos[i] = Spine[i].transform.position;
            }
            TargetPos = new Vector3(transform.position.x, transform.position.y, -0.8f);
        }

        public void Initialization() {
            // Skipped while the checkpoint reports the player, so in that case the spines keep
            // their positions and keep moving.
            if (_CheckPoint.CheckPointPlayer) {
                return;
            }
            for (i = 0; i < Spine.Length; i++) {
                Spine[i].transform.position = Pos[i];
            }
            start = false;
        }

        private void Update() {
            if (start) {
                // Each spine moves 0.5 × speed units per second; at speed 1, a spine 3 units away
                // arrives in 6 s.
                var step = Time.deltaTime * 0.5f * speed;
                for (i = 0; i < Spine.Length; i++) {
                    Spine[i].transform.position = Vector2.MoveTowards(Spine[i].transform.position, TargetPos, step);
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D collision) {
            if (collision == null) {
                return;
            }
            if (collision.tag == "Player") {
                start = true;
            }
        }
    }
}
