/*
 * Circular or rectangular trigger area; CIRCLE is the zero default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerShape
	{
		CIRCLE,
		RECTANGLE
	}
}
