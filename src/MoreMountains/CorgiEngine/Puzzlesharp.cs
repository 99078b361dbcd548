/*
 * Moves a spawned copy of SharpSim a short step for each SwitchOn call and drops it after MaxMove
 * calls. SwitchOn counts presses and sets MoveOn. Update spawns the copy as a child when none
 * exists and slides it right for 0.3 seconds per press. On the MaxMove-th press it makes the copy
 * fall under physics and fades it out over about a second before destroying it.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class Puzzlesharp : MonoBehaviour {

    public bool MoveOn;
    public bool MoveRight;
    public GameObject SharpSim;
    public int MaxMove;
    private int Moved;
    private bool DestroyPrefab;
    private GameObject _SharpSim;
    private float SimMoveSpeed;
    private float SimMoveTime;
    private Vector2 InstantiatePos;
    private GameObject DestroyOBJ;
    private float DestroyPrefabAlpha = 1;
    // Use this for initialization
    void Start () {
        SimMoveSpeed = 0.3f;
        SimMoveTime = 0.3f;
        // Copies spawn 1.4 units to the right of this object.
        InstantiatePos = new Vector2(this.transform.position.x + 1.4f, this.transform.position.y);
    }
	
	// Update is called once per frame
	void Update () {
        if (MoveOn)
        {
            if (_SharpSim == null)
            {
                _SharpSim = Instantiate(SharpSim, InstantiatePos, Quaternion.identity);
                _SharpSim.transform.parent = this.transform;
            }
            if (_SharpSim == null)
            {
                return;
            }
            // With MaxMove 3, presses one and two each slide the copy. On press three it is
            // released and Moved returns to 0; because MoveOn stays set, a new copy spawns and
            // slides on the next frame.
            if(Moved == MaxMove)
            {
                DestroyPrefab = true;
                _SharpSim.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                DestroyOBJ = _SharpSim;
                _SharpSim = null;
                Moved = 0;
                return;
            }
            float step = SimMoveSpeed * Time.deltaTime;
            SimMoveTime -= Time.deltaTime;

            Vector2 Pos = new Vector2(_SharpSim.transform.position.x + 1, _SharpSim.transform.position.y);
            // The target is recomputed one unit ahead each frame and never reached, so the copy
            // moves 0.3 units per second, about 0.09 per press.
            _SharpSim.transform.position = Vector2.MoveTowards(_SharpSim.transform.position, Pos, step);
            if (SimMoveTime < 0)
            {
                SimMoveTime = 0.3f;
                MoveOn = false;
            }
        }
        if (DestroyPrefab)
        {
            DestroyPrefabAlpha -= Time.deltaTime;

            DestroyOBJ.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, DestroyPrefabAlpha);
            if (DestroyPrefabAlpha < 0)
            {
                DestroyPrefabAlpha = 1;
                Destroy(DestroyOBJ);
                DestroyPrefab = false;
            }
        }
    }

    public void SwitchOn()
    {
        MoveOn = true;
        Moved++;
        if(GetComponent<SoundClip>() != null)
        GetComponent<SoundClip>().SetSoundOn();
    }
}
}
