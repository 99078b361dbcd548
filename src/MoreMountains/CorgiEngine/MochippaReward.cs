/*
 * When a collider tagged "PuzzleWord" enters, its name parsed as an integer is handed to
 * PuzzleMochippa as the win result. Every WinResult object is hidden, and the entering object's
 * "IMG" child is shown.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class MochippaReward : MonoBehaviour
    {
        int i;
        public GameObject[] WinResult = new GameObject[12];
        public PuzzleMochippa _PuzzleMochippa;
        private void OnTriggerEnter2D(Collider2D collision) {
            if (collision == null) {
                return;
            }
            else if(collision.tag == "PuzzleWord") {
                // int.Parse throws on a name that is not an integer, and the hiding and showing
                // below are then skipped.
                _PuzzleMochippa.GetWinResult = int.Parse(collision.name);
                for(i =0; i < WinResult.Length; i ++) {
                    WinResult[i].SetActive(false);
                }
                // The entering object needs a child named "IMG"; Find returns null otherwise and
                // this line throws.
                collision.gameObject.transform.Find("IMG").gameObject.SetActive(true);
            }
        }
    }
}
