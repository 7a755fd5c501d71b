/*
 * Turns trigger-controlled rails off or on.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}
}
