/*
 * Keeps this object 0.1 units above the Character found at Start and scales it uniformly from 0.
 * While DirectStart is true it grows by 1 per second up to 4; otherwise it shrinks by 5 per second
 * down to 0. A "Glow"-tagged trigger switches it to growing and a "soap"-tagged one to shrinking.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
public class DarkLight : MonoBehaviour
{
    GameObject Player;
    float Scails;
    float MaxScail = 4;

    public bool DirectStart = true;

    void Start()
    {
        // Takes the first Character found, which must exist when Start runs.
        Player = FindObjectOfType<Character>().gameObject;
    }
    void Update()
    {
        if(DirectStart == false)
        {
            // Example: shrinking from the full scale of 4 takes 0.8 seconds, while growing back
            // takes 4 seconds.
            Scails -= Time.deltaTime * 5f;
            transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 0.1f, transform.position.z);
            if(Scails < 0)
            {
                Scails = 0;
            }
            transform.localScale = new Vector3(Scails, Scails, 1);
        }
        else
        {
            Scails += Time.deltaTime;
            if(Scails > MaxScail)
            {
                Scails = MaxScail;
            }
            transform.localScale = new Vector3(Scails, Scails, 1);
        }

        transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 0.1f, transform.position.z);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null)
            return;

        if (collision.tag == "Glow")
        {
            DirectStart = true;
        }
        else if (collision.tag == "soap")
        {
            DirectStart = false;
        }
    }
}
}
