// Stand-in for WavySprite, an outside shader sprite: it keeps its tint; nothing is drawn.
using UnityEngine;

public class WavySprite : MonoBehaviour
{
    public Color tint = Color.white;
}
