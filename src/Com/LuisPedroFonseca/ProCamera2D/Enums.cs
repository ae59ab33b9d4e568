/*
 * Option sets for the camera: update timing, followed axes, movement plane, a rounding choice
 * (Floor, Ceil, Round), and easing curves.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum UpdateType
	{
		LateUpdate,
		FixedUpdate,
		ManualUpdate
	}

	public enum FollowMode
	{
		BothAxis,
		HorizontalAxis,
		VerticalAxis
	}

	public enum MovementAxis
	{
		XY,
		XZ,
		YZ
	}

	public enum AutoScaleMode
	{
		None,
		Floor,
		Ceil,
		Round
	}

	public enum EaseType
	{
		EaseInOut,
		EaseOut,
		EaseIn,
		Linear
	}
}
