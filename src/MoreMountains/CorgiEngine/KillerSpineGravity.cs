/*
 * Drops a spine toward the Pos transform after the player enters the trigger, following a short
 * delay. It keeps moving until StopSpine is called, which KillerStop does when it meets a
 * platform, and it then stays put. Initialization moves the spine back and rearms it, but does
 * nothing once the linked checkpoint reports the player.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	public class KillerSpineGravity : MonoBehaviour {
		
		public CheckPoint _CheckPoint;
		public GameObject Spine;
		public Transform Pos;

		private bool Action;
		private bool Stop;
		private float WaitTime = 0.2f;
		private Vector2 OriginPos;
		// Use this for initialization
		void Start () {
			// Saved so Initialization can put the spine back where the scene placed it.
			OriginPos = Spine.transform.position;
		}
		
		// Update is called once per frame
		private bool OneMove = true;
		void Update () {
			if(OneMove == false){
				return;
			}
			if(Action == true){
				// The delay counts down at double speed: the first 0.2 lasts 0.1 seconds, and the
				// 0.3 set by Initialization lasts 0.15 seconds.
				WaitTime -= Time.deltaTime * 2;
				if(WaitTime < 0){
					Spine.transform.position = Vector2.MoveTowards(Spine.transform.position, Pos.position, Time.deltaTime);
					// Stop is checked after the move, so the spine takes one more step in the
					// frame it is stopped; OneMove then stays false until Initialization.
					if(Stop == true){
						Action = false;
						OneMove = false;
					}
				}
			}
		}

		void OnTriggerEnter2D(Collider2D collision){
			if (collision == null){
					return;
			}
			else if(collision.tag == "Player"){
				Action = true;
			}
		}

		public void Initialization(){
			if(_CheckPoint.CheckPointPlayer == true){
				return;
			}
			Spine.transform.position = OriginPos;
			WaitTime = 0.3f;
			OneMove = true;
			Action = false;
			Stop = false;
		}
		
		public void StopSpine(){
			Stop = true;
		}
	}
}
