/*
 * Makes an object float once it touches a Water-tagged trigger. It records its position at that
 * moment, switches its Rigidbody2D to dynamic, and then each frame bobs vertically around that
 * point along a sine wave with 0.05 amplitude.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class WaterPlatform : MonoBehaviour
    {
        private bool OnWater;
        private Vector2 Pos;
        private float YPos;

       
    	void Update ()
        {
    		if(OnWater)
            {
                // YPos grows by elapsed seconds, so one full bob takes about 6.28 seconds.
                YPos += Time.deltaTime;
                float Ypos = Mathf.Sin(YPos) * 0.05f;
                transform.position = new Vector2(Pos.x, Pos.y + Ypos);
            }
    	}

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            if (collision.tag == "Water")
            {
                OnWater = true;
                Pos = this.transform.position;
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
        }
    }
}
