/*
 * A ball in the lotto drum. Without a Rigidbody2D it is steered toward a jittered point near
 * target with growing speed. Within 1.4 units it drifts on a direction whose y falls over time, so
 * it keeps circling the target. SelectBall moves it to SelectPos and gives it a Rigidbody2D with
 * low gravity; after that, Update stops steering and physics takes over.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class LottoBall : MonoBehaviour
    {
        public PuzzleLotto _PuzzleLotto;
        public Transform target;
        public Vector3 direction;
        public float velocity;
        public float default_velocity;
        public float accelaration;

        public Vector3 default_direction;
        public GameObject SelectPos;
        bool SelectOn;

        void Start()
        {
            // Each ball starts with its own random drift direction.
            default_direction.x = Random.Range(-1f, 1f);
            default_direction.y = Random.Range(-1f, 1f);
            accelaration = 0.1f;

            default_velocity = 0.1f;
        }

        void Update()
        {
            if(SelectOn == true) {
                transform.position = SelectPos.transform.position;
                // Adding the body ends the custom movement, because the check below returns early
                // from every later frame.
                gameObject.AddComponent<Rigidbody2D>();
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.2f; 
                SelectOn = false;
            }
            if(gameObject.GetComponent<Rigidbody2D>() != null) {
                return;
            }
            float distance = Vector3.Distance(target.position, transform.position);

            // Far away, the ball heads toward the target and picks a new drift whose y is between
            // -0.5 and 1, for the next time it comes near.
            if(distance > 1.4f) {
                MoveToTarget();
                default_direction = direction;
                default_direction.y = Random.Range(-0.5f, 1f);
            }else {
                // Drift y drops by 1 per second and velocity resets, so the ball sinks away and
                // starts its next approach slowly.
                default_direction.y -= Time.deltaTime;
                velocity = 0;
                this.transform.position = new Vector3(transform.position.x + default_direction.x * default_velocity, transform.position.y + default_direction.y * default_velocity, transform.position.z);
            }
        }

        public void MoveToTarget() {
            // A random horizontal offset of up to 1 unit each frame makes the heading wobble
            // around the target.
            float X = Random.Range(-1f, 1f);

            this.direction = (new Vector3(target.position.x + X , target.position.y , target.position.z ) - transform.position).normalized;

            // Velocity grows by accelaration per second but is applied as a per-frame step, so the
            // distance covered depends on frame rate.
            this.velocity = this.velocity + this.accelaration * Time.deltaTime;

            this.transform.position = new Vector3(transform.position.x + direction.x * this.velocity, transform.position.y + direction.y * this.velocity, transform.position.z);
        }

        public void SelectBall() {
            SelectOn = true;
        }
    }
}
