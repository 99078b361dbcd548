using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A progress bar shown by achievement display items.
	/// </summary>
	public class ProgressBar : MonoBehaviour
	{
	}
}
