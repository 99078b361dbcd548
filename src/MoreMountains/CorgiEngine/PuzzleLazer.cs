/*
 * Cycles four groups of laser objects while a Player-tagged collider is inside the trigger. Each
 * group stays on for 3 s, then switches off while the next group's warning objects blink, and then
 * the next group takes over. Leaving the trigger pauses the cycle where it is. A BOX-tagged
 * collider leaving the trigger stops the cycle for good and hides the teleporter's object.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine {
    public class PuzzleLazer : MonoBehaviour {
        public GameObject[] Lazer1;
        public GameObject[] Lazer2;
        public GameObject[] Lazer3;
        public GameObject[] Lazer4;
        public GameObject[] WaringLazer1;
        public GameObject[] WaringLazer2;
        public GameObject[] WaringLazer3;
        public GameObject[] WaringLazer4;
        public BoxCollider2D In_Teleporter;
        /// <summary>
        /// Seconds the current group stays on; it is refilled to 3 when the cycle moves to the next
        /// group.
        /// </summary>
        private float WaitTime = 3f;
        private bool Compate, LazerOn;
        /// <summary>
        /// Not applied to any scale here; it works as a timer that rises 5 per second while a group
        /// is on, capped at 1, and falls 5 per second afterwards.
        /// </summary>
        private float Scailx;
        /// <summary>
        /// Count is the index, 0 to 3, of the group now running.
        /// </summary>
        private int Count, i;
        private bool SoundOn = true;    // 레이져 사운드가 한 번만 플레이되도록 설정

        private void Update() {
            if (Compate) {
                return;
            }

            if (LazerOn) {
                // Each call passes the next index and the warning sets of this group and the next
                // one; group 3 wraps back to 0.
                if (Count == 0) {
                    Pocess(Lazer1, 1, WaringLazer1, WaringLazer2);
                }
                else if (Count == 1) {
                    Pocess(Lazer2, 2, WaringLazer2, WaringLazer3);
                }
                else if (Count == 2) {
                    Pocess(Lazer3, 3, WaringLazer3, WaringLazer4);
                }
                else if (Count == 3) {
                    Pocess(Lazer4, 0, WaringLazer4, WaringLazer1);
                }
                
                // The sound plays once per group, on the first frame that group runs; Pocess sets
                // SoundOn again when it moves on.
                if (SoundOn) {
                    SoundOn = false;
                    GetComponent<SoundClip>().SetSoundOn();
                }
            }
        }
        private void OnTriggerEnter2D(Collider2D collision) {
            if (collision == null) {
                 return;
            }
            if (collision.tag == "Player") {
                LazerOn = true;
            }
        }
        private void OnTriggerExit2D(Collider2D collision) {
            if (collision == null) {
                 return;
            }
            if (collision.tag == "Player") {
                LazerOn = false;
            }

            if (collision.tag == "BOX") {
                // Compate is never reset, so Update does nothing after this, and lasers and
                // warnings keep whatever state they had at that moment.
                Compate = true;
                if (In_Teleporter != null) {
                    In_Teleporter.gameObject.SetActive(false);
                }
            }
        }

        void Pocess(GameObject[] _Lazer, int _Count, GameObject[] BefourWaring, GameObject[] AfterWaring) {
            WaitTime -= Time.deltaTime;
            // On phase: the lasers are active from the first frame; once Scailx reaches 1, 0.2 s
            // in, this group's own warnings are hidden.
            if (WaitTime > 0) {
                Scailx += Time.deltaTime * 5f;
                if (Scailx > 1f) {
                    Scailx = 1f;
                    for (i = 0; i < BefourWaring.Length; i++) {
                        BefourWaring[i].SetActive(false);
                    }
                }
                for (i = 0; i < _Lazer.Length; i++) {
                    _Lazer[i].SetActive(true);
                }
            }

            else {
                // Off phase: Scailx drops from 1 to below 0 in 0.2 s, and then the lasers go off
                // and the next group's warnings are shown.
                Scailx -= Time.deltaTime * 5f;
                if (Scailx < 0f) {
                    for (i = 0; i < _Lazer.Length; i++) {
                        _Lazer[i].SetActive(false);
                    }
                    for (i = 0; i < AfterWaring.Length; i++) {
                        AfterWaring[i].SetActive(true);
                    }

                    // Blink bands by Scailx: on down to -1, off to -2, on to -2.8, off to -3.6, on
                    // to -4.2, off to -4.8, on to -5.2, off to -5.6, on to -6, so the blinks get
                    // shorter. Below -6, 1.2 s after the lasers went off, the cycle moves to the
                    // next group, so each group takes about 4.4 s.
                    if (Scailx < -6f) {
                        Scailx = 0;
                        Count = _Count;
                        WaitTime = 3.0f;
                        SoundOn = true;
                    }
                    else if (Scailx < -5.6f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(true);
                        }
                    }
                    else if (Scailx < -5.2f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(false);
                        }
                    }
                    else if (Scailx < -4.8f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(true);
                        }
                    }
                    else if (Scailx < -4.2f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(false);
                        }
                    }
                    else if (Scailx < -3.6f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(true);
                        }
                    }
                    else if (Scailx < -2.8f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(false);
                        }
                    }
                    else if (Scailx < -2f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(true);
                        }
                    }
                    else if (Scailx < -1f) {
                        for (i = 0; i < AfterWaring.Length; i++) {
                            AfterWaring[i].SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
