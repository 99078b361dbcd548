/*
 * Slides the puck to the right after SetSpeed. PuckPower is both its speed in units per second and
 * a value that falls by 1 each second; once it reaches zero, the puck rests for two seconds and
 * then jumps back to its start. Only during that rest can resting on the named markers open the
 * door or star platform, each at most once. Entering Water bumps a progress counter and checks
 * achievements.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
public class CurlingPuck : MonoBehaviour
{

    public MovingPlatform DoorMovingPlatform;
    public MovingPlatform StarMovingPlatform;

    float PuckPower;
    /// <summary>
    /// Rest time in seconds before the reset, restored to 2 after each reset.
    /// </summary>
    float WaitTime = 2;

    public bool Moving;
    /// <summary>
    /// True only while the puck is at rest, so markers count only if the puck stops on them.
    /// </summary>
    bool Check = false;
    /// <summary>
    /// DoorOpen and StarOpen are never cleared, so each platform is authorized at most once per
    /// component.
    /// </summary>
    bool DoorOpen = false;
    bool StarOpen = false;

    Vector3 StartPos;

    private void Start()
    {
        StartPos = transform.position;
    }
    void Update()
    {
        if(Moving == true)
        {
            PuckPower -= Time.deltaTime;

            if (PuckPower < 0)
            {
                PuckPower = 0;
                Check = true;
                WaitTime -= Time.deltaTime;
                if (WaitTime < 0)
                {
                    WaitTime = 2;
                    Check = false;
                    transform.position = StartPos;
                    Moving = false;
                }
            }
            transform.Translate(Vector2.right * PuckPower * Time.deltaTime);
        }
    }
    public void SetSpeed(float Power)
    {
        // Example: SetSpeed(14) gives PuckPower 2, which starts at 2 units per second, reaches 0
        // after 2 seconds and covers about 2 units.
        PuckPower = Power / 7;
        Moving = true;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision == null)
            return;

        if (Check == false)
            return;

        if (collision.name == "DoorOpenPos")
        {
            if (DoorOpen == true)
                return;

            DoorMovingPlatform.SetMovementAuthorization(true);
            DoorOpen = true;
        }
        else if (collision.name == "StarPos")
        {
            if (StarOpen == true)
                return;

            StarMovingPlatform.SetMovementAuthorization(true);
            StarOpen = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null)
            return;

        if (collision.tag == "Water")
        {
            // Each entry into a Water-tagged trigger counts once; MultiplayManager.Instance must
            // exist when this runs.
            MultiplayManager.Instance.mProgress.data.PuckInWaterCount++;
            MultiplayManager.Instance.UnlockAchievement();
        }
    }
}
}
