// Stand-in for Ferr2D's path terrain, an outside terrain mesh tool: the path keeps its points for
// real; building the platform and its mesh is rendering, so it rebuilds nothing.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2DPath
{
    public readonly List<Vector2> points = new List<Vector2>();
    public Vector2 Get(int index) { return points[index]; }
    public void Set(int index, Vector2 point) { points[index] = point; }
    public void Add(Vector2 point) { points.Add(point); }
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Ferr2DPath PathData = new Ferr2DPath();
    public int builds;
    public void UpdatePlatform() { }
    public void Build(bool fullBuild) { builds++; }
}
