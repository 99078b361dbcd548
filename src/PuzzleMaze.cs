/*
 * Shows four stacked platform slots and rotates which ones are visible. BlockOn marks the visible
 * slots. MovedSignal(true) starts a 0.65 s animation in which each slot that differs from the slot
 * before it grows or shrinks. When the animation ends, BlockOn shifts down by one, with slot 3
 * wrapping to slot 0.
 */
using UnityEngine;

public class PuzzleMaze : MonoBehaviour
{
    public GameObject PlatformPrefab;
    public bool[] BlockOn = new bool[4];
    private GameObject[] Platforms = new GameObject[4];

    private Vector2[] BlockPos = new Vector2[4];

    private bool Moved;

    private bool OneTime;

    private float ScailUp;
    private float ScailDown = 1;

    private int i;
    // Start is called before the first frame update
    void Start()
    {
        for(i=0; i< BlockPos.Length; i++)
        {
            // Slots go downward in steps of 0.5: y, y−0.5, y−1, y−1.5.
            BlockPos[i] = new Vector2(transform.position.x, transform.position.y - i*0.5f);
        }

        for(i=0; i<BlockOn.Length; i++)
        {
            Platforms[i] = Instantiate(PlatformPrefab, BlockPos[i], Quaternion.identity);

            if(!BlockOn[i])
            {
                // Hidden slots stay in the scene at scale zero.
                Platforms[i].transform.localScale = new Vector3(0,0, 1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Moved)
        {
            // Both values change at 1 per second, so ScailUp goes from 0 to 0.65 and ScailDown
            // from 0.65 to 0 in 0.65 s. The clamp sets the final frame to exactly those values.
            ScailUp += Time.deltaTime;
            ScailDown -= Time.deltaTime;

            if(ScailUp>0.65f)
            {
                ScailUp = 0.65f;
                ScailDown = 0;
                Moved = false;
                OneTime = true;
            }

            // A slot grows when the slot before it is on and it is off, shrinks in the opposite
            // case, and keeps its scale when both match. Example: {on, off, off, off} grows slot 1
            // and shrinks slot 0.
            if (BlockOn[0]&&!BlockOn[1])
            {
                Platforms[1].transform.localScale = new Vector3(ScailUp, ScailUp, 1);
            }
            else if(!BlockOn[0] && BlockOn[1])
            {
                Platforms[1].transform.localScale = new Vector3(ScailDown, ScailDown, 1);
            }

            if (BlockOn[1] && !BlockOn[2])
            {
                Platforms[2].transform.localScale = new Vector3(ScailUp, ScailUp, 1);
            }
            else if (!BlockOn[1] && BlockOn[2])
            {
                Platforms[2].transform.localScale = new Vector3(ScailDown, ScailDown, 1);
            }

            if (BlockOn[2] && !BlockOn[3])
            {
                Platforms[3].transform.localScale = new Vector3(ScailUp, ScailUp, 1);
            }
            else if (!BlockOn[2] && BlockOn[3])
            {
                Platforms[3].transform.localScale = new Vector3(ScailDown, ScailDown, 1);
            }

            // Slot 0 takes its cue from slot 3, closing the ring.
            if (BlockOn[3] && !BlockOn[0])
            {
                Platforms[0].transform.localScale = new Vector3(ScailUp, ScailUp, 1);
            }
            else if (!BlockOn[3] && BlockOn[0])
            {
                Platforms[0].transform.localScale = new Vector3(ScailDown, ScailDown, 1);
            }
        }

        if(OneTime)
        {
            // Runs in the same frame the animation ends. It turns {on, off, off, off} into {off,
            // on, off, off}.
            bool lastLog = BlockOn[3];

            BlockOn[3] = BlockOn[2];
            BlockOn[2] = BlockOn[1];
            BlockOn[1] = BlockOn[0];
            BlockOn[0] = lastLog;

            OneTime = false;
        }

        
    }
    public void MovedSignal(bool State)
    {
        // Passing false halts the animation where it is and skips the BlockOn shift.
        Moved = State;

        ScailUp = 0;
        ScailDown = 0.65f;
    }
}
