/*
 * Lets a button pick a lotto ball and plays a sound after a delay. BallButtonOn arms the
 * selection. The next soap-tagged collider entering the trigger becomes the ball, and Update calls
 * its SelectBall once. The number arrays are only stored here.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class PuzzleLotto : MonoBehaviour
{
    private int[] AnswerNumber = new int[6];

    private int[] CheckNumber = new int[6];

    private GameObject Ball;

    private bool BallSelect;

    private float BallSoundDelay = 1.2f;
    private bool BallSound;
    void Update()
    {
        if(BallSelect)
        {
            // Stays armed across frames until a ball is found.
            if(Ball==null)
            {
                return;
            }

            Ball.GetComponent<LottoBall>().SelectBall();

            BallSelect = false;
        }

        if(BallSound)
        {
            BallSoundDelay -= Time.deltaTime;

            if(BallSoundDelay<0)
            {
                // The first delay is 1.2 s, but the refill is 1.4 s, so later presses wait longer.
                BallSoundDelay = 1.4f;
                BallSound = false;

                GetComponent<SoundClip>().SetSoundOn();
            }
        }
    }
    public void BallButtonOn()
    {
        // Presses are ignored until the pending sound has played.
        if(BallSound)
        {
            return;
        }    
        Ball = null;

        BallSelect = true;
        BallSound = true;
    }
    public void AnswerNumberOn(int count,int temp)
    {
        // count indexes a six-slot array, so it must be 0–5.
        AnswerNumber[count] = temp;
    }
    public void NumberCheck(int count,int Number)
    {
        CheckNumber[count] = Number;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision==null)
        {
            return;
        }

        if(BallSelect)
        {    
            if(collision.tag== "soap")
            {
                Ball = collision.gameObject;
            }
        }
        
    }
}
