/*
 * Runs a clock safe. Until it is solved, each frame shows the current 12-hour time as six digit
 * sprites and checks three wheels against the hour, minute and second hand angles. When all three
 * match in the same frame, the puzzle clears once: the platform may move, the listed polygon
 * colliders turn off, the teleport turns on and a sound plays. After that, Update only raises
 * GoldSafer.
 */
using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleSafeGold : MonoBehaviour {

    public bool[] answerNumber = new bool[3];
    public GameObject GoldSafer;
    public Sprite[] CountIMG = new Sprite[10];
    public SpriteRenderer[] _SpriteRenderer = new SpriteRenderer[6];
    public GameObject[] WheelObject = new GameObject[3];
    public BoxCollider2D Teleport;
    public MovingPlatform _MovingPlatform;
    public PolygonCollider2D[] _PolygonCollider2D;
    private float GoldSaferUpSpeed = 1;
    private int[] DeviceTime = new int[6];
    private string[] TimeCheck = new string[6];
    private float time;
    private bool Clear;
    private int i;
	// Use this for initialization
	void Start () {
        // The teleport stays off until the safe is solved.
        Teleport.enabled = false;
    }

    // Update is called once per frame
    void Update () {
		if(Clear)
        {
            time += Time.deltaTime;

            // time counts from the solving frame, and the safe rises only between 2 and 3 seconds,
            // about one unit at GoldSaferUpSpeed 1.
            if(time > 2 && time < 3)
            GoldSafer.transform.Translate(Vector2.up * GoldSaferUpSpeed * Time.deltaTime);
        }

        else
        {
            if (!answerNumber[0] || !answerNumber[1] || !answerNumber[2])
            {
                // Each two-digit field is split into single characters; every digit 0-9 then
                // indexes CountIMG, which needs ten sprites.
                TimeCheck[0] = DateTime.Now.ToString("hh").Substring(0, 1);
                TimeCheck[1] = DateTime.Now.ToString("hh").Substring(1, 1);

                TimeCheck[2] = DateTime.Now.ToString("mm").Substring(0, 1);
                TimeCheck[3] = DateTime.Now.ToString("mm").Substring(1, 1);

                TimeCheck[4] = DateTime.Now.ToString("ss").Substring(0, 1);
                TimeCheck[5] = DateTime.Now.ToString("ss").Substring(1, 1);

                for (i = 0; i < DeviceTime.Length; i++)
                {
                    DeviceTime[i] = int.Parse(TimeCheck[i]);
                    _SpriteRenderer[i].sprite = CountIMG[DeviceTime[i]];
                }
                // The hour hand angle is hours times 30, so 3 o'clock gives 90 and 12 gives 360,
                // which DeltaAngle treats as 0.
                int hTime = int.Parse(DateTime.Now.ToString("hh")) * 30;
                // eulerAngles.z lies in [0, 360), so this turns a clockwise wheel into a positive
                // dial angle: z of 270 gives 90, and z of 0 gives 360.
                float hAngle = Mathf.Abs(WheelObject[0].transform.eulerAngles.z - 360);
                // Minutes and seconds use 6 degrees each, so 15 gives 90.
                int mTime = int.Parse(DateTime.Now.ToString("mm")) * 6;
                float mAngle = Mathf.Abs(WheelObject[1].transform.eulerAngles.z - 360);
                int sTime = int.Parse(DateTime.Now.ToString("ss")) * 6;
                float sAngle = Mathf.Abs(WheelObject[2].transform.eulerAngles.z - 360);

                // Bounds are exclusive, so each wheel must be within strictly less than 5 degrees,
                // either way round the dial.
                if (Mathf.Abs(Mathf.DeltaAngle(hTime, hAngle)) < 5)
                {
                    answerNumber[0] = true;
                }
                else
                {
                    answerNumber[0] = false;
                }

                if (Mathf.Abs(Mathf.DeltaAngle(mTime, mAngle)) < 5)
                {
                    answerNumber[1] = true;
                }
                else
                {
                    answerNumber[1] = false;
                }

                if (Mathf.Abs(Mathf.DeltaAngle(sTime, sAngle)) < 5)
                {
                    answerNumber[2] = true;
                }
                else
                {
                    answerNumber[2] = false;
                }
            }
            // Setting Clear stops the else branch, so this block runs a single time.
            if (answerNumber[0] && answerNumber[1] && answerNumber[2])
            {
                _MovingPlatform.SetMovementAuthorization(true);
                for(i=0;i< _PolygonCollider2D.Length; i++)
                {
                    _PolygonCollider2D[i].enabled = false;
                }
                Teleport.enabled = true;
                Clear = true;
                GetComponent<SoundClip>().SetSoundOn();
            }

        }
    }
}
}
