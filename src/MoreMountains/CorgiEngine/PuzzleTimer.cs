/*
 * Runs a coin-started countdown shown in a corner camera. DryStart enables that camera, shows
 * FlowTime's digit, enables Target's collider and makes this object's collider a trigger. Update
 * slides the camera in and counts FlowTime down below zero. It then undoes the start state and
 * slides the camera out before disabling it. Initialization does the same undoing without the end
 * sound.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleTimer : MonoBehaviour {

    public GameObject Target;
    public GameObject Camera;
    [Range(0, 9)]
    public int FlowTime;
    public CameraOtherPosMoved _CameraOtherPosMoved;
    public SpriteRenderer _SpriteRenderer;
    public Sprite[] Sprites;
    public GameObject WindEffect;
    public SoundClip TimerSound;
    public SoundClip EndSound;
    private float _FlowTime;
    private bool CoinOn;
    private int FlowTimeCopy;
    private int PlayCount;
    private bool CameraZoomOut;
    // Use this for initialization
    void Start () {
        Target.GetComponent<BoxCollider2D>().enabled = false;
        // The inspector value is replaced by the child named TimerIMG.
        _SpriteRenderer = this.transform.Find("TimerIMG").GetComponent<SpriteRenderer>();
        FlowTimeCopy = FlowTime;
    }
    private float waitTime = 3;
    private float CameraX = -1;
    private float CameraY = 1;
    // Update is called once per frame
    void Update () {
        if (CoinOn)
        {
            // The viewport rect starts at (-1, 1) and moves 0.3 per second until x reaches -0.7,
            // about one second in.
            CameraX += Time.deltaTime * 0.3f;
            CameraY -= Time.deltaTime * 0.3f;

            if (CameraX > -0.7f)
            {
                CameraX = -0.7f;
                CameraY = 0.7f;
            }
            Camera.GetComponent<Camera>().rect = new Rect(CameraX, CameraY, 1, 1);
            WindEffect.SetActive(true);

            // Only the first play waits 3 seconds before counting, and Update returns early
            // meanwhile.
            if (PlayCount == 1)
            {
                if (waitTime > 0)
                {
                    waitTime -= Time.deltaTime;
                    return;
                }
                else
                waitTime = 0;
            }
            // At 0.7 per second, each tick takes about 1.43 seconds; FlowTime 3 shows 2, 1 and 0,
            // then ends on the fourth tick, about 5.7 seconds in.
            _FlowTime += Time.deltaTime * 0.7f;
            if (_FlowTime > 1)
            {
                _FlowTime = 0;
                FlowTime--;
                if (FlowTime >= 0)
                {
                    _SpriteRenderer.sprite = Sprites[FlowTime];
                    TimerSound.SetSoundOn();
                }
                
                if (FlowTime < 0)
                {
                    FlowTime = FlowTimeCopy;
                    _SpriteRenderer.sprite = Sprites[0];
                    CoinOn = false;
                    CameraZoomOut = true;
                    WindEffect.SetActive(false);
                    Target.GetComponent<BoxCollider2D>().enabled = false;
                    GetComponent<BoxCollider2D>().isTrigger = false;
                    EndSound.SetSoundOn();
                }
            }

        }

        if (CameraZoomOut)
        {
            // Starting from -0.7, x passes -0.9 after about 0.67 seconds; the camera is then
            // turned off and its rect reset for the next start.
            CameraX -= Time.deltaTime * 0.3f;
            CameraY += Time.deltaTime * 0.3f;
            Camera.GetComponent<Camera>().rect = new Rect(CameraX, CameraY, 1, 1);
            if (CameraX < -0.9f)
            {
                Camera.GetComponent<Camera>().enabled = false;
                CameraX = -1;
                CameraY = 1;
                Camera.GetComponent<Camera>().rect = new Rect(CameraX, CameraY, 1, 1);
                CameraZoomOut = false;
            }
        }
    }

    public void DryStart()
    {
        // Calls are ignored while a countdown runs, so PlayCount counts only started plays and the
        // camera script is activated on the first.
        if (CoinOn)
            return;

        PlayCount++;

        if (PlayCount == 1)
        {
            _CameraOtherPosMoved.ScriptActives(true);
        }
        CoinOn = true;
        Camera.GetComponent<Camera>().enabled = true;
        GetComponent<BoxCollider2D>().isTrigger = true;
        // Sprites must hold at least FlowTime + 1 entries.
        _SpriteRenderer.sprite = Sprites[FlowTime];
        Target.GetComponent<BoxCollider2D>().enabled = true;
        
    }

    public void Initialization()
    {
        FlowTime = FlowTimeCopy;
        _SpriteRenderer.sprite = Sprites[0];
        CoinOn = false;
        CameraZoomOut = true;
        WindEffect.SetActive(false);
        Target.GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().isTrigger = false;
    }

}
}
