using System;
using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Inspector button attribute, holding the name of the method to call
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class InspectorButtonAttribute : PropertyAttribute
	{
		/// <summary>
		/// the name of the method to call
		/// </summary>
		public readonly string MethodName;
		
		/// <summary>
		/// Constructor MethodName parameter
		/// </summary>
		public InspectorButtonAttribute(string MethodName)
		{
			// Only the name is stored, so renaming the target method does not update this string.
			this.MethodName = MethodName;
		}
	}
}
