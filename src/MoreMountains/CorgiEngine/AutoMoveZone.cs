/*
 * A trigger zone that pushes the object named "Pomme" sideways while the player stays inside it.
 * OnTriggerStay2D sets Moved, and Update then ramps DiretionPower and feeds it each frame to the
 * controller's AddHorizontalForce. Leaving the zone or calling Initialization zeroes both the ramp
 * and the force. An optional AutoRotate is switched on while this object's BoxCollider2D is
 * enabled. It is switched off once the collider has been disabled for 1.5 s in total.
 */
using UnityEngine;
using Facebook.Unity;
namespace MoreMountains.CorgiEngine
{
    public class AutoMoveZone : MonoBehaviour
    {
        CorgiController controller;
        public float DiretionMaxPower;
        float DiretionPower;
        bool Moved = false;

        float WaitTime = 1.5f;
        public AutoRotate _AutoRotate;
        void Start()
        {
            if (_AutoRotate != null)
            {
                _AutoRotate.ScriptOn(true);
            }
            // A GameObject named "Pomme" with a CorgiController must exist when Start runs.
            controller = GameObject.Find("Pomme").GetComponent<CorgiController>();
        }
        void Update()
        {
            if (Moved)
            {
                // The magnitude is checked before it is added to, so the ramp stops at about ±1.
                // For example, with DiretionMaxPower 2 it reaches 1 after 0.5 s. A negative
                // DiretionMaxPower ramps toward -1 and pushes the other way.
                if (Mathf.Abs(DiretionPower) < 1)
                {
                    DiretionPower += Time.deltaTime * DiretionMaxPower;
                }
                controller.AddHorizontalForce(DiretionPower);
            }
            if (_AutoRotate != null)
            {
                if (!GetComponent<BoxCollider2D>().isActiveAndEnabled)
                {
                    // WaitTime is never restored, so after the first 1.5 s, a later disable
                    // switches AutoRotate off at once.
                    WaitTime -= Time.deltaTime;
                    if (WaitTime > 0)
                    {
                        return;
                    }
                    _AutoRotate.ScriptOn(false);
                }
                else
                {
                    _AutoRotate.ScriptOn(true);
                }
            }
        }
        private void OnTriggerStay2D(Collider2D collision)
        {

            if (collision == null)
            {
                return;
            }
            if (collision.tag == "Player")
            {
                if (controller == null)
                {
                    return;
                }
                Moved = true;
            }
        }
        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            if (collision.tag == "Player")
            {
                if (controller == null)
                {
                    return;
                }
                Moved = false;
                DiretionPower = 0;
                controller.AddHorizontalForce(0);
            }
        }
        public void Initialization()
        {
            if (controller == null)
            {
                return;
            }
            Moved = false;
            DiretionPower = 0;
            controller.AddHorizontalForce(0);

        }
    }
}
