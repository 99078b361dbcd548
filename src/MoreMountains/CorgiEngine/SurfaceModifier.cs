using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this class to a trigger to have it determine affected CorgiControllers'
	/// The surface they're on can have a friction amount, and a force applied when coming in contact with the surface.
	/// You can use this component to create ice surfaces (where Friction is set to less that 1), sticky surfaces (where friction is set to more than 1), or to create a trampoline (added vertical force).
	/// Please note that friction has no effect in the air, in which case you'll have to use an added vertical force. The added force also owrks on the ground, so to create a treadmill, you'd add an horizontal force.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Environment/Surface Modifier")]
	public class SurfaceModifier : MonoBehaviour
	{   /// Set a friction amount (between 0 and 1 to create a slippery surface, or over 1 for a 'stickier' than usual surface)
		[Header("Friction")]
		[Information("Set a friction between 0.01 and 0.99 to get a slippery surface (close to 0 is very slippery, close to 1 is less slippery).\nOr set it above 1 to get a sticky surface. The higher the value, the stickier the surface.",InformationAttribute.InformationType.Info,false)]        
		public float Friction;

		/// Set a vertical force that will be added to any controller standing on the surface
		[Header("Force")]
		[Information("Use these to add X or Y (or both) forces to any CorgiController that gets grounded on this surface. Adding a X force will create a treadmill (negative value > treadmill to the left, positive value > treadmill to the right). A positive y value will create a trampoline, a bouncy surface, or a jumper for example.",InformationAttribute.InformationType.Info,false)]
		public Vector2 AddedForce = Vector2.zero;

		/// <summary>
		/// On stay, if we find a CorgiController, we apply our surface's properties to our controller
		/// </summary>
		public virtual void OnTriggerStay2D(Collider2D collider)
		{	
			// This runs on every physics step while the collider overlaps, so the lookup repeats
			// each step.
			CorgiController controller=collider.GetComponent<CorgiController>();

			if (controller==null)
			{
				return;
			}	

			
			// Forces are added on every step of contact, so they build up over time rather than
			// being applied once.
			controller.AddHorizontalForce(AddedForce.x);
			// The vertical force is the speed needed to rise AddedForce.y units, sqrt(2 * y * -g).
			// For example, y = 2 with gravity -30 gives sqrt(120) ≈ 11. A negative y makes the
			// root NaN.
			controller.AddVerticalForce(Mathf.Sqrt(2 * AddedForce.y * -controller.Parameters.Gravity));	
		}
	}
}
