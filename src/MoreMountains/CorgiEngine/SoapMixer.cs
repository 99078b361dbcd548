/*
 * Drives a soap mixer. A BOX-tagged object that collides is destroyed and marks soap as loaded.
 * Once MixerOn is also set, Update spawns forty soap grains, shakes the parent body, spins this
 * object and finally sets BubbleIn on the linked PuzzleBubble. Nothing in this class sets MixerOn
 * to true.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class SoapMixer : MonoBehaviour
    {
        public Space RotationSpace = Space.Self;
        public Vector3 RotateSpeed;
        public PuzzleBubble _PuzzleBubble;
        private GameObject MixerMainbody;
        private Vector2 MixerMainbodyPos;
        private Transform Pos;
        public bool SoapInMixer;
        public bool MixerOn;
        public bool MixerMoving;
        private float MixerShakeTime = 3f;
        public GameObject SoapGrains;
        public Sprite[] SoapGrainsSprite = new Sprite[4];
        private GameObject[] _SoapGrains = new GameObject[40];
        private bool CanAction = true;
        private int i;

        // Start is called before the first frame update
        void Start()
        {
            MixerMainbody = transform.parent.gameObject;
            MixerMainbodyPos = MixerMainbody.transform.position;

            Pos = this.transform;
        }

        // ※※※※※※※※※※
        //※　セッケンが混合機に入る時　※
        //※※※※※※※※※※

        // Update is called once per frame
        void Update()
        {
            if (SoapInMixer == true)
            {
                if (MixerOn == true && CanAction == true)
                {
                    // CanAction is never set back to true in this class, so grains are spawned
                    // only on the first run.
                    CanAction = false;
                    for (i = 0; i < _SoapGrains.Length; i++)
                    {
                        // Random.Range with integers excludes the upper bound, giving sprite
                        // indices 0 to 3, so SoapGrainsSprite needs four entries.
                        int temp = Random.Range(0, 4);

                        _SoapGrains[i] = Instantiate(
                            SoapGrains,
                            new Vector3(transform.position.x - 0.5f, transform.position.y + 1, -1f),
                            Quaternion.identity,
                            null);

                        _SoapGrains[i].GetComponent<SpriteRenderer>().sprite = SoapGrainsSprite[temp];
                    }

                    MixerOn = false;
                    MixerMoving = true;

                    GetComponent<SoundClip>().SetSoundOn();
                }

                if (MixerMoving == true)
                {
                    // MixerShakeTime starts at 3. From 3 to 0 the body shakes; from 0 to -4 the
                    // body is put back and this object rotates; from -4 to -10 nothing moves.
                    // Below -10 the bubble step starts, about 13 seconds after mixing began.
                    MixerShakeTime -= Time.deltaTime;
                    if (MixerShakeTime < -10)
                    {
                        _PuzzleBubble.BubbleIn = true;
                        MixerMoving = false;
                    }
                    else if (MixerShakeTime > 0)
                    {
                        float Shaking = Random.Range(-0.01f, 0.01f);
                        // Each frame adds a random x offset of up to 0.01, so the body drifts. The
                        // saved MixerMainbodyPos puts it back in the next phase.
                        MixerMainbody.transform.position = new Vector2(MixerMainbody.transform.position.x + Shaking, MixerMainbody.transform.position.y);
                    }
                    else if (MixerShakeTime < 0 && MixerShakeTime > -4)
                    {
                        MixerMainbody.transform.position = MixerMainbodyPos;
                        transform.Rotate(RotateSpeed * Time.deltaTime, RotationSpace);
                        transform.position = Pos.position;
                    }
                }
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.gameObject.tag == "BOX")
            {
                SoapInMixer = true;
                Destroy(collision.gameObject);
            }
        }
    }
}
