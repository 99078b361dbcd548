using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	// This script is able to auto-rotate whatever it's attached to
	// Some named platforms only rotate while the player is inside their trigger
	public class AutoRotate : MonoBehaviour 
	{
		/// AutoRotate base behaviour
		public bool ScriptActived = false;

		public GameObject[] ChildPlatforms;

		/// RotationSpeed
		public float RotateZ;
		/// the space in which the rotation will occur
		public Space RotationSpace = Space.Self;
		/// the speed at which the rotation will occur (x : RotationSpeed.x , y : RotationSpeed.y ,z : RotationSpeed.z)
		public Vector3 RotationSpeed = new Vector3(0f,0f,0f);

		/// <summary>
		/// When false, Initialization leaves the current rotation untouched.
		/// </summary>
		public bool Reset = true;

		bool MirrorRotate = false;
		int i = 0;

		void Start()
		{
			// Remember the starting Z angle so Initialization can restore it when Reset is true.
			RotateZ = transform.eulerAngles.z;
			//blockmachine4
			if(gameObject.name == "BlockMachin4" && GetComponent<BoxCollider2D>() == null)
			{
				
				// The trigger is added only when none exists; setting Boxcoll is what lets the
				// trigger callbacks toggle rotation.
				Boxcoll= gameObject.AddComponent<BoxCollider2D>();
				Boxcoll.size = new Vector2(20f,20f);
				Boxcoll.isTrigger = true;
				
				// Touch-driven mode: nothing turns until the player enters, and Reset false keeps
				// the reached angle.
				ScriptActived = true;
				Reset = false;
				
			}
			//blockmachine3
			if(gameObject.name == "BlockMachin3" && GetComponent<BoxCollider2D>() == null)
			{
				Boxcoll= gameObject.AddComponent<BoxCollider2D>();
				Boxcoll.size = new Vector2(10f,10f);
				Boxcoll.isTrigger = true;
				
				ScriptActived = true;
				Reset = false;
			}
			//rotate platform
	            if(gameObject.name == "360RotatePlatform" && GetComponent<BoxCollider2D>() == null)
	            {
	            	Boxcoll= gameObject.AddComponent<BoxCollider2D>();
					Boxcoll.size = new Vector2(7f,7f);
					Boxcoll.isTrigger = true;
					
					ScriptActived = true;
					Reset = false;

				}
		}

		private bool ScriptSign = false;

		private BoxCollider2D Boxcoll;

		protected virtual void Update()
		{
			// In touch-driven mode, turning waits for ScriptSign, set by the trigger, ScriptOn or
			// CanRotate.
			if(ScriptActived){
				if(!ScriptSign)return;
				if(MirrorRotate)
				{
					transform.Rotate(-RotationSpeed * Time.deltaTime, RotationSpace);
					// Children always turn against the parent, so they stay level.
					if (ChildPlatforms != null)
					{
						for (i = 0; i < ChildPlatforms.Length; i++)
						{
							ChildPlatforms[i].transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
						}
					}
				}
				else
				{
					transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
					if (ChildPlatforms != null)
					{
						for (i = 0; i < ChildPlatforms.Length; i++)
						{
							ChildPlatforms[i].transform.Rotate(-RotationSpeed * Time.deltaTime, RotationSpace);
						}
					}
				}

			}else{
			// Default mode turns every frame regardless of the player.
			transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
			if (ChildPlatforms != null)
			{
				for (i = 0; i < ChildPlatforms.Length; i++)
				{
					ChildPlatforms[i].transform.Rotate(-RotationSpeed * Time.deltaTime, RotationSpace);
				}
			}
		}
		}

		/// <summary>
		/// Sets the same flag as CanRotate.
		/// </summary>
		public virtual void ScriptOn(bool State)
		{
			ScriptSign = State;
		}

		/// <summary>
		/// Initializes the speeds to their initial values
		/// </summary>
		public virtual void Initialization()
		{
			if (Reset)
			{
				transform.eulerAngles = new Vector3(0f,0f,RotateZ);
			}
		}

		public void RotateChange( bool state )
		{
			MirrorRotate = state;
		}
		public void CanRotate( bool state )
		{
			ScriptSign = state;
		}

		void OnTriggerStay2D(Collider2D collision)
		{
			if(collision == null)return;
			// Stay re-arms rotation on every frame the player remains inside, but only on objects
			// whose trigger was added in Start.
			if(collision.tag == "Player"){
				if(!ScriptSign)
				if(Boxcoll != null){ScriptSign = true;return;}
			}
		}

		void OnTriggerExit2D(Collider2D collision)
		{
			if(collision == null)return;
			if(collision.tag == "Player"){
				// Leaving stops rotation only on objects with that trigger.
				if(Boxcoll != null)ScriptSign = false;
			}
		}

	}
}
