using UnityEngine;

/// <summary>
/// A killer sent round a planet: it stays on the spawner that made it (Pos) and turns about it,
/// carrying its children round.
/// </summary>
public class PlanetAttacker : MonoBehaviour
{
    /// the spawner it belongs to
    public Transform Pos;
    /// degrees per second
    public float Speed = 30f;

    void Update()
    {
        if (Pos == null)
        {
            return;
        }
        transform.position = Pos.position;
        transform.Rotate(0f, 0f, Speed * Time.deltaTime);
    }
}
