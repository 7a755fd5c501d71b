/*
 * Picks whether a trigger area is a circle or a rectangle.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerShape
	{
		CIRCLE,
		RECTANGLE
	}
}
