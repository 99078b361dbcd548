using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Placeholder: the trigger checks for a CorgiController but does nothing with it yet.
    /// </summary>
    public class RotatePlatform360 : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            // Empty branch; player contact has no effect.
            if (collision.GetComponent<CorgiController>() != null)
            {
            }
        }

    }
}
