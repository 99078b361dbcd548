/*
 * Drives a ski-jump slope. While the player is in the trigger and facing left, speed builds up and
 * pushes them left, with flipping turned off. Leaving the trigger launches them upward by an
 * amount tied to that speed. A weaker leftward push then continues each frame until EndGame clears
 * it.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleSkiJump : MonoBehaviour {

    private Character _Character;
    private CorgiController _controller;
    private bool PlayerOn;
    private float Speed;
    private bool JumpOn;

    // Use this for initialization
    void Start () {
		
	}

    LayerMask IsPlatpomeMask()
    {
        return 1445120;
    }
	// Update is called once per frame
	void Update () {
        if (PlayerOn)
        {
            if (!_Character.IsFacingRight)
            {
                // Speed grows by one per second of left-facing time; only EndGame resets it, not
                // entering the trigger.
                Speed += Time.deltaTime;
            _Character.FlipOnDirectionChange = false;
            _controller.SetHorizontalForce(-Speed);
            }   
        }

        if (JumpOn)
        {
            _controller.SetHorizontalForce(-Speed * 0.7f);
        }
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision == null)
        {
            return;
        }
        if(collision.tag == "Player")
        {
            _Character = collision.GetComponent<Character>();
            _controller = collision.GetComponent<CorgiController>();
            PlayerOn = true;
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
            if(!PlayerOn)
            {
                return;
            }
            PlayerOn = false;
            JumpOn = true;
            _Character.FlipOnDirectionChange = true;
            

            // The upward launch is sqrt(Speed * 0.5 * |gravity|); for example, Speed 2 and gravity
            // -30 give sqrt(30), about 5.5.
            _controller.SetVerticalForce(Mathf.Sqrt(Speed * 0.5f * Mathf.Abs(_controller.Parameters.Gravity)));

        }
    }

    public void EndGame()
    {
        JumpOn = false;
        Speed = 0;
    }
}
}
