/*
 * Runs a five-button gear puzzle. ButtonActive toggles buttons from an underscore-separated index
 * list. Each frame, Process slides each gear down toward GearOnPos or up toward GearOffPos and
 * mirrors the state onto its button. Gears spin only as an unbroken chain from button 0 outward,
 * in alternating directions. When all five are on, it once lets the ladder move, starts the camera
 * move and spins the sixth gear; PuzzleReset clears the buttons unless the puzzle is solved.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleButton : MonoBehaviour
    {
        /// <summary>
        /// Button, Gear and ButtonOn share indices, so ButtonOn and Gear need at least
        /// Button.Length entries, and Gear also needs a sixth entry for Gear[5].
        /// </summary>
        public CTriggerButton[] Button = new CTriggerButton[5];
        public GameObject[] Gear = new GameObject[6];
        public bool[] ButtonOn = new bool[5];

        public MovingPlatform ladder;

        public CameraOtherPosMoved _CameraOtherPosMoved;

        public Transform GearOnPos;
        public Transform GearOffPos;

        bool Clear;

        int i;
        int h;

        // Start is called before the first frame update
        void Start()
        {
            for (i = 0; i < ButtonOn.Length; i++)
                ButtonOn[i] = false;
        }

        // Update is called once per frame
        void Update()
        {
            Process();
        }

        void Process()
        {
            for(i = 0; i < Button.Length; i++)
            {
                if (ButtonOn[i])
                {
                    Button[i].ButtonDownOn = true;
                    Button[i].ButtonUpOn = false;
                    // Gears move one unit per second and stop once past the target height, so they
                    // can settle up to one frame's step beyond it.
                    if (Gear[i].transform.position.y > GearOnPos.position.y)
                    {
                        Gear[i].transform.Translate(Vector2.down * Time.deltaTime);
                    }
                }
                else
                {
                    Button[i].ButtonDownOn = false;
                    Button[i].ButtonUpOn = true;
                    if (Gear[i].transform.position.y < GearOffPos.position.y)
                    {
                        Gear[i].transform.Translate(Vector2.up * Time.deltaTime);
                    }
                }
            }
            // p flips sign for each consecutive on button, so neighbouring gears turn opposite
            // ways: button 0 gets -60, button 1 gets 60, button 2 gets -60.
            int p = 60;
            for (i = 0; i < Button.Length; i++)
            {
                if (ButtonOn[i])
                {
                    p *= -1;
                    Gear[i].transform.Find("Gear").GetComponent<AutoRotate>().RotationSpeed = new Vector3(0, 0, p);

                    Gear[i].GetComponent<SoundClip>().SetSoundOn();
                }
                else
                {
                    // The first off button stops its own gear and every later one, then returns,
                    // so the clear check below is reached only when every button is on.
                    for(h = i; h < Button.Length; h++)
                    {
                        Gear[h].transform.Find("Gear").GetComponent<AutoRotate>().RotationSpeed = new Vector3(0, 0, 0);
                    }
                    return;
                }
            }
            // Clear makes the win actions run once.
            if (Clear) return;
            if(ButtonOn[0] && ButtonOn[1] && ButtonOn[2] && ButtonOn[3] && ButtonOn[4])
            {
                Clear = true;
                ladder.SetMovementAuthorization(true);
                _CameraOtherPosMoved.ScriptActives(true);

                Gear[5].GetComponent<AutoRotate>().RotationSpeed = new Vector3(0, 0, 30);
                Gear[5].GetComponent<SoundClip>().SetSoundOn();
            }
        }

        public void ButtonActive(string temp)
        {
            // Each part of temp flips one button: "1_3" toggles buttons 1 and 3; a part that is
            // not a number, or is out of range, throws.
            string[] list = temp.Split('_');

            for(i = 0; i < list.Length; i++)
            {
                if (ButtonOn[int.Parse(list[i])])
                    ButtonOn[int.Parse(list[i])] = false;
                else
                    ButtonOn[int.Parse(list[i])] = true;
            }
        }

        public void PuzzleReset()
        {
            // A solved puzzle is left as it is; otherwise both button flags are cleared and the
            // gears stop, and the next Process sets ButtonUpOn again.
            if (ButtonOn[0] && ButtonOn[1] && ButtonOn[2] && ButtonOn[3] && ButtonOn[4]) return;
            for(i = 0; i < ButtonOn.Length; i++)
            {
                ButtonOn[i] = false;
                Button[i].ButtonDownOn = false;
                Button[i].ButtonUpOn = false;
                Gear[i].transform.Find("Gear").GetComponent<AutoRotate>().RotationSpeed = new Vector3(0, 0, 0);
            }
        }
    }
}
