/*
 * Pulls a set of objects toward fixed points once a box enters its trigger, and stretches rope
 * sprites every frame. Start records the target positions. OnTriggerEnter2D then sets MagnetOn and
 * activates the camera script. From then on, Update moves each Killer toward its target and
 * disables its AutoRotate.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleMagnet : MonoBehaviour
{
    public GameObject[] Killer;
    public GameObject[] RopeLine = new GameObject[2];
    public GameObject[] RopePos = new GameObject[2];

    public GameObject[] Pos;
    private float[] RopeLineY = new float[2];

    public CameraOtherPosMoved _CameraOtherPosMoved;

    /// <summary>
    /// Holds up to 20 targets, so Pos may have at most 20 entries. Killer[i] moves toward _pos[i],
    /// so Pos needs at least as many entries as Killer.
    /// </summary>
    private Vector3[] _pos = new Vector3[20];

    public bool MagnetOn = false;

    private int i;
    // Start is called before the first frame update
    void Start()
    {
        for(i=0; i<Pos.Length; i++)
        {
            _pos[i] = Pos[i].transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(MagnetOn)
        {
            // A step of deltaTime moves each object one world unit per second.
            var step = Time.deltaTime;
            
            for(i=0; i<Killer.Length; i++)
            {
                Killer[i].transform.position = Vector3.MoveTowards(Killer[i].transform.position, _pos[i], step);
                Killer[i].GetComponent<AutoRotate>().enabled = false;
            }        
        }

        for(i=0; i<RopeLine.Length; i++)
        {
            // The Y scale is twice the vertical gap to the anchor. An anchor 1.5 units above the
            // rope gives a scale of 3.
            RopeLineY[i] = (RopePos[i].transform.position.y - RopeLine[i].transform.position.y) * 2;
            RopeLine[i].transform.localScale = new Vector2(RopeLine[i].transform.localScale.x, RopeLineY[i]);
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision==null)
        {
            return;
        }
      
           
        // Only colliders tagged BOX switch the magnet on. Nothing here turns it off again.
        if(collision.tag=="BOX")
        {
            Debug.Log("aaa");
            MagnetOn = true;
            _CameraOtherPosMoved.ScriptActives(true);
        }            
               
    }
}
}
