/*
 * Runs a button-started countdown shown in a corner camera. TimerOn enables the camera and shows
 * FlowTime's digit. Update slides the camera in and counts down, keeping Target's collider off for
 * the whole countdown. At the end it restores that collider and slides the camera out before
 * disabling it. Initialization returns to the idle state without the end sound.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleWaterTimer : MonoBehaviour {

    public GameObject Target;
    public GameObject Camera;
    [Range(0, 9)]
    public int FlowTime;
    public SpriteRenderer _SpriteRenderer;
    public Sprite[] Sprites;
    public SoundClip TimerSound;
    public SoundClip EndSound;
    private float _FlowTime;
    private bool ButtonOn;
    private int FlowTimeCopy;
    private int PlayCount;
    private bool CameraZoomOut;
    // Use this for initialization
    void Start () {
        
        _SpriteRenderer = this.transform.Find("TimerIMG").GetComponent<SpriteRenderer>();
        FlowTimeCopy = FlowTime;
    }
    private float waitTime = 3;
    private float CameraX = -1;
    private float CameraY = 1;
    // Update is called once per frame
    void Update () {
        if (ButtonOn)
        {
            // The viewport slides from (-1, 1) at 0.3 per second and stops at (-0.7, 0.7) after
            // about one second.
            CameraX += Time.deltaTime * 0.3f;
            CameraY -= Time.deltaTime * 0.3f;

            if (CameraX > -0.7f)
            {
                CameraX = -0.7f;
                CameraY = 0.7f;
            }
            Camera.GetComponent<Camera>().rect = new Rect(CameraX, CameraY, 1, 1);
            // This is set every frame before the wait check, so Target stays off even during the
            // first play's 3-second wait.
            Target.GetComponent<BoxCollider2D>().enabled = false;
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
            // At 0.3 per second, each tick takes about 3.3 seconds; FlowTime 3 shows 2, 1 and 0,
            // then ends on the fourth tick, about 13.3 seconds in.
            _FlowTime += Time.deltaTime * 0.3f;
            if (_FlowTime > 1)
            {
                _FlowTime = 0;
                FlowTime--;
                if(FlowTime >= 0)
                {
                    _SpriteRenderer.sprite = Sprites[FlowTime];
                    TimerSound.SetSoundOn();
                }
                if (FlowTime < 0)
                {
                    FlowTime = FlowTimeCopy;
                    _SpriteRenderer.sprite = Sprites[0];
                    ButtonOn = false;
                    Target.GetComponent<BoxCollider2D>().enabled = true;
                    CameraZoomOut = true;
                    EndSound.SetSoundOn();
                }
            }

        }

        if (CameraZoomOut)
        {
            // x passes -0.9 about 0.67 seconds after leaving -0.7; the camera is then disabled and
            // its rect reset.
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

    public void TimerOn()
    {
        // Presses during a countdown are ignored, and Sprites must hold at least FlowTime + 1
        // entries.
        if (!ButtonOn)
        {
            Camera.GetComponent<Camera>().enabled = true;
            _SpriteRenderer.sprite = Sprites[FlowTime];
            ButtonOn = true;
            PlayCount++;
        }

    }

    public void Initialization()
    {
        FlowTime = FlowTimeCopy;
        _SpriteRenderer.sprite = Sprites[0];
        ButtonOn = false;
        Target.GetComponent<BoxCollider2D>().enabled = true;
        CameraZoomOut = true;
    }

}
}
