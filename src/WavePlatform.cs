/*
 * Moves one control point of a Ferr2D path terrain back and forth each frame and rebuilds the
 * terrain, so the platform surface sways. The StartDirection chosen sets both the axis and which
 * way the point moves first. ScriptOn pauses or resumes the motion.
 */
using UnityEngine;

public class WavePlatform : MonoBehaviour
{
    /// <summary>
    /// Index of the path point that moves.
    /// </summary>
    public int MovingPointInt;
    public enum StartDirection
    {
        Up,
        Down,
        Left,
        Right
    };
    public StartDirection dir;
    public bool AutoStart = true;

    private bool dirs = true;

    private Ferr2DT_PathTerrain terrain;

    private Vector2 MovingPoint;
    private float MovingPointPos;
    void Start ()
    {
        terrain = GetComponent<Ferr2DT_PathTerrain>();
        MovingPoint = new Vector2(terrain.PathData.Get(MovingPointInt).x, terrain.PathData.Get(MovingPointInt).y);
        terrain.PathData.Set(MovingPointInt, MovingPoint);
    }

    void Update ()
    {
        if (AutoStart == false)
        {
            return;
        }

        // SinY is added to the point's current position each frame, not to a stored base. The
        // point's travel is the running sum of these steps, scaled by frame time: 0.1 a frame at
        // 60 frames per second.
        MovingPointPos += 2 * Time.deltaTime;
        // Summed over time the steps give an offset of about 3 × (1 − cos 2t). The point therefore
        // swings between its start and 6 units out, and returns every π seconds.
        float SinY = Mathf.Sin(MovingPointPos) * 6f * Time.deltaTime;

        Vector2 Up;

        // Up and Down move the point along y, Left and Right along x. Down and Left subtract, so
        // the point first heads the other way.
        if ( dir == StartDirection.Up) {
            Up = new Vector2(terrain.PathData.Get(MovingPointInt).x, terrain.PathData.Get(MovingPointInt).y + SinY) ;
        }
        else if (dir == StartDirection.Down)
        {
            Up = new Vector2(terrain.PathData.Get(MovingPointInt).x, terrain.PathData.Get(MovingPointInt).y - SinY);
        }
        else if (dir == StartDirection.Left)
        {
            Up = new Vector2(terrain.PathData.Get(MovingPointInt).x - SinY, terrain.PathData.Get(MovingPointInt).y);
        }
        else
        {
            Up = new Vector2(terrain.PathData.Get(MovingPointInt).x + SinY, terrain.PathData.Get(MovingPointInt).y);
        }
        terrain.PathData.Set(MovingPointInt, Up);

        // The terrain is rebuilt on every frame the point moves, so each shift takes effect in the
        // built terrain.
        terrain.UpdatePlatform();
        terrain.Build(true);
    }

    /// <summary>
    /// Turning AutoStart off freezes the point where it is. MovingPointPos keeps its value, so
    /// resuming continues the same swing.
    /// </summary>
    public void ScriptOn( bool State )
    {
        AutoStart = State;
    }
}
