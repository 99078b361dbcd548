using UnityEngine;

namespace MoreMountains.Tools
{
	public static class MMDebug
	{
		/// <summary>
		/// A Physics2D raycast that can also draw its ray, in the hit or miss color.
		/// </summary>
		public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, Color color, bool drawGizmo = false)
		{
			if (drawGizmo)
			{
				Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
			}
			return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
		}
	}
}
