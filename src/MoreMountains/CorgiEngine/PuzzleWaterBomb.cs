/*
 * Plays a bomb animation chosen by which doors are closed. ActionOn starts a sequence when none is
 * running, and Update fires one animator trigger and points the camera at the bomb. It then waits
 * for the animation to finish before turning the animator off and putting the bomb back. DoorOpens
 * records each door's flag by index, and those flags pick the trigger.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleWaterBomb : MonoBehaviour {

    public GameObject[] Wall = new GameObject[4];
    public GameObject Bomb;
    public bool[] DoorClosed = new bool[3];
    public Animator _Animator;
    private Vector3 BiganPos;
    private bool action;
    private bool CanAction;
    private CameraController _CameraController;
    private float WaitTime = 1;
    private bool ReturnCamera;
    private int i;
	// Use this for initialization
	void Start () {
        // The bomb's starting position, which it is put back to after each sequence.
        BiganPos = Bomb.transform.position;
        // Needs an object named "Main Camera" that carries a CameraController.
        _CameraController = GameObject.Find("Main Camera").GetComponent<CameraController>();
        // Every door starts open, whatever the inspector holds.
        for (i = 0; i < DoorClosed.Length; i++)
        {
            DoorClosed[i] = false;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (CanAction)
        {
            // action is cleared right after a trigger is set, so each sequence sets one trigger.
            // The first open door wins: with door 0 closed and door 1 open it picks "Bomb2", and
            // with all three closed, "Bomb4".
            if (action)
            {
                Bomb.transform.localScale = new Vector2(1, 1);
                if (!DoorClosed[0])
                {
                    _Animator.enabled = true;
                    _Animator.SetTrigger("Bomb1");
                    action = false;
                    _CameraController.CameraMoveOtherPos = true;
                    _CameraController.LookOtherPosition(1, Bomb.transform, true);

                }
                else if (!DoorClosed[1])
                {
                    _Animator.enabled = true;
                    _Animator.SetTrigger("Bomb2");
                    action = false;
                    _CameraController.CameraMoveOtherPos = true;
                    _CameraController.LookOtherPosition(1, Bomb.transform, true);
                }
                else if (!DoorClosed[2])
                {
                    _Animator.enabled = true;
                    _Animator.SetTrigger("Bomb3");
                    action = false;
                    _CameraController.CameraMoveOtherPos = true;
                    _CameraController.LookOtherPosition(1, Bomb.transform, true);
                }
                else if (DoorClosed[0] && DoorClosed[1] && DoorClosed[2])
                {
                    _Animator.enabled = true;
                    _Animator.SetTrigger("Bomb4");
                    action = false;
                    _CameraController.CameraMoveOtherPos = true;
                    _CameraController.LookOtherPosition(1, Bomb.transform, true);
                }
            }
            // Waits at least one second, then finishes on the first frame the current animator
            // state has played through once (normalizedTime >= 1).
            WaitTime -= Time.deltaTime;
            if (WaitTime < 0)
            {
                ReturnCamera = true;
                if (_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    WaitTime = 1;
                    ReturnCamera = false;
                    _CameraController.ReturnPlayer = false;
                    CanAction = false;
                    _Animator.enabled = false;
                    Bomb.transform.position = BiganPos;
                }
            }
        }
    }

    public void DoorOpens(string count, bool state)
    {
        // count is a door index passed as text, "0" to "2", and state true marks that door closed.
        DoorClosed[int.Parse(count)] = state;
    }
       
    public void ActionOn(bool state)
    {
        // Calls during a running sequence are ignored; state false runs only the wait-and-reset
        // part, with no trigger.
        if (!CanAction)
        {
            CanAction = true;
            action = state;
        }
    }
}
}
