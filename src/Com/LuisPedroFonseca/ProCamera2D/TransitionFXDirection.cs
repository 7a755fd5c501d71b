/*
 * Picks whether a transition effect runs horizontally or vertically.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionFXDirection
	{
		Horizontal,
		Vertical
	}
}
