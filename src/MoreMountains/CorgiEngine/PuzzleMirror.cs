/*
 * Traces a light beam that starts straight up from this object and bounces between mirrors,
 * drawing the path with a LineRenderer. Each Update rebuilds the beam. Every reflection adds one
 * point to the line. Hitting a MIRRORGOAL collider switches on water or a platform. Hitting a
 * collider named Mirror sets the next Target entry, so the loop can reflect off that mirror in its
 * next pass.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleMirror : MonoBehaviour
    {
        public GameObject[] Target;
        public GameObject ChangeWater;

        public MovingPlatform _MovingPlatform;

        private int LineInt;

        private LineRenderer _LineRenderer;

        private Vector2[] TargetDirection;

        private int i;

        // Start is called before the first frame update
        void Start()
        {
            _LineRenderer = transform.Find("Line").gameObject.GetComponent<LineRenderer>();
            TargetDirection = new Vector2[Target.Length];

            _LineRenderer.positionCount = 2;
            // Point 0 is only set here, so later movement of this object does not move the start
            // of the line.
            _LineRenderer.SetPosition(0, this.transform.position);
        }

        // Update is called once per frame
        void Update()
        {
            // The first cast starts 0.5 above the pivot and reaches at most 10 units.
            Vector2 start = new Vector2(transform.position.x, transform.position.y + 0.5f);

            RaycastHit2D hit = Physics2D.Raycast(start, Vector2.up, 10.0f, IsPlatpomeMask());

            Debug.DrawLine(start, hit.point, Color.white, 0.5f);

            if(hit.collider == null)
            {
                return;
            }    

            // Shrinks the line back to two points every frame, so segments from an earlier, longer
            // path drop off.
            _LineRenderer.positionCount = 2;
            _LineRenderer.SetPosition(1, hit.point);

            // Each pass reflects off Target[i], but LineInt only lets the loop go as far as the
            // mirrors reached so far in this frame.
            LineInt = 0;
            for(i=0; i< Target.Length; i++)
            {
                if (LineInt < i)
                {
                    return;
                }
                   
                TargetDirection[i] = Target[i].transform.up;

                // The incoming direction is the last drawn segment. For i = 0 it runs from the
                // start point to the first hit.
                var incoming = _LineRenderer.GetPosition(i+1) - _LineRenderer.GetPosition(i);
                // Reflects about the mirror's local up axis, so a mirror's rotation sets the
                // bounce angle.
                var newDir = Vector3.Reflect(incoming, TargetDirection[i]);

               

                // Only layer 28 counts here, and this cast must hit for the beam to go on. Its hit
                // point is where the next cast starts.
                var direction = Physics2D.Raycast(_LineRenderer.GetPosition(i+1), newDir, 10f, 1 << 28);

                if(direction.collider ==null)
                {
                    return;
                }    

                RaycastHit2D next = Physics2D.Raycast(direction.point, newDir, 10.0f, IsPlatpomeMask());

                Debug.DrawLine(_LineRenderer.GetPosition(i+1), next.point, Color.white);

                if (next.collider ==null)
                {
                    return;
                }

                // Each reflection adds one point: after the first mirror (i = 0) the line has 3
                // points.
                _LineRenderer.positionCount = i + 3;
                _LineRenderer.SetPosition(i+2, next.point);

                // A goal only needs the tag; the object's name picks which result fires. These
                // results repeat every frame the beam stays on the goal.
                if(next.collider.tag == "MIRRORGOAL")
                {
                    if(next.collider.name == "GoalCollider")
                    {
                        ChangeWater.SetActive(true);
                        ChangeWater.GetComponent<MovingPlatform>().SetMovementAuthorization(true);
                    }

                    else if(next.collider.name== "HiddenCollider")
                    {
                        _MovingPlatform.SetMovementAuthorization(true);
                    }
                    
                }
                
                // Only a collider named Mirror extends the chain. Anything else leaves LineInt at
                // i, and the next pass returns.
                if(next.collider.name== "Mirror")
                {
                    LineInt = i + 1;
                    Target[i+1] = next.collider.gameObject;
                }

                           
            }
            
        }

        LayerMask IsPlatpomeMask()
        {
            // Layers 8, 11, 17, 18, 20 and 27 stop the beam.
            return (1 << 8) | (1 << 11) | (1 << 17) | (1 << 18) | (1 << 20) | (1 << 27);
        }
    }
}
