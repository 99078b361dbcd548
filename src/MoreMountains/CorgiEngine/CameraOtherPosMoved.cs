/*
 * A trigger that briefly points the main camera at Target. It fires when a BOX-tagged object
 * enters (if BoxON) or the Player enters (otherwise), and only if
 * CameraController.CameraMoveOtherPos is not already set. It then sets that flag and calls
 * LookOtherPosition with WaitTime. OneTime limits this to the first firing, and ControllToActived
 * clears OneTime and passes true. With ScriptActive, the collider is disabled in Start, so only
 * ScriptActives can move the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
namespace MoreMountains.CorgiEngine
{
    public class CameraOtherPosMoved : MonoBehaviour
    {
        
        public GameObject Target;

        [Space(10)]
        [Header("Time")]
        public bool OneTime;
        public bool ControllToActived;
        public float WaitTime;

        [Space(10)]
        [Header("Condition")]
        public bool BoxON;
        public bool ScriptActive;
        bool _ScriptActive;

        /// <summary>
        /// Counts firings from CameraFollowTargetPos and ScriptActives together, so either path
        /// uses up a OneTime trigger.
        /// </summary>
        int MovedCount;

        Transform TargetPos;
        CameraController _CameraController;
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision == null)
            {
                return;
            }
            // && binds tighter than ||, so this reads as (BOX and BoxON) or (Player and not
            // BoxON).
            if (collision.tag == "BOX" && BoxON || collision.tag == "Player" && !BoxON)
            {
                if(!_CameraController.CameraMoveOtherPos)
                {
                    CameraFollowTargetPos();
                }
            }
        }
        private void OnTriggerExit2D(Collider2D collision)
        {
            if(collision == null)
            {
                return;
            }
            if (collision.tag == "BOX" && BoxON || collision.tag == "Player" && !BoxON)
            {
                // On exit, the target is reset to Target, undoing any swap made by TargetSwiching.
                _CameraController.ReturnPlayer = false;
                TargetPos = Target.transform;
            }
        }
        // Start is called before the first frame update
        void Start()
        {
            TargetPos = Target.transform;
            // Requires a GameObject named "Main Camera" that has a CameraController.
            _CameraController = GameObject.Find("Main Camera").GetComponent<CameraController>();
            if (ControllToActived)
            {
                OneTime = false;
            }
            if (ScriptActive)
            {
                GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        void CameraFollowTargetPos()
        {
            if (OneTime && MovedCount > 0)
            {
                return;
            }
            _CameraController.CameraMoveOtherPos = true;
            MovedCount++;
            if (ControllToActived)
            {
                _CameraController.LookOtherPosition(WaitTime, TargetPos, true);
            }
            else
            {
                _CameraController.LookOtherPosition(WaitTime, TargetPos, false);
            }
        }
        public void ScriptActives(bool State)
        {
            if (OneTime && MovedCount > 0)
            {
                return;
            }
            _CameraController.CameraMoveOtherPos = true;
            MovedCount++;
            _CameraController.LookOtherPosition(WaitTime, TargetPos, false);
            _ScriptActive = State;
            if (ScriptActive)
            {
                if(_ScriptActive)
                {
                    _CameraController.LookOtherPosition(WaitTime, TargetPos, false);
                }
            }

        }

        /// <summary>
        /// A coroutine that must be started with StartCoroutine. It clears ReturnPlayer and waits
        /// 0.1 s before switching to the new target. The new move is still blocked by OneTime.
        /// </summary>
        public IEnumerator TargetSwiching(Transform temp)
        {
            _CameraController.ReturnPlayer = false;
            yield return new WaitForSeconds(0.1f);
            TargetPos = temp;
            CameraFollowTargetPos();
        }
    }
}
