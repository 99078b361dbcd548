using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A zone of its own gravity that puzzles switch on and off.
	/// </summary>
	public class GravityZone : MonoBehaviour
	{
	}
}
