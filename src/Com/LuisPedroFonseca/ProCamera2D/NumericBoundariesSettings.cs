/*
 * Holds fixed camera limits: a master UseNumericBoundaries switch plus, for each of four sides, an
 * enable flag paired with its float limit.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public struct NumericBoundariesSettings
	{
		public bool UseNumericBoundaries;

		public bool UseTopBoundary;

		public float TopBoundary;

		public bool UseBottomBoundary;

		public float BottomBoundary;

		public bool UseLeftBoundary;

		public float LeftBoundary;

		public bool UseRightBoundary;

		public float RightBoundary;
	}
}
