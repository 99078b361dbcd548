/*
 * While the player is inside the trigger, this spawns up to TrantCount trains at its own position,
 * one every 2 seconds. The first comes from Train[0] and the rest from Train[1]. Each train fades
 * in and is tracked by a coroutine that watches its MovingPlatform index: at index 2 it starts
 * turning, and at index 6 it is destroyed. Leaving the trigger pauses the fades, rotations and
 * spawn timer, but not the coroutines. With Roof set, a new batch starts once RoofTime has passed
 * and every train is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	public class KillerTrain : MonoBehaviour {
		
		public GameObject[] Train;
		public int TrantCount;
		public bool Roof;
		public float RoofTime;

		GameObject[] _Train;
		int[] _TrainRotate;
		int _TrantCount;
		float[] TrainAlpha;
		float _RoofTime;

		private bool CanStart;
		private float NextTrainInstance = 2.0f;

		private int i = 0;
		private int j = 0;

		// Use this for initialization
		void Start () {
			// The arrays are sized once, from TrantCount at Start.
			_Train = new GameObject[TrantCount];
			_TrainRotate = new int [TrantCount];
			TrainAlpha = new float [TrantCount];
			_RoofTime = RoofTime;
			for(i=0; i<_TrainRotate.Length; i++){
				_TrainRotate[i] = 0;
				TrainAlpha[i] = 0;
			}
		}
		
		// Update is called once per frame
		void Update () {
			if(CanStart == true){
				for(i=0; i<_TrainRotate.Length; i++){
					if(_Train[i] == null){
						continue;
					}
					// Alpha rises by 0.5 per second, so a train is fully opaque two seconds after
					// it appears.
					TrainAlpha[i] += Time.deltaTime*0.5f;
					if(TrainAlpha[i] > 1.0f){
					  TrainAlpha[i] = 1;
					}
					// Passing true includes inactive children, and the result includes the root
					// too, so every sprite in the train fades.
					Transform[] _renders = _Train[i].GetComponentsInChildren<Transform>(true);
					if(_renders != null){
					  for(j=0; j < _renders.Length; j++) {
						if(_renders[j].GetComponent<SpriteRenderer>() != null){
						  _renders[j].GetComponent<SpriteRenderer>().color = new Color( 1f, 1f, 1f, TrainAlpha[i]);
						}
					  }
					}
					if(_TrainRotate[i] == 1){
						// 30 degrees per second times 0.8 is 24 degrees per second about the local
						// Y axis, so the turn to 90 takes about 3.75 seconds.
						if(_Train[i].transform.eulerAngles.y < 90){
							_Train[i].transform.Rotate(new Vector3(0f,30f,0f)*Time.deltaTime*0.8f,Space.Self);
						}
					}
				}
				// _TrantCount is both how many trains have spawned and the slot for the next one.
				if(TrantCount != _TrantCount){
					NextTrainInstance -= Time.deltaTime;
					if(NextTrainInstance < 0){
						int prefabIndex = 0;
						if(_TrantCount != 0){
							prefabIndex = 1;
						}
						// Train must hold at least two prefabs whenever TrantCount is above 1.
						_Train[_TrantCount] = Instantiate(Train[prefabIndex], this.transform.position, Quaternion.identity);
						StartCoroutine(TrainRotate(_TrantCount));
						_TrantCount ++;
						NextTrainInstance = 2.0f;
					}
				}else{
					// Without Roof the spawner stops after one batch, and with it the count resets
					// every RoofTime seconds, once the last batch is gone, to start another batch.
					if(Roof == false){
						return;
					}
					RoofTime -= Time.deltaTime;
					// Destroyed objects compare equal to null in Unity, so this waits for all
					// coroutines to finish; RoofTime keeps falling below zero while it waits.
					if(RoofTime < 0 && System.Array.TrueForAll(_Train, t => t == null)){
						_TrantCount = 0;
						RoofTime = _RoofTime;
						for(i=0; i<_TrainRotate.Length; i++){
							_TrainRotate[i] = 0;
							TrainAlpha[i] = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Both waits poll every frame; the train has to reach path index 2 before index 6 is
		/// watched.
		/// </summary>
		private  IEnumerator TrainRotate(int temp){
			yield return new WaitUntil(() => _Train[temp].GetComponent<MovingPlatform>()._currentIndex == 2);

			_TrainRotate[temp] = 1;

			yield return new WaitUntil(() => _Train[temp].GetComponent<MovingPlatform>()._currentIndex == 6);

			Destroy(_Train[temp]);

		}
		/// <summary>
		/// Entering only switches spawning on; repeated entries change nothing.
		/// </summary>
		void OnTriggerEnter2D(Collider2D collision){
			if (collision == null){
					return;
			}
			else if(collision.tag == "Player"){
				if(CanStart == true){
					return;
				}
				CanStart = true;
			}
		}

		/// <summary>
		/// Exit switches it off, which freezes spawning and fades until the player comes back.
		/// </summary>
		void OnTriggerExit2D(Collider2D collision){
			if (collision == null){
					return;
			}
			else if(collision.tag == "Player"){
				if(CanStart == false){
					return;
				}
				CanStart = false;
			}
		}
	}
}
