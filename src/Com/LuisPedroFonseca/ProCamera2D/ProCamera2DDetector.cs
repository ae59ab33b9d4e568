/*
 * Holds per-corner data for camera collision probing: four ray start points and, for each corner,
 * two booleans prefixed V and H.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public struct RaycastOrigins
	{
		public Vector3 TopRight;

		public Vector3 TopLeft;

		public Vector3 BottomRight;

		public Vector3 BottomLeft;
	}

	public struct CameraCollisionState
	{
		public bool VTopLeft;

		public bool HTopLeft;

		public bool VTopRight;

		public bool HTopRight;

		public bool VBottomLeft;

		public bool HBottomLeft;

		public bool VBottomRight;

		public bool HBottomRight;
	}
}
