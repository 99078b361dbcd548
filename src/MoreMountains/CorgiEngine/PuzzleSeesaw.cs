/*
 * Spawns a Killer prefab at KillerInstancePos on the first frame and then every 10 seconds. While
 * JumpCoundition and Jumped are both set through the two public setters, it shows _AngleJump for
 * 0.3 seconds, then hides it and clears Jumped.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleSeesaw : MonoBehaviour {

    public GameObject Killer;
    public Transform KillerInstancePos;
    public GameObject _AngleJump;
    public bool JumpCoundition;
    public bool Jumped;
    private GameObject _Killer;
    private float Delay;
    private float JumpedOnDelay = 0.3f;


    // Update is called once per frame
    void Update () {
        // Delay starts at 0, so the first spawn happens on the first frame.
        Delay -= Time.deltaTime;
        if (Delay < 0)
        {
            Delay = 10;
            _Killer = Instantiate(Killer, KillerInstancePos.position, Quaternion.identity);
        }

        if (JumpCoundition)
        {
            if (Jumped)
            {
                JumpedOnDelay -= Time.deltaTime;
                _AngleJump.SetActive(true);
                if(JumpedOnDelay < 0)
                {
                    Jumped = false;
                    JumpedOnDelay = 0.3f;
                    _AngleJump.SetActive(false);
                }
            }
        }
	}

    public void JumpCounditionOn(bool state)
    {
        JumpCoundition = state;
    }

    public void JumpOn(bool state)
    {
        Jumped = state;
    }
}
}
