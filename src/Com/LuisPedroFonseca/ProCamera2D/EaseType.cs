/*
 * Lists the easing curves a camera transition can use, including linear.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum EaseType
	{
		EaseInOut,
		EaseOut,
		EaseIn,
		Linear
	}
}
