/*
 * A hazard that wakes when the player stays in its trigger, tracks the player with its eyes, then
 * drifts toward them while its tint fades, and finally explodes. Update runs three phases in
 * sequence, driven by flags that OnTriggerStay2D sets. Action plays the wake-up frames, and Follow
 * moves the body and fades its color over DestroyDelay seconds. The explosion starts when that
 * time runs out, or when the player is touched while following, which kills them through
 * LevelManager. Initialization puts every field back to its starting state so the hazard can run
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	public class KillerFollowBomb : MonoBehaviour {
		
		/// <summary>
		/// Index 0 is the idle frame; frames 1 to 5 are shown in turn as WaitTime falls from 1 to
		/// 0.8 seconds, so six entries are required.
		/// </summary>
		public Sprite[] ActionSprites = new Sprite[6];
		/// <summary>
		/// Frames 0 to 4 step every 0.05 seconds of the explosion; after 0.3 seconds the sprite is
		/// made transparent instead.
		/// </summary>
		public Sprite[] BombSprites = new Sprite[5];
		private bool Action;
		private bool Follow;
		private bool Bomb;
		private bool SoundOn = true;
		public float DestroyDelay;
		/// <summary>
		/// Holds the inspector value so Initialization can restore DestroyDelay, and so the fade
		/// ratio in Update has a fixed denominator.
		/// </summary>
		private float _DestroyDelay;
		private float BombTime;
		private float WaitTime = 1.5f;
		public GameObject EyeParent;
		public GameObject EyeBack;
		Character character;
		SpriteRenderer _SpriteRenderer;

		Vector3 StartPos;
		// Use this for initialization
		void Start () {
			_SpriteRenderer = GetComponent<SpriteRenderer>();
			_SpriteRenderer.sprite = ActionSprites[0];
			_DestroyDelay = DestroyDelay;
			StartPos = this.transform.position;
		}
		
		// Update is called once per frame
		void Update () {
			if(Action == true){
				// GetAngle gives degrees measured from straight up toward +X; negating it and
				// adding 180 turns that into a Z rotation that aims the eyes at the player.
				EyeParent.transform.eulerAngles = new Vector3(0f,0f,-GetAngle(EyeParent.transform.position.x, EyeParent.transform.position.y, character.gameObject.transform.position.x, character.gameObject.transform.position.y) + 180);
				WaitTime -= Time.deltaTime;
				// Action is left true after Follow starts, so eye tracking keeps running here and
				// the sprite stays on frame 5.
				if(WaitTime < 0){
					Follow = true;
				}else if(WaitTime < 0.8f){
					_SpriteRenderer.sprite = ActionSprites[5];
				}else if(WaitTime < 0.85f){
					_SpriteRenderer.sprite = ActionSprites[4];
				}else if(WaitTime < 0.9f){
					_SpriteRenderer.sprite = ActionSprites[3];
				}else if(WaitTime < 0.95f){
					_SpriteRenderer.sprite = ActionSprites[2];
				}else if(WaitTime < 1f){
					_SpriteRenderer.sprite = ActionSprites[1];
				}

			}
			if(Follow == true){
				DestroyDelay -= Time.deltaTime;
				// With Time.deltaTime as the maximum step, the body moves at one unit per second
				// toward the player and keeps its own z.
				this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(character.gameObject.transform.position.x ,character.gameObject.transform.position.y, transform.position.z), Time.deltaTime);
				// The ratio DestroyDelay/_DestroyDelay falls from 1 to 0, and each channel is tint
				// + (1 - tint) * ratio, so the color starts white and ends at ColorR, ColorG,
				// ColorB; halfway, red is 0.88 + 0.12 * 0.5 = 0.94.
				_SpriteRenderer.color = new Color (ColorR+(1-ColorR)*(DestroyDelay/_DestroyDelay),ColorG+(1-ColorG)*(DestroyDelay/_DestroyDelay),ColorB+(1-ColorB)*(DestroyDelay/_DestroyDelay),1);
				EyeParent.transform.eulerAngles = new Vector3(0f,0f,-GetAngle(EyeParent.transform.position.x, EyeParent.transform.position.y, character.gameObject.transform.position.x, character.gameObject.transform.position.y) + 180);
			}

			// BombTime starts at 0 and only decreases, so its negative value counts the seconds
			// since the explosion began.
			if(DestroyDelay < 0 || Bomb == true){
				BombTime -= Time.deltaTime;
				EyeParent.SetActive(false);
				EyeBack.SetActive(false);
				// The SoundOn flag makes the explosion sound start just once until Initialization
				// sets it again.
				if(SoundOn == true){
					SoundOn = false;
					GetComponent<SoundClip>().SetSoundOn();
				}
				// After 0.3 seconds the sprite is hidden and the collider disabled, so
				// OnTriggerStay2D cannot restart the phases.
				if(BombTime < -0.3f){
					_SpriteRenderer.color = new Color(1,1,1,0);
					this.GetComponent<CircleCollider2D>().enabled = false;
					Follow = false;
					Action = false;
				}else if(BombTime < -0.25f){
					_SpriteRenderer.sprite = BombSprites[4];
				}else if(BombTime < -0.2f){
					_SpriteRenderer.sprite = BombSprites[3];
				}else if(BombTime < -0.15f){
					_SpriteRenderer.sprite = BombSprites[2];
				}else if(BombTime < -0.1f){
					_SpriteRenderer.sprite = BombSprites[1];
				}else if(BombTime < -0.05f){
					_SpriteRenderer.sprite = BombSprites[0];
				}
			}
		}

		/// <summary>
		/// Atan2 is given (dx, dy) rather than (dy, dx), so a target straight to the right (dx 1,
		/// dy 0) yields 90 and one straight above yields 0.
		/// </summary>
		float GetAngle(float x1, float y1, float x2, float y2){
			float w = x2-x1;
			float h = y2-y1;
			float angle = Mathf.Atan2(w, h);
			float thetaDeg = angle * Mathf.Rad2Deg; 
			return thetaDeg;
		}

		/// <summary>
		/// Stay is used rather than enter so the check repeats; a player still inside when Follow
		/// turns true sets off the explosion. The character is cached here because Update reads its
		/// position in every phase.
		/// </summary>
		void OnTriggerStay2D(Collider2D collision){
			if (collision == null){
				return;
			}
			else if(collision.tag == "Player"){
				character = collision.GetComponent<Character>();
				if (Follow == true){
					Bomb = true;
					LevelManager.Instance.KillPlayer(character);
				}else{
					Action = true;
				}
			}
		}

		/// <summary>
		/// End tint of the fade in Update, reached when DestroyDelay hits zero.
		/// </summary>
		private float ColorR = 0.88f;
		private float ColorG = 0.36f;
		private float ColorB = 0.47f;

		public void Initialization(){
			this.transform.position = StartPos;
			WaitTime = 1.5f;
			BombTime = 0f;
			DestroyDelay = _DestroyDelay;
			Action = false;
			Follow = false;
			Bomb = false;
			SoundOn = true;
			GetComponent<CircleCollider2D>().enabled = true;
			_SpriteRenderer.color = new Color(1,1,1,1);
			_SpriteRenderer.sprite = ActionSprites[0];
			EyeParent.SetActive(true);
			EyeBack.SetActive(true);
		}
	}
}
