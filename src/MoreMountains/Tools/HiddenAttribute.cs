using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Used to remove a field from a serialized script Inspector
	/// </summary>
	public class HiddenAttribute : PropertyAttribute{}
}
