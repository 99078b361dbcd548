/*
 * Runs a stopwatch challenge that works only while the player is inside the trigger. TimerOn(true)
 * lets time run, and TimerOn(false) asks the next Update to judge and show the result. A stop
 * strictly between Mintime and Maxtime sets GameEnd, which freezes the puzzle and lets the
 * platform move. Any stop is shown as three digit sprites.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleTimerStoper : MonoBehaviour {
    public SpriteRenderer[] _SpriteRenderer = new SpriteRenderer[3];
    public Sprite[] _Sprite = new Sprite[10];
    public MovingPlatform _MovingPlatform;
    public float Mintime;
    public float Maxtime;
    private bool GameoStart = false;
    private bool GameEnd = false;
    private bool CheckTime = false;
    private bool TimerStart = false;
    private float _time;
    private int i;
    // Use this for initialization
    void Start () {
        for (i = 0; i < _SpriteRenderer.Length; i++)
        {
            _SpriteRenderer[i].sprite = _Sprite[0];
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing runs while the player is outside, so a pending stop is judged only after they
        // come back in.
        if (!GameoStart)
            return;

        if (GameEnd)
            return;

        if (TimerStart)
        {
           
            _time += Time.deltaTime;
            // The running time wraps back to 0 after 10 seconds, keeping it within a single
            // seconds digit.
            if (_time > 10)
            {
                _time = 0;
            }
            GetComponent<SoundClip>().SetSoundOn();
        }
        else if (!TimerStart)
        {
            if(CheckTime)
            {
                if (_time > Mintime && _time < Maxtime)
                {
                    GameEnd = true;
                    _MovingPlatform.SetMovementAuthorization(true);
                }
                // Rounds to hundredths, and the cut to four characters drops any extra float
                // digits. For example, 3.468 gives "3.47", read as 3, 4 and 7; "3.5" has no fourth
                // character, so hundredths is 0.
                string Check = (Mathf.Round(_time * 100f) * 0.01f).ToString();

                if(Check.Length > 4)
                {
                    Check = Check.Substring(0, 4);
                }
                int seconds = int.Parse(Check.Substring(0, 1));
                int tenths;
                if (Check.Length < 3)
                    tenths = 0;
                else
                tenths = int.Parse(Check.Substring(2, 1));
                int hundredths;
                if (Check.Length < 4)
                    hundredths = 0;
                else
                hundredths = int.Parse(Check.Substring(3, 1));
                _SpriteRenderer[0].sprite = _Sprite[seconds];
                _SpriteRenderer[1].sprite = _Sprite[tenths];
                _SpriteRenderer[2].sprite = _Sprite[hundredths];
                CheckTime = false;
            }
            // While stopped, time is zeroed every frame, so each run starts from 0.
            _time = 0;
        }
    }

    public void TimerOn(bool state)
    {
        TimerStart = state;
        if(!TimerStart)
        {
            CheckTime = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null)
        {
            return;
        }
        if (collision.tag == "Player")
        {
            GameoStart = true;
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
            GameoStart = false;
        }
    }
}
}
