/*
 * Starts a rising-water section when the player enters the trigger, letting the platform move and
 * starting the scaler. Initialization resets the scaler only after the section has started, and
 * only when the checkpoint does not report CheckPointPlayer.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class PuzzleWaterUp : MonoBehaviour {

    public CheckPoint _CheckPoint;
    public MovingPlatform _MovingPlatform;
    public ScailUpDown _ScailUpDown;
    private bool Gamming;
    private bool Reset = true;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null)
        {
            return;
        }
        if (collision.tag == "Player")
        {
            Gamming = true;
            _MovingPlatform.SetMovementAuthorization(true);
            _ScailUpDown.ScailUpStart();
        }
    }

    public void Initialization()
    {
        if (!Gamming)
            return;

        if(!_CheckPoint.CheckPointPlayer)
        {
            _ScailUpDown.Initialization();
        }
    }
}
}
