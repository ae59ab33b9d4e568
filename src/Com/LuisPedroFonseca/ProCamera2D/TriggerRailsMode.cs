/*
 * Two-state rails choice whose Disable member is the zero default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}
}
