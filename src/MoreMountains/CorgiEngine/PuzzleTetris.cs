/*
 * Runs a scripted falling-block sequence with rising water. The player entering the trigger starts
 * it and lets Door move. Update then calls Process each frame to raise Water and drop the next
 * block, taken from three parallel comma-separated lists. Initialization returns to the start by
 * destroying every TetrisBlock-tagged object and emptying the water, unless the checkpoint reports
 * CheckPointPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleTetris : MonoBehaviour {

    public GameObject Water;
    public GameObject[] Block = new GameObject[5];
    private Vector2[] InstancePos = new Vector2[10];
    public MovingPlatform Door;
    public float InstanceDelayTime;
    public float WaterScailYMax;
    public string InstancePosition;
    public string InstanceObject;
    public string InstanceRotation;
    public CheckPoint _CheckPoint;
    private bool Gamming = false;
    private float _InstanceDelayTime;
    private bool WaterFull;
    private string[] _InstancePosition;
    private string[] _InstanceObject;
    private string[] _InstanceRotation;
    private int Count;
    // Use this for initialization
    void Start () {
        _InstanceDelayTime = InstanceDelayTime;
            for (int i=0; i < InstancePos.Length; i++)
            {
            // Sets ten spawn slots 0.51 units apart to the right of this object; slot 3 sits at x
            // + 1.53.
            InstancePos[i] = new Vector2(this.transform.position.x + (i * 0.51f), this.transform.position.y);
            }
        // Entry Count of these lists gives the slot index, the Block index and the z rotation in
        // degrees, so each list needs a parseable integer for every block spawned.
        _InstancePosition = InstancePosition.Split(',');
        _InstanceObject = InstanceObject.Split(',');
        _InstanceRotation = InstanceRotation.Split(',');
    }
    public void Initialization()
    {
        if (_CheckPoint.CheckPointPlayer)
        {
        return;
        }

        Gamming = false;
        WaterFull = false;
        Count = 0;

        GameObject[] IBlocks = GameObject.FindGameObjectsWithTag("TetrisBlock");
        for (int i = 0; i < IBlocks.Length; i++)
        {
            GameObject.Destroy(IBlocks[i]);
        }
       Water.transform.localScale = new Vector2(Water.transform.localScale.x, 0);
    }

    // Update is called once per frame
    void Update () {
		    if (Gamming)
            {
                Process();
            }
        }

    void Process()
    {
        // InstanceDelayTime is the running countdown, while _InstanceDelayTime keeps the inspector
        // value to reload it.
        InstanceDelayTime -= Time.deltaTime;
        if (Water.transform.localScale.y < WaterScailYMax)
        {
            // The water's y scale grows 0.15 per second until it reaches WaterScailYMax.
            Water.transform.localScale = new Vector2(Water.transform.localScale.x, Water.transform.localScale.y + (Time.deltaTime * 0.15f));
        }
        else
        {
            WaterFull = true;
        }

        if(InstanceDelayTime < 0)
        {
            // Spawning stops after 17 blocks (Count 0 to 16), and the game ends only once the
            // water is also full.
            if(Count > 16)
            {
                if (WaterFull)
                {
                    Gamming = false;
                }

                return;
            }
            InstanceDelayTime = _InstanceDelayTime;
            GameObject _Block = Instantiate(Block[int.Parse(_InstanceObject[Count])], InstancePos[int.Parse(_InstancePosition[Count])], Quaternion.identity);
            _Block.transform.eulerAngles = new Vector3(0, 0, int.Parse(_InstanceRotation[Count]));
            Count++;    
        }
    }
    IEnumerator DestroyBlock(GameObject Obj)
    {
        yield return new WaitForSeconds(4f);
        Destroy(Obj);
    }
    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null)
            return;

        if (collision.tag == "Player")
        {
            if(Gamming)
            {
                return;
            }
            Gamming = true;
            Door.SetMovementAuthorization(true);
        }
    }
}
}
