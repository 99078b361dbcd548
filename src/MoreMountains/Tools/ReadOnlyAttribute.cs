using UnityEngine;

namespace MoreMountains.Tools
{
    /// <summary>
    /// drop this attribute on a field to prevent it being shown in its default form in the inspector (a default
    /// inspector will be provided though).
    /// </summary>
	public class ReadOnlyAttribute : PropertyAttribute
	{
		
	}
}
