/*
 * Draws a laser from this object straight up with a LineRenderer and bounces it off a chain of
 * mirrors, coloured by which of three colour buttons are on. Each frame it rebuilds the line: a
 * first ray upward, then for each mirror reached a reflection about that mirror's up vector, found
 * with two raycasts. When a segment ends on a MIRRORGOAL named Magenta, Yellow or White while
 * exactly the matching colours are on, that goal is cleared once: its AutoRotate spins, its
 * platform may move and its camera move starts. ButtonColorOn sets colours from the buttons;
 * PuzzleReset turns them off.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleColorLazer : MonoBehaviour
    {
        /// <summary>
        /// Target[0] must be the first mirror above the emitter; later slots are filled at run time
        /// as the beam reaches mirrors.
        /// </summary>
        public GameObject[] Target;
        public CTriggerButton[] _CTriggerButton = new CTriggerButton[3];
        public AutoRotate[] _AutoRotate = new AutoRotate[3];

        LineRenderer _LineRenderer;
        public Material[] _Material = new Material[8];

        /// <summary>
        /// Index 0, 1 and 2 of Clear, _AutoRotate, _MovingPlatform and _CameraOtherPosMoved belong
        /// to the Magenta, Yellow and White goals.
        /// </summary>
        bool[] ColorOn = new bool[3];
        bool[] Clear = new bool[3];

        Vector3 RotationSpeed;

        Vector2[] TargetDirection;

        /// <summary>
        /// Set to i+1 whenever segment i ends on a mirror; the loop follows reflections only up to
        /// this index.
        /// </summary>
        int LineInt;
        int i;

        public MovingPlatform[] _MovingPlatform = new MovingPlatform[3];
        public CameraOtherPosMoved[] _CameraOtherPosMoved = new CameraOtherPosMoved[3];
        // Start is called before the first frame update
        void Start()
        {
            _LineRenderer = transform.Find("Line").gameObject.GetComponent<LineRenderer>();
            TargetDirection = new Vector2[Target.Length];
            RotationSpeed = new Vector3(0, 0, -30);

            _LineRenderer.positionCount = 2;
            // Point 0 stays where the emitter was at Start.
            _LineRenderer.SetPosition(0, transform.position);
        }

        // Update is called once per frame
        void Update()
        {
            // No colour uses _Material[0], colours 0, 1 and 2 alone use 1, 2 and 3, the pairs 0+1,
            // 0+2 and 1+2 use 4, 5 and 6, and all three use 7; the combinations exclude one
            // another, so exactly one assignment applies.
            if(!ColorOn[0] && !ColorOn[1] && !ColorOn[2])
            {
                _LineRenderer.material = _Material[0];
            }
            else if (ColorOn[0] && !ColorOn[1] && !ColorOn[2])
            {
                _LineRenderer.material = _Material[1];
            }
            else if (!ColorOn[0] && ColorOn[1] && !ColorOn[2])
            {
                _LineRenderer.material = _Material[2];
            }
            else if (!ColorOn[0] && !ColorOn[1] && ColorOn[2])
            {
                _LineRenderer.material = _Material[3];
            }
            if (ColorOn[0] && ColorOn[1] && !ColorOn[2])
            {
                _LineRenderer.material = _Material[4];
            }
            if (ColorOn[0] && !ColorOn[1] && ColorOn[2])
            {
                _LineRenderer.material = _Material[5];
            }
            if (!ColorOn[0] && ColorOn[1] && ColorOn[2])
            {
                _LineRenderer.material = _Material[6];
            }
            if (ColorOn[0] && ColorOn[1] && ColorOn[2])
            {
                _LineRenderer.material = _Material[7];
            }


            Vector2 PosA = new Vector2(transform.position.x, transform.position.y + 0.5f);
            // The first ray starts half a unit above the emitter and reaches 10 units up; with no
            // hit the line keeps last frame's points.
            RaycastHit2D hit = Physics2D.Raycast(PosA, Vector2.up, 10f, IsPlatpomeMask());
            Debug.DrawLine(PosA, hit.point, Color.white, 0.5f);
            if (hit.collider == null) return;

            _LineRenderer.positionCount = 2;
            _LineRenderer.SetPosition(1, hit.point);

            for (i = 0; i < Target.Length; i++)
            {
                // Stop at the first mirror not yet reached; iteration i reflects the segment that
                // ends at point i+1 off Target[i].
                if (LineInt < i) return;
                TargetDirection[i] = Target[i].transform.up;
                var direction = _LineRenderer.GetPosition(i + 1) - _LineRenderer.GetPosition(i);
                // Reflect mirrors the incoming direction about the mirror's up axis: a beam going
                // straight up, off a mirror whose up is (-0.707, 0.707), leaves as (1, 0).
                var reflectedDir = Vector2.Reflect(direction, TargetDirection[i]);

                // The reflected ray must first meet something on layer 28 within 10 units; a
                // second ray from that point with the main mask gives the segment's end.
                RaycastHit2D hit2 = Physics2D.Raycast(_LineRenderer.GetPosition(i + 1), reflectedDir, 10f, 1 << 28);
                if (hit2.collider == null) return;

                RaycastHit2D hit3 = Physics2D.Raycast(hit2.point, reflectedDir, 10f, IsPlatpomeMask());
                Debug.DrawLine(_LineRenderer.GetPosition(i + 1), hit3.point, Color.white);
                if (hit3.collider == null) return;
                // positionCount becomes i+3, dropping any points beyond this segment, so a shorter
                // chain than last frame is drawn short.
                _LineRenderer.positionCount = i + 3;
                _LineRenderer.SetPosition(i + 2, hit3.point);

                if (hit3.collider.tag == "MIRRORGOAL")
                {
                    if (hit3.collider.name == "Magenta")
                    {
                        // Magenta needs colours 0 and 2 without 1; Clear[0] makes the reward run
                        // once.
                        if (!Clear[0] && ColorOn[0] && ColorOn[2] && !ColorOn[1])
                        {
                            _AutoRotate[0].RotationSpeed = RotationSpeed;
                            if(_AutoRotate[0].GetComponent<SoundClip>() != null)
                                _AutoRotate[0].GetComponent<SoundClip>()._Dist = 3;
                            Clear[0] = true;
                            _MovingPlatform[0].SetMovementAuthorization(true);
                            _CameraOtherPosMoved[0].ScriptActives(true);
                        }
                    }
                    if (hit3.collider.name == "Yellow")
                    {
                        if (!Clear[1] && ColorOn[0] && ColorOn[1] && !ColorOn[2])
                        {
                            _AutoRotate[1].RotationSpeed = RotationSpeed;
                            if (_AutoRotate[1].GetComponent<SoundClip>() != null)
                                _AutoRotate[1].GetComponent<SoundClip>()._Dist = 3;
                            Clear[1] = true;
                            _MovingPlatform[1].SetMovementAuthorization(true);
                            _CameraOtherPosMoved[1].ScriptActives(true);
                        }
                    }
                    if (hit3.collider.name == "White")
                    {
                        if (!Clear[2] && ColorOn[0] && ColorOn[1] && ColorOn[2])
                        {
                            _AutoRotate[2].RotationSpeed = RotationSpeed;
                            if(_AutoRotate[2].GetComponent<SoundClip>() != null)
                                _AutoRotate[2].GetComponent<SoundClip>()._Dist = 3;
                            Clear[2] = true;
                            _MovingPlatform[2].SetMovementAuthorization(true);
                            _CameraOtherPosMoved[2].ScriptActives(true);
                        }
                    }
                }

                // A segment that ends on a Mirror extends the chain: the mirror becomes
                // Target[i+1] and is reflected off in the same frame.
                if (hit3.collider.name == "Mirror")
                {
                    LineInt = i + 1;
                    Target[i + 1] = hit3.collider.gameObject;
                }
            }
        }

        LayerMask IsPlatpomeMask()
        {
            return 135661824;
        }

        public void ButtonColorOn(int name, bool state)
        {
            // name is the colour index 0 to 2; any other value throws.
            ColorOn[name] = state;
        }

        /// <summary>
        /// Only the colours and buttons are reset; cleared goals stay cleared.
        /// </summary>
        public void PuzzleReset()
        {
            for(i = 0; i < ColorOn.Length; i++)
            {
                ColorOn[i] = false;
                _CTriggerButton[i].Initialization();
            }
        }
    }
}
